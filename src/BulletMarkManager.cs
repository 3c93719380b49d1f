using System.Collections.Generic;
using ParagonAI;
using UnityEngine;

/// <summary>
/// Bullet holes: up to maxMarks marks, after which the oldest one is moved to the new hit.
/// </summary>
public class BulletMarkManager : MonoBehaviour
{
    public static BulletMarkManager Instance;

    public GameObject bulletMark;
    public int maxMarks = 20;

    List<GameObject> marks = new List<GameObject>();
    int next;

    void Awake()
    {
        Instance = this;
    }

    public void GetBulletMark(SurfaceType surface, Vector3 point, Quaternion rotation, Transform parent, bool playEffects)
    {
        int index = next;
        next = (next + 1) % maxMarks;
        if (index >= marks.Count)
        {
            marks.Add(null);
        }
        // A mark destroyed with the object it sat on is made again.
        if (marks[index] == null)
        {
            marks[index] = Instantiate(bulletMark);
        }
        GameObject mark = marks[index];
        mark.transform.position = point;
        mark.transform.rotation = rotation;
        mark.transform.SetParent(parent);
        mark.SetActive(true);
    }
}
