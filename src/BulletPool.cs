/*
 * Keeps a pool of bullet objects made from one prefab. Awake fills it with maxBulletNum inactive
 * copies. Each GetBullet reuses the first inactive bullet or makes a new one, places it, and
 * starts a coroutine that moves it and deactivates it at the end so it can be reused. One overload
 * sets the bullet's rotation and the other sets its forward direction. targetPos chooses between a
 * straight lerp to endPos over t seconds and a fixed-speed flight along the bullet's forward axis
 * for t seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BulletPool : MonoBehaviour {

    /// <summary>
    /// Set in Awake, so callers reach whichever BulletPool woke last.
    /// </summary>
    public static BulletPool Instance;

    public GameObject bullet;

    public int maxBulletNum;

    public List<GameObject> bulletList;
 
    void Awake()
    {
        Instance = this;
        bulletList = new List<GameObject>();
        
        for (int i = 0; i < maxBulletNum; i++)
        {
            GameObject go = GameObject.Instantiate(bullet);
            go.SetActive(false);
            bulletList.Add(go);
        }
    }

    public void GetBullet(Vector3 pos,Quaternion qua,Vector3 endPos ,float t,bool targetPos = true)
    {
        GameObject go = null;
        //先查找池子  是否有多余的子弹
        //没有多余的子弹的话，而且没有达到池子的数量，创建
        //达到上限了，就删除创建列表中的第一个
        for (int i = 0; i < bulletList.Count; i++)
        {
            if (!bulletList[i].activeSelf)
            {
                go = bulletList[i];
                break;
            }
        }

        if(go == null)
        {
            // When every bullet is active, the oldest one is destroyed; its move coroutine stops at
            // its next step.
            if (bulletList.Count >= maxBulletNum)
            {
                GameObject.Destroy(bulletList[0]);
                bulletList.RemoveAt(0);
            }
            go = GameObject.Instantiate(bullet);
            bulletList.Add(go);
        }
        go.transform.position = pos;
        go.transform.rotation = qua;
        go.SetActive(true);
        // When targetPos is false, endPos is ignored and the bullet flies straight ahead.
        if (targetPos)
        {
            StartCoroutine(MoveBullet(go, endPos, t));
        }else
        StartCoroutine(MoveBullet(go.transform, t));
    }


    public void GetBullet(Vector3 pos, Vector3 forwad, Vector3 endPos, float t, bool targetPos = true)
    {
        GameObject go = null;
        //先查找池子  是否有多余的子弹
        //没有多余的子弹的话，而且没有达到池子的数量，创建
        //达到上限了，就删除创建列表中的第一个
        for (int i = 0; i < bulletList.Count; i++)
        {
            if (!bulletList[i].activeSelf)
            {
                go = bulletList[i];
                break;
            }
        }

        if (go == null)
        {
            if (bulletList.Count >= maxBulletNum)
            {
                GameObject.Destroy(bulletList[0]);
                bulletList.RemoveAt(0);
            }
            go = GameObject.Instantiate(bullet);
            bulletList.Add(go);
        }
        go.transform.position = pos;
        go.transform.forward = forwad;
        go.SetActive(true);
        if (targetPos)
        {
            StartCoroutine(MoveBullet(go, endPos, t));
        }
        else
            StartCoroutine(MoveBullet(go.transform, t));
    }

    /// <summary>
    /// Lerps from the position the bullet had when the coroutine started, so with t = 0.5 the
    /// bullet is halfway at timer 0.25. The null check ends the loop when the pool has destroyed
    /// the object.
    /// </summary>
    IEnumerator MoveBullet(GameObject go,Vector3 endPos,float t)
    {
        float timer = 0;
        Vector3 startPos = go.transform.position;
        while(go != null && timer < t)
        {
            go.transform.position = Vector3.Lerp(startPos, endPos, timer / t);
            timer += Time.deltaTime;

            yield return 1;
        }
        if (go != null) go.SetActive(false);
    }

    /// <summary>
    /// Moves 200 units per second along the bullet's own forward axis, so a 0.5 second flight
    /// covers about 100 units before the bullet is deactivated.
    /// </summary>
    IEnumerator MoveBullet(Transform go, float t)
    {
        float timer = 0;
        while (go != null && timer < t)
        {
            go.Translate(Vector3.forward * 200* Time.deltaTime);
            timer += Time.deltaTime;
       
            yield return 1;
        }
        if (go != null) go.gameObject.SetActive(false);
    }
}
