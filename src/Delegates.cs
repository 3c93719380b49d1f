/*
 * Callback signatures used by other code; every one returns void.
 */
using UnityEngine;

//按钮注册回调
public delegate void RegisterGameObj(GameObject go);
public delegate void RegisterNull();
public delegate void RegisterName(string name);
public delegate void RegisterNum(int num);
public delegate void RegisterBool(bool b);

//AI死亡回调: 是否被玩家击杀, AI所在队伍
public delegate void OnAIDeth(bool isPlayerkilled, int team);
