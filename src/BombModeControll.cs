/*
 * Runs a bomb round: it spawns a first group of up to four enemies and places a bomb at a random
 * bomb point. The bomb's three events show or hide the progress bar. Victory needs both killedNum
 * >= enemyNum and bombClear; whichever condition completes second triggers GameOver, from AiDeth
 * or from CloseBombOver. When a wave is wiped out before the win, AiDeth itself spawns the next
 * wave, capped at four. The spawn and alert flow matches the other modes, sharing GameControll's
 * counters.
 */
using System.Collections.Generic;
using ParagonAI;
using UnityEngine;

public class BombModeControll : GameControll {

    public GameObject[] ai2;
    public GameObject bomb;

    /// <summary>
    /// Set only by CloseBombOver; a win through AiDeth requires this flag.
    /// </summary>
    private bool bombClear;

    int onceSpawnNum = 4;
    public BombModeControll(GameObject playerPrefab, GameObject[] ai2,GameObject bomb)
    {
        this.playerPrefab = playerPrefab;
        this.ai2 = ai2;
        this.bomb = bomb;
    }

    public override void GameStartLoadAI() 
    {
        fristBaseScriptsList = new List<BaseScript>();
        List<Transform> enemyPointList = new List<Transform>();
        for (int i = 0; i < currentLevel.spawnEnemyPoint.Count; i++)
        {
            enemyPointList.Add(currentLevel.spawnEnemyPoint[i]);
        }

        // Batch size is the smaller of enemyNum and four, e.g. enemyNum 3 gives 3.
        int num = enemyNum > onceSpawnNum ? onceSpawnNum : enemyNum;
        while (enemyPointList.Count > num)
        {

            enemyPointList.Remove(enemyPointList[Random.Range(0, enemyPointList.Count)]);
        }
        for (int i = 0; i < enemyPointList.Count; i++)
        {
            GameObject go = GameObject.Instantiate(ai2[Random.Range(0, ai2.Length)], enemyPointList[i].position, Quaternion.identity);

            BaseScript bs =go.GetComponent<BaseScript>();
            fristBaseScriptsList.Add(bs);

            // The first hit on any starter calls RegisterPlayer, which alerts the whole starting
            // group.
            bs.healthScript.onDamage += RegisterPlayer;
            SetAIGrade(bs, bs.gunScript, AiDeth);
            currentLiveEnemy++;
        }
      
        // currentLevel.bombPoint must contain at least one point, or the index range is empty.
        Transform bPoint = currentLevel.bombPoint[Random.Range(0, currentLevel.bombPoint.Count)];
        GameObject bgo = GameObject.Instantiate(bomb, bPoint.position, bPoint.rotation);
        BombObject bomObj = bgo.GetComponent<BombObject>();
        // Clearing completes through BombClearOver; leaving hides the bar through BombClearExit;
        // starting shows it through OnBombClear.
        bomObj.BombClearOver += CloseBombOver;
        bomObj.BombClearExit += CloseBombExit;
        bomObj.OnBombClear += OnCloseBomb;
    }

    private void AiDeth(bool isPlayerkilled, int team)
    {
        
        currentLiveEnemy--;
        killedNum++;
        PanelBase<GamePanel>.Instance.txtKilled.text = killedNum + "/" + enemyNum;
        // With all enemies dead but the bomb not cleared, control falls to the respawn branch:
        // remaining is 0, so SpawnEnemy(0) keeps one point and spawns nobody, and the round waits
        // for the bomb.
        if (killedNum >= enemyNum && bombClear)
        {
            isWin = true;
            GameOver();
        }
        else if (currentLiveEnemy == 0)
        {
            // Remaining enemies capped at four: a target of 12 with 4 killed spawns 4.
            if (enemyNum - killedNum > onceSpawnNum)
            {
                SpawnEnemy(onceSpawnNum);
            }
            else
            {
                SpawnEnemy(enemyNum - killedNum);
            }
        }

    }
    /// <summary>
    /// Hides the progress bar, marks the bomb cleared and wins at once if the kill target was
    /// already met.
    /// </summary>
    void CloseBombOver()
    {
        PanelBase<GamePanel>.Instance.imgBombProgress.transform.parent.gameObject.SetActive(false);
        bombClear = true;
        if(killedNum>=enemyNum)
        {
            isWin = true;
            GameOver();
        }
           
    }
    /// <summary>
    /// Hides the progress bar without changing bombClear.
    /// </summary>
    void CloseBombExit()
    {
        PanelBase<GamePanel>.Instance.imgBombProgress.transform.parent.gameObject.SetActive(false);
    }

    void OnCloseBomb()
    {
        PanelBase<GamePanel>.Instance.imgBombProgress.transform.parent.gameObject.SetActive(true);
    }


    /// <summary>
    /// Spawns enemies that target the player immediately; their deaths feed back into AiDeth, which
    /// drives the next wave.
    /// </summary>
    private void SpawnEnemy(int num)
    {
        List<Transform> enemyPointList = new List<Transform>();
        for (int i = 0; i < currentLevel.spawnEnemyPoint.Count; i++)
        {
            enemyPointList.Add(currentLevel.spawnEnemyPoint[i]);
        }

        // Keeps num + 1 points and spawns Count - 1 of them: 6 points and num 4 give 4 enemies.
        while (enemyPointList.Count > num + 1)
        {
            enemyPointList.Remove(enemyPointList[Random.Range(0, enemyPointList.Count)]);

        }

        for (int i = 0; i < enemyPointList.Count - 1; i++)
        {
            GameObject go = GameObject.Instantiate(ai2[Random.Range(0, ai2.Length)], enemyPointList[i].position, Quaternion.identity);
            BaseScript bs = go.GetComponent<BaseScript>();
            SetAIGrade(bs, bs.gunScript, AiDeth);
            bs.myTargetScript.NoticeATarget(bs.myTargetScript.enemyTargets[0]);
            bs.SetMyTarget(playerTargetScript.transform, playerTargetScript.myLOSTarget);
            currentLiveEnemy++;
        }
    }

    
}
