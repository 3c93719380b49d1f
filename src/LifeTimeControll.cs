/*
 * Runs an endless survival mode. It spawns a first group of up to four enemies without counting
 * them in currentLiveEnemy. Each death increments the kill count and spawns one replacement at a
 * random spawn point, already targeting the player. AiDeth never calls GameOver, so the round ends
 * through the base countdown or the player's death.
 */
using System.Collections.Generic;
using ParagonAI;
using UnityEngine;

public class LifeTimeControll : GameControll
{
    public GameObject[] ai2;
    int onceSpawnNum = 4;
    public LifeTimeControll(GameObject playerPrefab, GameObject[] ai2)
    {
        this.playerPrefab = playerPrefab;
        this.ai2 = ai2;

    }

    public override void GameStartLoadAI()
    {
        fristBaseScriptsList = new List<BaseScript>();
        List<Transform> enemyPointList = new List<Transform>();
        for (int i = 0; i < currentLevel.spawnEnemyPoint.Count; i++)
        {
            enemyPointList.Add(currentLevel.spawnEnemyPoint[i]);
        }

        int num = enemyNum > onceSpawnNum ? onceSpawnNum : enemyNum;
        while (enemyPointList.Count > num)
        {

            enemyPointList.Remove(enemyPointList[Random.Range(0, enemyPointList.Count)]);
        }
       

        for (int i = 0; i < enemyPointList.Count; i++)
        {
            GameObject go = GameObject.Instantiate(ai2[Random.Range(0, ai2.Length)], enemyPointList[i].position, Quaternion.identity);

            BaseScript bs = go.GetComponent<BaseScript>();
            // The first hit on a starter calls RegisterPlayer, which alerts the whole starting
            // group; no delayed wake-up is scheduled in this mode.
            bs.healthScript.onDamage += RegisterPlayer;
            fristBaseScriptsList.Add(bs);
            SetAIGrade(bs, bs.gunScript, AiDeth);
        }
    }

    private void AiDeth(bool friend, int team)
    {
        killedNum++;
        // Only the kill count is shown, with no target.
        PanelBase<GamePanel>.Instance.txtKilled.text = killedNum + "";
        SpawnEnemy();

    }
    private void SpawnEnemy()
    {
        GameObject go = GameObject.Instantiate(ai2[Random.Range(0, ai2.Length)],
            currentLevel.spawnEnemyPoint[Random.Range(0, currentLevel.spawnEnemyPoint.Count)].position, Quaternion.identity);
        BaseScript bs = go.GetComponent<BaseScript>();
        bs.myTargetScript.NoticeATarget(bs.myTargetScript.enemyTargets[0]);
        bs.SetMyTarget(playerTargetScript.transform, playerTargetScript.myLOSTarget);
        // SetAIGrade subscribes AiDeth again, so each replacement's death spawns another and the
        // number alive stays constant.
        SetAIGrade(bs, bs.gunScript, AiDeth);

    }
}
