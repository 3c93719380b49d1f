/*
 * Fills one level-select entry from a Map. It shows the level number and a thumbnail, then either
 * shows a lock overlay or makes the entry clickable and lights one star for each completed goal.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class MapInfoItem : MonoBehaviour
{
    public GameObject locked;
    public Text level;
    public Image mapSprice;
    public Button clikc;
    public Image[] stars;

    Action<int> action;
    int id;
    public void Init(Map currentMap, Sprite[] sp, Action<int> dms)
    {
        action = dms;
        id = currentMap.Id;
        // Id counts from 0, so id 0 is shown as level "1".
        level.text = (id + 1).ToString();
        if (sp != null)
        {
            // If sp is null the sprite stays as it is; otherwise SceneID must be a valid index
            // into sp.
            mapSprice.sprite = sp[currentMap.SceneID];
        }

        if (currentMap.Locked)
        {
            // A locked entry gets no click listener, so the callback never fires for it.
            locked.gameObject.SetActive(true);

        }
        else
        {
            locked.gameObject.SetActive(false);
            clikc.onClick.AddListener(OnSelected);
            int medalNum = 0;
            if (currentMap.KilledFinish)
            {
                medalNum++;
            }
            if (currentMap.TimeFinish)
            {
                medalNum++;
            }
            if (currentMap.HeadShootFinish)
            {
                medalNum++;
            }
            // Between zero and three goals count, and that many of the first stars turn white;
            // stars needs at least that many entries.
            for (int i = 0; i < medalNum; i++)
            {
                stars[i].color = Color.white;
            }
        }
    }

    void OnSelected()
    {
        action.Invoke(id);
    }
}
