/*
 * Runs team mode. GameStartLoadAI keeps up to four points per side, puts the player on one team-1
 * point and friendly AI on the rest, and fills team 2 with random enemy prefabs, all at 20 health.
 * AiDeth with team 1 respawns a friend, and with team 2 an enemy, two seconds later at the next
 * point in order, until either side's losses reach GameRoot.teamEnemyNum. A player death counts as
 * a team-1 loss and respawns the player after restTime.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ParagonAI;
public class TeamControll : GameControll
{

    public GameObject ai1;
    public GameObject[] ai2;

    public int indexTeam1;
    public int indexTeam2;

    /// <summary>
    /// Named from the other side's view: team2Killed counts team-1 deaths (friends and the player),
    /// and team1Killed counts team-2 deaths.
    /// </summary>
    public int team1Killed;
    public int team2Killed;

    float restTime = 2;

    public TeamControll(GameObject playerPrefab, GameObject ai1,GameObject[] ai2)
    {
        this.playerPrefab = playerPrefab;
        this.team1Killed = 0;
        this.team2Killed = 0;
        this.ai1 = ai1;
        this.ai2 = ai2;
    }

    public override void GameStartLoadAI()
    {
       
        playerTargetScript.RegisterID();

        List<Transform> tempList1 = new List<Transform>();
        // The last team-1 point is left out of the pool.
        for (int i = 0; i < currentLevel.team1SpawnPoint.Count - 1; i++)
        {
            tempList1.Add(currentLevel.team1SpawnPoint[i]);
        }

        // At most four points are kept. The last one becomes the player's spawn, so up to three
        // friendly AI use the rest.
        while (tempList1.Count > 4)
        {
            tempList1.Remove(tempList1[Random.Range(0, tempList1.Count)]);
        }

        //team2 
        List<Transform> tempList2 = new List<Transform>();
        for (int i = 0; i < currentLevel.team2SpawnPoint.Count; i++)
        {
            tempList2.Add(currentLevel.team2SpawnPoint[i]);
        }

        while (tempList2.Count > 4)
        {
            tempList2.Remove(tempList2[Random.Range(0, tempList2.Count)]);
        }

        currentLevel.playerPoint = tempList1[tempList1.Count - 1];

        for (int i = 0; i <tempList1.Count- 1; i++)
        {
            GameObject go = GameObject.Instantiate(ai1, tempList1[i].position, Quaternion.identity);
            BaseScript bs = go.GetComponent<ParagonAI.BaseScript>();
            bs.healthScript.health = 20;
            SetAIGrade(bs, bs.gunScript, AiDeth);
        }

        //team2
        for (int i = 0; i <tempList2.Count; i++)
        {
            GameObject go = GameObject.Instantiate(ai2[Random.Range(0, ai2.Length)], tempList2[i].position, Quaternion.identity);
            BaseScript bs = go.GetComponent<ParagonAI.BaseScript>();
            bs.healthScript.health = 20;
            SetAIGrade(bs, bs.gunScript, AiDeth);
        }
    }

    public void AiDeth(bool isPlayerkilled,int team)
    {
        if (isPlayerkilled)
        {
            killedNum++;
        }
        if (team == 1)
        {
            team2Killed++;
    
            // With teamEnemyNum 16, the 16th team-1 loss ends the match as a defeat; any earlier
            // loss brings a friend back after two seconds.
            if (team2Killed == GameRoot.teamEnemyNum)
            {
                isWin = false;
                GameOver();
            }
            else
            {
                // The delayed spawns run as coroutines on GameMgr.Instance.
                GameMgr.Instance.StartCoroutine(SpawnFriend());
            }
         
        }
        else if(team == 2)
        {
            team1Killed++;
          
            if (team1Killed >= GameRoot.teamEnemyNum)
            {
                isWin = true;
                GameOver();
            }
            else
            {
                GameMgr.Instance.StartCoroutine(SpawnEnemy());
            }


        }
    }

    public override void GameOver()
    {
        base.GameOver();
        TouchRotate.Instance.Close();
        TouchMove.Instance.Close();
    }

    /// <summary>
    /// Player deaths add to the same team-1 loss count as friendly AI, and touch controls stay
    /// closed until RestPlayer resets them.
    /// </summary>
    public override void PlayDie()
    {
        TouchRotate.Instance.Close();
        TouchMove.Instance.Close();
        team2Killed++;
        if (team2Killed >= GameRoot.teamEnemyNum)
        {
            isWin = false;
            GameOver();
        }
        else
        {
            GameMgr.Instance.StartCoroutine(RestPlayer());
        }
    }

   /// <summary>
   /// Fills the team progress bar from 0 to 1 over restTime: with restTime 2, temp is 0.5, so one
   /// second in the bar reads 0.5. The player then moves to the next team-1 point in turn, wrapping
   /// to 0, with 100 HP and a full bar.
   /// </summary>
   IEnumerator RestPlayer()
    {
        PanelBase<GamePanel>.Instance.imgTeamProgress.transform.parent.gameObject.SetActive(true);
        float timer = 0;
        float temp = 1 / restTime;
        while (timer < restTime)
        {
            yield return 1;
            timer += Time.deltaTime;
            PanelBase<GamePanel>.Instance.UpdateTeamProgress(timer * temp);
        }

        if (indexTeam1 == currentLevel.team1SpawnPoint.Count)
        {
            indexTeam1 = 0;
        }
        MoveController.Instance.transform.position = currentLevel.team1SpawnPoint[indexTeam1].position;
        MoveController.Instance.healthController.CurrentHP = 100;
        PanelBase<GamePanel>.Instance.imgHp.fillAmount = 1;
        TouchRotate.Instance.Rest();
        TouchMove.Instance.Rest();
        indexTeam1++;
        PanelBase<GamePanel>.Instance.imgTeamProgress.transform.parent.gameObject.SetActive(false);
    }


    /// <summary>
    /// Shares indexTeam1 with RestPlayer, so friends and the player take team-1 points in one
    /// round-robin order; each replacement gets 40 gun damage.
    /// </summary>
    IEnumerator SpawnFriend()
    {
        yield return new WaitForSeconds(2);
        if (indexTeam1 == currentLevel.team1SpawnPoint.Count)
        {
            indexTeam1 = 0;
        }
        GameObject temp = GameObject.Instantiate(ai1, currentLevel.team1SpawnPoint[indexTeam1].position, Quaternion.identity);
        BaseScript bs = temp.GetComponent<BaseScript>();
        bs.gunScript.damage = 40;
        SetAIGrade(bs, bs.gunScript, AiDeth);
        indexTeam1++;
    }


    /// <summary>
    /// Keeps its own index over team-2 points: with 4 points, spawns go to 0, 1, 2, 3, then 0.
    /// </summary>
    IEnumerator SpawnEnemy()
    {
        yield return new WaitForSeconds(2);
        if (indexTeam2 == currentLevel.team2SpawnPoint.Count)
        {
            indexTeam2 = 0;
        }
        GameObject temp = GameObject.Instantiate(ai2[Random.Range(0, ai2.Length)], currentLevel.team2SpawnPoint[indexTeam2].position, Quaternion.identity);
        BaseScript bs = temp.GetComponent<BaseScript>();
        bs.gunScript.damage = 40;
        SetAIGrade(bs, bs.gunScript, AiDeth);
        indexTeam2++;
       
    }
}
