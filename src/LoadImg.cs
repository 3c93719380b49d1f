/*
 * A loading screen that shows the current map's picture and starts loading the scene named Play
 * plus that map's SceneID. Its bar climbs at most one percent per frame toward the load progress,
 * so it takes at least 100 frames, and the scene activates once the bar reaches 100.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadImg : MonoBehaviour
{
    AsyncOperation asyncOperation;
    //加载进度条
    public Image imgload;
    public Sprite[] mapSprite;
    int mProgress;
    int mCur;
    bool loading;
    private void Start()
    {
        Time.timeScale = 1;
        GetComponent<Image>().sprite=mapSprite[MapManager.Instance.currentMap.SceneID];
        imgload.fillAmount = 0;
        loading = false;
    }
    private void Update()
    {
        if (!loading)
        {
            asyncOperation = SceneManager.LoadSceneAsync("Play" + MapManager.Instance.currentMap.SceneID);//预加载下一个场景
            asyncOperation.allowSceneActivation = false;
            loading = true;
        }
        else
        {
            mCur = System.Convert.ToInt32(asyncOperation.progress * 100);
            // While activation is held, Unity's progress stops at 0.9, so 90 counts as finished;
            // without this the bar could never reach 100.
            if (mCur == 90) mCur = 100;
            if (mProgress == 100)
            {
                asyncOperation.allowSceneActivation = true;//进入下一个场景
            }
            else
            {
                if (mProgress < mCur) mProgress++;
                imgload.fillAmount = mProgress / 100f;
            }
        }
    }
}
