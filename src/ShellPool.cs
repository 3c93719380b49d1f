/*
 * Keeps three fixed rings of shell rigidbodies, one per prefab, filled in Awake. GetShell takes
 * the next shell in the chosen ring, places and activates it, and returns it. Each ring cycles
 * back to its first shell, so the oldest shell is reused even if it is still active.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShellPool : MonoBehaviour{

    public static ShellPool Instance;

    public Rigidbody Shell1;
    public Rigidbody Shell2;
    public Rigidbody Shell3;
    public int maxShell1Num;
    public int maxShell2Num;
    public int maxShell3Num;

    List<Rigidbody> shellList1;
    List<Rigidbody> shellList2;
    List<Rigidbody> shellList3;

    /// <summary>
    /// Index of the next shell to hand out from each list; starts at 0.
    /// </summary>
    int shell1Index;
    int shell2Index;
    int shell3Index;

    void Awake()
    {
        Instance = this;
        shellList1 = new List<Rigidbody>();
        shellList2 = new List<Rigidbody>();
        shellList3 = new List<Rigidbody>();

        for (int i = 0; i < maxShell1Num; i++)
        {
            Rigidbody rig = GameObject.Instantiate(Shell1);
            rig.gameObject.SetActive(false);
            shellList1.Add(rig);
        }

        for (int i = 0; i < maxShell2Num; i++)
        {
            Rigidbody rig = GameObject.Instantiate(Shell2);
            rig.gameObject.SetActive(false);
            shellList2.Add(rig);
        }

        for (int i = 0; i < maxShell3Num; i++)
        {
            Rigidbody rig = GameObject.Instantiate(Shell3);
            rig.gameObject.SetActive(false);
            shellList3.Add(rig);
        }

    }

    //1 2 3
    public Rigidbody GetShell(int shellId, Vector3 pos, Quaternion qua)
    {
        // Any id other than 1, 2 or 3 leaves tempRig null, so the lines below fail.
        Rigidbody tempRig = null;
        switch (shellId)
        {
            case 1:
                tempRig = GetShell1();
                break;
            case 2:
                tempRig = GetShell2();
                break;
            case 3:
                tempRig = GetShell3();
                break;
        }
        tempRig.transform.position = pos;
        tempRig.transform.rotation = qua;
        tempRig.gameObject.SetActive(true);
        return tempRig;
     
    }

    /// <summary>
    /// Returns the shell at the index, then advances and wraps at Count: with 3 shells the picks go
    /// 0, 1, 2, 0. An empty list (max 0) fails on the first call.
    /// </summary>
    Rigidbody GetShell1()
    {
        Rigidbody rig = shellList1[shell1Index];
        shell1Index++;
        if (shell1Index >= shellList1.Count)
        {
            shell1Index = 0;
        }
        return rig;
    }

    Rigidbody GetShell2()
    {
        Rigidbody rig = shellList2[shell2Index];
        shell2Index++;
        if (shell2Index >= shellList2.Count)
        {
            shell2Index = 0;
        }
        return rig;
    }

    Rigidbody GetShell3()
    {
        Rigidbody rig = shellList3[shell3Index];
        shell3Index++;
        if (shell3Index >= shellList3.Count)
        {
            shell3Index = 0;
        }
        return rig;
    }
}
