/*
 * Describes one map. The constructor reads the saved lock and goal-completion flags from
 * UitlPlayerPrefabs, using keys made from a constant plus the id. It then copies fixed settings
 * such as scene, level, targets, reward and mode from GameDataGet's record for that id. Setting
 * Locked or any completion flag saves the value back at once under the same key.
 */
using UnityEngine;

public class Map {

    //关卡不需要额外保存的 需要额外呢保存的
    public const string CONST_LOCKED = "CONST_LOCKED";
    /// <summary>
    /// Each key is the constant followed by the map id, so map 3's lock flag is stored as
    /// CONST_LOCKED3.
    /// </summary>
    public const string CONST_KILLED_FINISH = "CONST_KILLED_FINISH";
    public const string CONST_TIME_FINISH = "CONST_TIME_FINISH";
    public const string CONST_HEADSHOOT_FINISH = "CONST_HEADSHOOT_FINISH";

    int id;
    public int Id
    {
        get { return id; }
    }
    public int SceneID
    {
        get;
        private set;
    }
    public int LevelId
    {
        get;
        private set;
    }
    public int PassTime
    {
        get;
        private set;
    }
    public int PassTimeTarget
    {
        get;
        private set;
    }
    public int KillTarget
    {
        get;
        private set;
    }
    public int HeadShootTarget
    {
        get;
        private set;
    }
    public int[] Reward
    {
        get;
        private set;
    }
    bool locked;
    public bool Locked
    {
        get { return locked; }
        set
        {
            // Locked writes only when its value changes, while the three completion flags write on
            // every set, even when the value is unchanged.
            if (value != locked)
            {
                locked = value;
                //保存数据
                UitlPlayerPrefabs.PlayerPrefs.SetBool(CONST_LOCKED + id, value);
            }
        }
    }
    bool killedFinish;
    public bool KilledFinish
    {
        get { return killedFinish; }
        set
        {
            killedFinish = value;
            //保存数据
            UitlPlayerPrefabs.PlayerPrefs.SetBool(CONST_KILLED_FINISH + id, value);
        }
    }

    bool timeFinish;
    public bool TimeFinish
    {
        get
        {
            return timeFinish;
        }
        set
        {
            timeFinish = value;
            UitlPlayerPrefabs.PlayerPrefs.SetBool(CONST_TIME_FINISH + id, value);
        }
    }
    bool headShootFinish;
    public bool HeadShootFinish
    {
        get
        {
            return headShootFinish;
        }
        set
        {
            headShootFinish = value;
            UitlPlayerPrefabs.PlayerPrefs.SetBool(CONST_HEADSHOOT_FINISH + id, value);
        }
    }

    GameMode gameMode;
    public GameMode Mode
    {
        get {return gameMode; }
    }

    public string des;

    public Map(int id)
    {
        this.id = id;
        // A map with no saved flags starts locked, with every goal unfinished.
        locked = UitlPlayerPrefabs.PlayerPrefs.GetBool(Map.CONST_LOCKED + id, true);
       
         killedFinish = UitlPlayerPrefabs.PlayerPrefs.GetBool(Map.CONST_KILLED_FINISH + id,false);
        timeFinish = UitlPlayerPrefabs.PlayerPrefs.GetBool(Map.CONST_TIME_FINISH + id, false);
        headShootFinish = UitlPlayerPrefabs.PlayerPrefs.GetBool(Map.CONST_HEADSHOOT_FINISH + id, false);
        //初始化地图数据
        MapData mp = GameDataGet.Instance.GetMapInfoByID(id);
        this.SceneID = mp.sceneID;
        this.PassTime = mp.passTime;
        this.KillTarget = mp.killTarget;
        this.Reward = mp.reward;
        this.PassTimeTarget = mp.passTimeTarget;
        this.HeadShootTarget = mp.headShootTarget;
        this.LevelId = mp.LevelId;
        this.gameMode = mp.mode;
    }







}
