/*
 * Builds one Map for each level that GameDataGet counts, unlocks the first, and makes the
 * highest-indexed unlocked map current. NextMap moves current forward by one index unless it is
 * already the last map.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MapManager
{
    public static MapManager Instance;
    public Map currentMap;
    public List<Map> mapList = new List<Map>();
    public MapManager()
    {
        Instance = this;
        int mapListNum = GameDataGet.Instance.GetMapListNum();
        for (int i = 0; i < mapListNum; i++)
        {
            Map map = new Map(i);
            mapList.Add(map);  //全局地图列表
        }
        // The first level is made playable whatever state it had, so the backward search below
        // always finds an unlocked map.
        mapList[0].Locked = false;
        for (int i = mapList.Count - 1; i >= 0; i--)
        {
            if (!mapList[i].Locked)
            {
                currentMap = mapList[i]; break;
            }
        }
    }
    //开启下一关
    public bool NextMap()
    {
        if (currentMap == mapList[mapList.Count - 1]) { return false; }
        // Relies on currentMap.Id being equal to that map's index in mapList.
        currentMap = mapList[currentMap.Id + 1];
        return true;
    }
    //判断是否是最后一关
    public bool isLastLevel()
    {
        if (currentMap == mapList[mapList.Count - 1]) { return true; }
        return false;
    }
}
