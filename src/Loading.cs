/*
 * Steps the attached CanvasGroup alpha by 0.001 each frame, rising until 0.95 and then falling. It
 * loads the Menu scene whenever alpha is 0.5 or less, even on the first frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class Loading : MonoBehaviour {

    public bool _jian;

	void Start () {
        _jian = false;
	}
	
	void Update () {
		if(_jian)
        {
            GetComponent<CanvasGroup>().alpha -= 0.001f;
        }
        else
        {
            GetComponent<CanvasGroup>().alpha += 0.001f;
            if(GetComponent<CanvasGroup>().alpha >= 0.95f)
            {
                _jian = true;
            }
        }

        if(GetComponent<CanvasGroup>().alpha <= 0.5f)
        {
            SceneManager.LoadScene("Menu");
        }
	}
}
