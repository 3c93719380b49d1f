/*
 * Base round controller shared by the mode subclasses. LoadMap resets counters from MapManager's
 * current map, adjusts the game panel per GameMode, and finally calls the overridable
 * GameStartLoadAI. LoadPlayer instantiates the player and wires health, weapons, grenades and
 * audio; it is the only place that sets playerTargetScript, which the alert and spawn paths rely
 * on. GameUpdate drives a one-second countdown that ends the round at timeout. GameOver and
 * ShowOver compute coin rewards, record goal flags and unlock the next map. SetAIGrade scales
 * enemy stats by map Id.
 */
using System.Collections.Generic;
using ParagonAI;
using UnityEngine;

public class GameControll
{
    public GameObject playerPrefab;
    /// <summary>
    /// Must be assigned before LoadMap or LoadPlayer, both of which read its spawn points.
    /// </summary>
    public Level currentLevel;

    //关卡地方总数
    public int enemyNum;
    //已击杀数
    public int killedNum;
    //当前存活的敌人数
    public int currentLiveEnemy;
    //爆头数量
    private int headShootTarget;
    /// <summary>
    /// Compared against headShootTarget in ShowOver and paid at 13 coins each.
    /// </summary>
    public int headShootNum;
    //累计时间
    public int allSecond;

    public bool isWin;

    /// <summary>
    /// Round length in seconds, split into minute and second for the countdown display.
    /// </summary>
    public int passTime;  
    public int passTimeTarget;
    public int minute;
    public int second;

    public int rewardCoins;

    public bool gameover;

    public TargetScript playerTargetScript;

    public List<BaseScript> fristBaseScriptsList;
    /// <summary>
    /// Fraction of the current second left; UpdateTime ticks when it reaches zero.
    /// </summary>
    public float timer=1;

    public GameControll()
    {
        SetDefultWeapon();
    }
    /// <summary>
    /// 加载地图数据
    /// </summary>
    public virtual void LoadMap()
    {
        // Requires AudioSourceManager.Init to have run, since it goes through the static Instance.
        AudioSourceManager.Instance.PlayBackGroundMusic("GameStart");
        //1.地图数据
        {
            //1.初始化数据
            currentLiveEnemy = 0;
            killedNum = 0;
            headShootNum  = 0;
            isWin = false;
            allSecond = 0;

            passTime = MapManager.Instance.currentMap.PassTime;
            enemyNum = MapManager.Instance.currentMap.KillTarget;
            headShootTarget = MapManager.Instance.currentMap.HeadShootTarget;
            passTimeTarget = MapManager.Instance.currentMap.PassTimeTarget;

            // For example, passTime 150 gives minute 2 and second 30, shown as 02:30.
            minute = passTime / 60;
            second = passTime % 60;

            timer = 1;

            PoolManager.Instance.InitAllPool();

            switch (MapManager.Instance.currentMap.Mode)
            {
                case GameMode.Team:
                    break;
                case GameMode.Life:
                    PanelBase<GamePanel>.Instance.LifeInit();
                    break;
                case GameMode.Rescue:
                    // Rescue mode raises the kill target by 2 before the panel is initialised with
                    // it.
                    enemyNum += 2;
                    PanelBase<GamePanel>.Instance.OtherInit(enemyNum);
                    break;
                case GameMode.Bomb:
                    PanelBase<GamePanel>.Instance.OtherInit(enemyNum);
                    break;
                case GameMode.Kill:
                    PanelBase<GamePanel>.Instance.OtherInit( enemyNum);
                    break;
            }

            //2.更新UI
            PanelBase<GamePanel>.Instance.imgHp.fillAmount = 1;
            PanelBase<GamePanel>.Instance.txtCurrntHp.text = GameMgr.Instance.healthController.CurrentHP + "/" + GameMgr.Instance.healthController.maxHP;
            PanelBase<GamePanel>.Instance.txtMedikit.text = PlayerManager.Instance.Medikit.ToString();
            PlayControll.Instance.txtGrenade.text = WeaponsManager.Instance.Grenade.magsRemaining.ToString();
           


            // Called last so subclasses see the reset counters and the final enemyNum when sizing
            // their first batch.
            GameStartLoadAI();
          
        }

    }
    /// <summary>
    /// 加载玩家
    /// </summary>
    public virtual void LoadPlayer()
    {
        GameObject go;
        if (MapManager.Instance.currentMap.Mode==GameMode.Team)
        {
            // Team mode uses the last team1 spawn point; both branches lift the player 1.2 units
            // above the point.
            Transform trans = currentLevel.team1SpawnPoint[currentLevel.team1SpawnPoint.Count - 1].transform;
            go = GameObject.Instantiate(playerPrefab, new Vector3(trans.position.x, trans.position.y+1.2F,trans.position.z), trans.rotation);
        }
        else
        {
             go = GameObject.Instantiate(playerPrefab, new Vector3(currentLevel.playerPoint.position.x, currentLevel.playerPoint.position.y+1.2F, currentLevel.playerPoint.position.z), currentLevel.playerPoint.rotation);
        }
        playerTargetScript = go.GetComponent<TargetScript>();
        // When this flag is off, the player is registered later by RegisterPlayer on the first
        // enemy damage.
        if(GameRoot.Instance.startRegPlayer)
            playerTargetScript.RegisterID();

        GameMgr.Instance.playerCol = go.GetComponent<Collider>();
        GameMgr.Instance.healthController = go.GetComponent<HealthController>();   //HealthControll角色健康系统组件

        // Player death reaches GameMgr.PlayDie through this event.
        GameMgr.Instance.healthController.DieOver += GameMgr.Instance.PlayDie;    //玩家死亡了        初始化玩家枪械数据


        WeaponsManager weaponsManager = go.transform.GetComponentInChildren<WeaponsManager>(true);  //武器管理

        for (int i = 0; i < weaponsManager.weaponList.Count; i++)
        {
            // Each weapon is initialised from the shared weapon data looked up by its own
            // weaponName.
            weaponsManager.weaponList[i].Init(WeaponManager.Instance.GetWeaponByName(weaponsManager.weaponList[i].weaponName));
        }
        weaponsManager.currentWeapon = 0;

        #region Grenade

        //初始化手雷
        weaponsManager.Grenade.Init(WeaponManager.Instance.grenade);
        // Three grenades in PlayerManager give magsRemaining 2; with none, both current ammo and
        // spare mags are zeroed.
        if (PlayerManager.Instance.Grenade > 0)
        {
            weaponsManager.Grenade.magsRemaining = PlayerManager.Instance.Grenade - 1;
        }
        else
        {
            weaponsManager.Grenade.currentAmmo = 0;
            weaponsManager.Grenade.magsRemaining = 0;
        }

        //没装备隐藏
        for (int i = 0; i < weaponsManager.weaponList.Count; i++)
        {
            // Weapons whose equ flag is false are hidden, so only equipped ones stay visible.
            if (weaponsManager.weaponList[i] != null && weaponsManager.weaponList[i].equ == false)
            {
                GameMgr.Instance.HideGameObject(weaponsManager.weaponList[i].gameObject);
            }
        }

        weaponsManager.gameObject.SetActive(true);

        #endregion
        //取得玩家声音组件
        PlayerAudioManager playerAudio = go.GetComponentInChildren<PlayerAudioManager>();
        // Registers the player's six sources with the audio manager; AddSource ignores ones
        // already listed.
        AudioSourceManager.Instance.AddSource(playerAudio.damageSource);
        AudioSourceManager.Instance.AddSource(playerAudio.footstepsSource);
        AudioSourceManager.Instance.AddSource(playerAudio.weaponFarSource);
        AudioSourceManager.Instance.AddSource(playerAudio.weaponNearSource);
        AudioSourceManager.Instance.AddSource(playerAudio.heartSource);
        AudioSourceManager.Instance.AddSource(playerAudio.BulletSource);

        SetManager.Instance.SetButtonSound();

        Transform canvas = go.transform.Find("Canvas");       //查找玩家上面的UI标记
        // Detaches the player's Canvas to the scene root, so it no longer moves with the player;
        // this throws if no child named Canvas exists.
        canvas.transform.SetParent(null);
    }
    /// <summary>
    /// 加载敌人AI
    /// </summary>
    public virtual void GameStartLoadAI()
    {
    }

    /// <summary>
    /// Per-frame entry point; stops counting time once gameover is set.
    /// </summary>
    public virtual void GameUpdate()
    {
        if (gameover == false)
        {
            UpdateTime();
        }
    }
    public virtual void GameWin()
    {
        
    }

    public virtual void GameOver()
    {
        // Set first so UpdateTime stops ticking and cannot call GameOver again.
        gameover = true;
        TouchRotate.Instance.Close();
        TouchMove.Instance.Close();

        AudioSourceManager.Instance.PlayGameSound("GameOver");
        ShowOver();
    }

    void ShowOver()
    {
        // Random.Range with ints excludes the upper bound, so the base reward lies in [Reward[0],
        // Reward[1]).
        int baseReward = Random.Range(MapManager.Instance.currentMap.Reward[0], MapManager.Instance.currentMap.Reward[1]);
        // Example: a win with 10 kills, 3 headshots and base 50 pays 40 + 39 + 50 = 129; a loss
        // pays 79.
        int killedCoins = killedNum * 4;
        int headShootCoins = headShootNum * 13;

        if (isWin)
        {
            rewardCoins = killedCoins + headShootCoins + baseReward;
        }
        else
        {
            rewardCoins = killedCoins + headShootCoins;

        }

        OverArgs args = new OverArgs() 
        {  
            isWin = isWin,killedNum = killedNum, killedTarget = enemyNum,killedCoins = killedCoins,
            headShootNum = headShootNum,headTarget =headShootTarget,headShootCoins = headShootCoins,
            RewardCoins = rewardCoins,time = allSecond,timeTarget = passTimeTarget };

        // Goal flags are only ever set to true on the map, so a goal met once stays recorded.
        args.killedFinish = args.killedNum >= args.killedTarget;
        args.headShootFinish = args.headShootNum >= args.headTarget;
        // The time goal is met when a won round's elapsed seconds are within passTimeTarget.
        args.timeFinish = isWin && args.time <= args.timeTarget;

        if(args.timeFinish)
        {
            MapManager.Instance.currentMap.TimeFinish = true; 

        }
        if (args.killedFinish)
        {
            MapManager.Instance.currentMap.KilledFinish = true;

        }
        if (args.headShootFinish)
        {
            MapManager.Instance.currentMap.HeadShootFinish = true;

        }

        // The next map is found by Id + 1 as an index into mapList.
        if (isWin==true && MapManager.Instance.isLastLevel() == false)
        {
            MapManager.Instance.mapList[MapManager.Instance.currentMap.Id + 1].Locked = false; //解锁地图列表里下一个ID
        }
        PanelBase<OverPanel>.Instance.ShowOverPanel(args);
        PlayControll.Instance.gameObject.SetActive(false);
        PanelBase<GamePanel>.Instance.Hide();
    }


    /// <summary>
    /// Subtracts frame time; each time timer drops to zero or below, one second elapses and adding
    /// 1 keeps the overshoot, so frame rate does not drift the clock.
    /// </summary>
    void UpdateTime()
    {
        timer = timer - Time.deltaTime;

        if (timer <= 0)
        {
            allSecond++;
            timer++;
            second--;
            // At 01:00 the next tick makes second -1, then minute 0 and second 59, shown as 00:59.
            if (second < 0)
            {
                minute--;
                // Once the clock has passed 00:00, minute goes negative and the round ends;
                // GameUpdate then stops calling this method.
                if (minute < 0)
                {
                    GameOver();
                }
                else
                {
                    second = 59;
                }
            }
            PanelBase<GamePanel>.Instance.txtTime.text = minute.ToString("00") + ":" + second.ToString("00");
        }
    }
    public virtual void PlayDie()
    {//玩家死亡
        isWin = false;
        GameMgr.Instance.healthController.cameraAnim.DieShake();
        GameOver();
    }

    /// <summary>
    /// Reverses GameOver: clearing gameover resumes the countdown, the game UI and touch controls
    /// return, and health is refilled to maxHP.
    /// </summary>
    public void ResPlayerByVideo()
    {
        gameover = false;
        GameMgr.Instance.healthController.cameraAnim.ResDisShake();
        PanelBase<OverPanel>.Instance.Hide();
        PlayControll.Instance.gameObject.SetActive(true);
        PanelBase<GamePanel>.Instance.Show();
        TouchMove.Instance.Rest();
        TouchRotate.Instance.Rest();
        GameMgr.Instance.healthController.CurrentHP = GameMgr.Instance.healthController.maxHP;
        PanelBase<GamePanel>.Instance.imgHp.fillAmount = 1;

    }

    public void GetGameReward()
    {
        // Adds the amount computed by the last ShowOver; calling it twice pays twice.
        PlayerManager.Instance.AddCoins(rewardCoins);
    }

    /// <summary>
    /// Subscribes func to the enemy's death event and sets stats by map Id tiers (&gt;20, &gt;15,
    /// &gt;10, &gt;5, &gt;=0); Id 12 falls in the third tier with health 200 and damage 8, and a
    /// negative Id leaves stats unchanged.
    /// </summary>
    public void SetAIGrade(BaseScript bs ,GunScript gs,OnAIDeth func)
    {
        bs.AiDeth += func;
        if (MapManager.Instance.currentMap.Id > 20)
        {
            bs.maxSpeed = 5;
            bs.alertSpeed = 4;
            bs.idleSpeed = 3;
            bs.healthScript.health = 300;
            gs.damage = 10;
            gs.maxFiringAngle = 15;
            gs.rateOfFire = 0.1F;
            
        }
        else if(MapManager.Instance.currentMap.Id>15)
        {
            bs.maxSpeed = 4;
            bs.alertSpeed = 3;
            bs.idleSpeed = 2;
            bs.healthScript.health = 250;
            gs.damage = 9;
            gs.maxFiringAngle = 10;
            gs.rateOfFire = 0.2F;
        }
        else if (MapManager.Instance.currentMap.Id > 10)
        {
            bs.maxSpeed = 3;
            bs.alertSpeed = 2;
            bs.idleSpeed = 1;
            bs.healthScript.health = 200;
            gs.damage = 8;
            gs.maxFiringAngle =5;
            gs.rateOfFire = 0.2F;
        }
        else if (MapManager.Instance.currentMap.Id >5)
        {
            bs.maxSpeed = 3;
            bs.alertSpeed = 2;
            bs.idleSpeed = 1;
            bs.healthScript.health = 150;
            gs.damage = 7;
            gs.maxFiringAngle = 3;
            gs.rateOfFire = 0.25F;
        }
        else if (MapManager.Instance.currentMap.Id >=0)
        {
            bs.maxSpeed = 3;
            bs.alertSpeed = 2;
            bs.idleSpeed = 1;
            bs.healthScript.health = 100;
            gs.damage = 7;
            gs.maxFiringAngle = 3;
            gs.rateOfFire = 0.3F;
        }
    }

    /// <summary>
    /// Registers the player, makes every starter notice its first enemy target and aim at the
    /// player, then clears the list so later damage events only re-register the player.
    /// </summary>
    public virtual void RegisterPlayer()
    {
        playerTargetScript.RegisterID();
        for (int i = 0; i < fristBaseScriptsList.Count; i++)
        {
            BaseScript bs = fristBaseScriptsList[i];
            bs.myTargetScript.NoticeATarget(bs.myTargetScript.enemyTargets[0]);
            bs.SetMyTarget(playerTargetScript.transform, playerTargetScript.myLOSTarget);
        }
        fristBaseScriptsList.Clear();
    }

    /// <summary>
    /// Default does nothing; subclasses override it to spawn further batches.
    /// </summary>
    public virtual void PlayingSpawn(){}

    private void SetDefultWeapon()
    {

    }
}
