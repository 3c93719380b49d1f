/*
 * Holds each level's spawn and target points for every game mode, which the mode controllers read
 * after GameMgr activates the chosen Level.
 */
using System.Collections.Generic;
using UnityEngine;

public class Level : MonoBehaviour
{
    //玩家点
    public Transform playerPoint;

    //敌人出生点
    public List<Transform> spawnEnemyPoint;

    //team模式玩家这边
    public List<Transform> team1SpawnPoint;

    //team模式非玩家这边
    public List<Transform> team2SpawnPoint;

    //bombModel炸弹模式的炸弹节点
    public List<Transform> bombPoint;
    //Rescue模式的人质符
    public List<Transform> HostageList;

}
