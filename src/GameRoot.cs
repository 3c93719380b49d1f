/*
 * Keeps a single persistent root object. The first instance survives scene loads and creates the
 * data, player, settings, map and weapon managers once, while any later copy destroys itself. It
 * also holds the prefabs and shared values that match code reads, such as team mode counts and the
 * back-panel target.
 */
using UnityEngine;

public class GameRoot : MonoBehaviour {

    public static GameRoot Instance;

    //删除数据
    public bool DelData;
    //玩家预制体
    public GameObject PlayerGameObject;
    //ai单位
    public GameObject AIteam1;
    public GameObject[] AIteam2;

    //存储炸弹对象
    public GameObject bombGameObject;

    //存储人质对象
    public GameObject hostageObject;

    //团队模式数敌人和友军数量
    public static int teamEnemyNum = 16;

    //团队模式游戏时长
    public static int teamTime = 120;

    //是否 第一次打开游戏
    public bool fristShowSign;

    //当前显示的弹框的数量 一共只能同事存在一个
    [HideInInspector]
    public int showPopuNum;

    //地图名称
    public string[] MapName = new string[4];

    //地图Icon
    public Sprite[] mapSprites = new Sprite[4];

    //地图回退panel
    public BackPanel backPanel;
    public bool startRegPlayer = true;

    void Awake()
    {
        // A later copy is removed here before it can create the managers a second time.
        if (Instance)
        {
            Destroy(gameObject);
            return;
        }
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        fristShowSign = true;
        Instance = this;
        //获得 初始化Map
        new GameDataGet();
        //玩家对象
        new PlayerManager();
        new SetManager();
        new MapManager();
        new WeaponManager();

        AudioSourceManager tempAudioManager = gameObject.GetComponent<AudioSourceManager>();
        
        tempAudioManager.Init(SetManager.Instance.MusicMute, SetManager.Instance.SoundMute);

        DontDestroyOnLoad(gameObject);
    }
}
