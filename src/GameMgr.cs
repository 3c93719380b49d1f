/*
 * Sets up a match when the scene starts. It reads the current map's mode, builds the matching
 * GameControll subclass from the prefabs held by GameRoot, picks and activates a Level, and then
 * has the controller load the player and the map targets. After that, Update hands every frame to
 * the controller. The remaining public methods serve UI actions such as pause, resume, player
 * death and medikit use.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameMgr : MonoBehaviour
{
    public static GameMgr Instance;

    public static GameMode gameMode;

    public GameControll gameControll;

    /// <summary>
    /// Not assigned anywhere in this class, yet PlayerUesMedikit reads it.
    /// </summary>
    [HideInInspector]
    public HealthController healthController;
    [HideInInspector]
    public Collider playerCol;

    public Level[] levels;

    //依次产生敌兵的数量  为减低 sccript的数量
    public int onceSpawnNum = 4;

    void Awake()
    {
        Instance = this;
    }

  
    void Start()
    {
        //设置回退方向
        GameRoot.Instance.backPanel = BackPanel.MapPanel;

        Time.timeScale = 1;
        AudioSourceManager.Instance.audioSources.Clear();
        AudioSourceManager.Instance.AddSource(AudioSourceManager.Instance.ButtonAudioSoure);
        // Only these five modes build a controller, and every later step in Start and Update calls
        // gameControll.
        gameMode = MapManager.Instance.currentMap.Mode;

        switch (gameMode)
        {
            case GameMode.Bomb:
                gameControll = new BombModeControll(GameRoot.Instance.PlayerGameObject, GameRoot.Instance.AIteam2,GameRoot.Instance.bombGameObject);
                break;
            case GameMode.Kill:
                gameControll = new AnnihilateControll(GameRoot.Instance.PlayerGameObject, GameRoot.Instance.AIteam2);
                break;
            case GameMode.Team:
                gameControll = new TeamControll(GameRoot.Instance.PlayerGameObject, GameRoot.Instance.AIteam1,GameRoot.Instance.AIteam2);
                break;
            case GameMode.Life:
                gameControll = new LifeTimeControll(GameRoot.Instance.PlayerGameObject, GameRoot.Instance.AIteam2);
                break;
            case GameMode.Rescue:
                gameControll = new RescueControll(GameRoot.Instance.PlayerGameObject, GameRoot.Instance.AIteam2, GameRoot.Instance.hostageObject);
                break;
        }
        gameControll.gameover = false;

        // Maps LevelId onto levels cyclically with 1-based numbering: with 3 levels, LevelId 4
        // gives 1 and uses levels[0], while LevelId 3 gives 0, becomes 3, and uses levels[2].
        int levelIndex = MapManager.Instance.currentMap.LevelId % levels.Length;
        if (levelIndex == 0)
        {
            levelIndex = levels.Length;
        }
        gameControll.currentLevel = levels[levelIndex - 1];
        gameControll.currentLevel.gameObject.SetActive(true);
        gameControll.currentLevel.gameObject.SetActive(true);
        //加载玩家
        gameControll.LoadPlayer();
        //加载地图目标
        gameControll.LoadMap();

        //场景中 产生指定数量的敌兵
        if (gameControll.enemyNum > onceSpawnNum)
        {
            // The request is capped at onceSpawnNum, so with the default 4 and enemyNum 10 only
            // four points are asked for.
            SpawnEnemy(onceSpawnNum);
        }
        else
        {
            SpawnEnemy(gameControll.enemyNum);
        }

       
    }

    void Update()
    {
        gameControll.GameUpdate();
    }

    //产生固定数量 不同位置的敌兵
    void SpawnEnemy(int num)
    {
        // Draws num distinct points by copying the level's spawn list and removing each pick. If
        // num is larger than the list, Random.Range(0, 0) returns 0 on the emptied list and the
        // index fails.
        List<Transform> tempSpawnList = new List<Transform>();
        //产生不重复的坐标点
        List<Transform> tempList = new List<Transform>();
        for (int i = 0; i < gameControll.currentLevel.spawnEnemyPoint.Count; i++)
        {
            tempSpawnList.Add(gameControll.currentLevel.spawnEnemyPoint[i]);
        }
        for (int i = 0; i < num; i++)
        {
            int value = Random.Range(0, tempSpawnList.Count);
            tempList.Add(tempSpawnList[value]);
            tempSpawnList.RemoveAt(value);
        }
        for (int i = 0; i < tempList.Count; i++)
        {
            Vector3 pos = Vector3.zero;

            pos.y = Random.Range(0f, 360f);
        }
    }

    //游戏暂停
    public void GamePause()
    {
        PlayControll.Instance.gameObject.SetActive(false);
        PanelBase<GamePanel>.Instance.Hide();
    }

    //游戏继续
    public void ResumeGame()
    {
        // Ignored in the Menu scene; in other scenes it also restores timeScale to 1.
        if (SceneManager.GetActiveScene().name != "Menu")
        {
            Time.timeScale = 1;
            PlayControll.Instance.gameObject.SetActive(true);
            PanelBase<GamePanel>.Instance.Show();
        }
    }

    public void PlayDie()
    {
         gameControll.PlayDie();
    }

    //玩家使用医疗包
    public void PlayerUesMedikit()
    {
        // Nothing changes when GetOneMedikit returns false. Otherwise health is refilled and the
        // HP bar, medikit count and HP bar state are refreshed.
        if (PlayerManager.Instance.GetOneMedikit())
        {
            //加血
            healthController.CurrentHP = healthController.maxHP;
            float hpValue = healthController.CurrentHP / healthController.maxHP;
            PanelBase<GamePanel>.Instance.imgHp.fillAmount = hpValue;
            PanelBase<GamePanel>.Instance.txtMedikit.text = PlayerManager.Instance.Medikit.ToString();
            PanelBase<GamePanel>.Instance.HPBar(false);

        }
    }

    /// <summary>
    /// Destroys the object after time seconds; the overload below destroys it at once.
    /// </summary>
    public void HideGameObject(GameObject go,float time)
    {
        GameObject.Destroy(go,time);
    }

    public void HideGameObject(GameObject go)
    {
        GameObject.Destroy(go);
    }


}
