/*
 * Runs the rescue mode. GameStartLoadAI spawns regular enemies at random distinct spawn points,
 * two guards at hostage points 1 and 2, and the hostage at point 0, and routes every enemy death
 * to AiDeth. Deaths top the enemies up one at a time until enemyNum have spawned. The match is won
 * once enemyNum kills and a rescued hostage both hold, whichever comes last, and lost when the
 * hostage dies.
 */
using System.Collections.Generic;
using UnityEngine;

public class RescueControll: GameControll
{

    public GameObject[] ai2;
    public GameObject hostage;

    Hostage hostageTemp;
    /// <summary>
    /// Counts every enemy spawned so far, initial and replacement, so AiDeth stops topping up at
    /// enemyNum.
    /// </summary>
    int allSpawnNum;

    public RescueControll(GameObject playerPrefab,GameObject[] ai2, GameObject hostage)
    {
        this.playerPrefab = playerPrefab;
        this.allSpawnNum = 0;
        this.ai2 = ai2;
        this.hostage = hostage;
    }

    public override void GameStartLoadAI()
    {
        fristBaseScriptsList = new List<ParagonAI.BaseScript>();

        //创建指定数量 不重复的位置
        List<Transform> tempList = new List<Transform>();
        for (int i = 0; i < currentLevel.spawnEnemyPoint.Count; i++)
        {
            tempList.Add(currentLevel.spawnEnemyPoint[i]);
        }

        // Keeps enemyNum - 2 points, leaving two of the total for the hostage guards: with
        // enemyNum 10 and 12 points, 8 remain. If there are that many points or fewer, all of them
        // are kept.
        while(tempList.Count > enemyNum - 2)
        {
            tempList.Remove(tempList[Random.Range(0, tempList.Count)]);
        }

        for(int i = 0;i < tempList.Count;i++)
        {
            GameObject go = GameObject.Instantiate(ai2[Random.Range(0, ai2.Length)], tempList[i].position,Quaternion.identity);
            ParagonAI.BaseScript bs = go.GetComponent<ParagonAI.BaseScript>();
            //注册 这个ai攻击了玩家
            bs.healthScript.onDamage += RegisterPlayer;
            fristBaseScriptsList.Add(bs);
            SetAIGrade(bs, bs.gunScript, AiDeth);
            allSpawnNum++;

        }

        // Starts at 1 because HostageList[0] is the hostage's own spot. Indices 1 and 2 get
        // Berserker guards set to Search, each with its point as keyTransform and the player's
        // collider as target.
        for (int i = 1; i < 3; i++)
        {
            GameObject go = GameObject.Instantiate(ai2[Random.Range(0, ai2.Length)], currentLevel.HostageList[i].position, Quaternion.Euler(currentLevel.HostageList[i].eulerAngles.x, currentLevel.HostageList[i].eulerAngles.y, currentLevel.HostageList[i].eulerAngles.z));
            ParagonAI.BaseScript bs = go.GetComponent<ParagonAI.BaseScript>();
            bs.targetTransform = GameMgr.Instance.playerCol.transform;
            bs.myAIType = AIType.Berserker;
            bs.myIdleBehaviour = IdleBehaviour.Search;
            bs.keyTransform = currentLevel.HostageList[i];
            fristBaseScriptsList.Add(bs);
            bs.healthScript.onDamage += RegisterPlayer;
            SetAIGrade(bs, bs.gunScript, AiDeth);
            allSpawnNum++;

        }

        //Hostage
        GameObject goHostage = GameObject.Instantiate(hostage, currentLevel.HostageList[0].position, currentLevel.HostageList[0].rotation);
        hostageTemp = goHostage.GetComponent<Hostage>();
        hostageTemp.player = GameMgr.Instance.playerCol.transform;
        hostageTemp.Dethed = HostageDeth;
        hostageTemp.OnRescueHostage += OnRescue;

    }

    /// <summary>
    /// Called for every death passed to SetAIGrade. Winning needs both the kill count and a rescued
    /// hostage, so killing everyone before the rescue ends the match only at the rescue.
    /// </summary>
    void AiDeth(bool isPlayerkilled, int team)
    {
        currentLiveEnemy--;
        killedNum++;

        PanelBase<GamePanel>.Instance.txtKilled.text = killedNum + "/" + enemyNum;

        if (killedNum >= enemyNum && hostageTemp.secure)
        {
            isWin = true;
            GameOver();
            return;
        }

        if (allSpawnNum < enemyNum)
        {
            SpawnEnemy();
        }
    }

    public void HostageDeth()
    {
        isWin = false;
        GameOver();
    }

    public void OnRescue()
    {
        AudioSourceManager.Instance.PlayButtonSound("FollowMe");
        if (killedNum >= enemyNum)
        {
            isWin = true;
            GameOver();
        }
    }
     
    /// <summary>
    /// Places a random enemy prefab at any spawn point, possibly one already used, makes it notice
    /// its first enemy target, and points it at the player.
    /// </summary>
    void SpawnEnemy()
    {
        GameObject go = GameObject.Instantiate(ai2[Random.Range(0, ai2.Length)], currentLevel.spawnEnemyPoint[Random.Range(0,currentLevel.spawnEnemyPoint.Count)].position, Quaternion.identity);
        ParagonAI.BaseScript bs = go.GetComponent<ParagonAI.BaseScript>();
        bs.myTargetScript.NoticeATarget(bs.myTargetScript.enemyTargets[0]);
        bs.SetMyTarget(playerTargetScript.transform, playerTargetScript.myLOSTarget);
        SetAIGrade(bs, bs.gunScript, AiDeth);

        allSpawnNum++;
    }

}
