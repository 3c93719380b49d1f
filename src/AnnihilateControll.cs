/*
 * Runs a wave-based elimination round on top of GameControll's shared counters. At start it spawns
 * a first group of up to four enemies at randomly chosen spawn points. It hooks each enemy's
 * damage event so the first hit alerts the whole group, and after two seconds it points one random
 * member of the group at the player. Each death updates the kill text. When killedNum reaches
 * enemyNum the round is won; an emptied wave only advances the wave label. PlayingSpawn creates
 * the next batch, capped at four.
 */
using System.Collections;
using System.Collections.Generic;
using ParagonAI;
using UnityEngine;

public class AnnihilateControll : GameControll
{
    public GameObject[] ai2;

    /// <summary>
    /// Upper bound on how many enemies one batch may contain.
    /// </summary>
    int onceSpawnNum = 4;
    /// <summary>
    /// Wave number passed to the panel each time a wave is emptied, then incremented.
    /// </summary>
    int enemyIndex = 1;
    public AnnihilateControll(GameObject playerPrefab, GameObject[] ai2)
    {
        this.playerPrefab = playerPrefab;
        this.ai2 = ai2;
    }

    public override void GameStartLoadAI()
    {
        // The list must exist before the damage handlers fire, because RegisterPlayer walks it and
        // then clears it.
        fristBaseScriptsList = new List<BaseScript>();
        List<Transform> enemyPointList = new List<Transform>();
        for (int i = 0; i < currentLevel.spawnEnemyPoint.Count; i++)
        {
            enemyPointList.Add(currentLevel.spawnEnemyPoint[i]);
        }

        // Batch size is the smaller of the target and the cap: enemyNum 10 gives 4, enemyNum 3
        // gives 3.
        int num = enemyNum > onceSpawnNum ? onceSpawnNum : enemyNum;
        // Random points are dropped until the count equals the batch size; if the level has fewer
        // points than that, all are kept and fewer enemies spawn.
        while (enemyPointList.Count > num)
        {

            enemyPointList.Remove(enemyPointList[Random.Range(0, enemyPointList.Count)]);
        }
        for (int i = 0; i < enemyPointList.Count; i++)
        {
            GameObject go = GameObject.Instantiate(ai2[Random.Range(0, ai2.Length)], enemyPointList[i].position, Quaternion.identity);

            BaseScript bs = go.GetComponent<BaseScript>();
            fristBaseScriptsList.Add(bs);

            // RegisterPlayer runs on damage, so the first hit on any starter alerts every enemy
            // still in fristBaseScriptsList.
            bs.healthScript.onDamage += RegisterPlayer;
            SetAIGrade(bs, bs.gunScript, AiDeth);
            currentLiveEnemy++;
        }
        // Picks one starter at random; this assumes at least one enemy was spawned, otherwise the
        // index range is empty.
        GameRoot.Instance.StartCoroutine(EnemyAwke(fristBaseScriptsList[Random.Range(0, fristBaseScriptsList.Count)]));
    }

    /// <summary>
    /// Death callback subscribed through SetAIGrade; the win check comes before the wave check, so
    /// the final kill ends the round instead of advancing the label.
    /// </summary>
    private void AiDeth(bool isPlayerkilled, int team)
    {
        currentLiveEnemy--;
        killedNum++;
        PanelBase<GamePanel>.Instance.txtKilled.text = killedNum + "/" + enemyNum;
        if (killedNum >= enemyNum)
        {
            isWin = true;
            GameOver();
        }
        else if (currentLiveEnemy == 0)
        {
            PanelBase<GamePanel>.Instance.MoveTextWave(enemyIndex);
            enemyIndex++;
        }
    }

    /// <summary>
    /// Spawns up to num enemies that are immediately set to attack the player, unlike the starting
    /// group.
    /// </summary>
    private void SpawnEnemy(int num)
    {
        List<Transform> enemyPointList = new List<Transform>();
        for (int i = 0; i < currentLevel.spawnEnemyPoint.Count; i++)
        {
            enemyPointList.Add(currentLevel.spawnEnemyPoint[i]);
        }

        // Keeps num + 1 points, and the loop below uses Count - 1, so one kept point stays unused:
        // with 6 points and num 4, 5 are kept and 4 enemies spawn.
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
    /// <summary>
    /// Remaining enemies are enemyNum - killedNum, capped at four: a target of 10 with 7 killed
    /// spawns 3.
    /// </summary>
    public override void PlayingSpawn()
    {
        if (enemyNum - killedNum > onceSpawnNum)
        {
            SpawnEnemy(onceSpawnNum);
        }
        else
        {
            SpawnEnemy(enemyNum - killedNum);
        }
    }
    /// <summary>
    /// Runs as a coroutine on GameRoot; after two seconds it makes the chosen starter notice its
    /// first enemy target and aim at the player.
    /// </summary>
    IEnumerator EnemyAwke(BaseScript bs)
    {
        yield return new WaitForSeconds(2);
        // Acts only while the starter's onDamage delegate still has subscribers.
        if (bs.healthScript.onDamage != null)
        {
            bs.myTargetScript.NoticeATarget(bs.myTargetScript.enemyTargets[0]);
            bs.SetMyTarget(playerTargetScript.transform, playerTargetScript.myLOSTarget);
        }
    }


}
