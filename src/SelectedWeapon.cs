/*
 * Snaps a horizontal ScrollRect to weapon items. While the user is not dragging, Update eases the
 * scroll position toward a target each frame. When a drag ends, the item whose x is nearest the
 * selection marker becomes the target and is told that it is selected.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SelectedWeapon : MonoBehaviour, IBeginDragHandler, IEndDragHandler
{
    public float smooting = 4f;
    public Transform imgSelected;
    public List<WeaponInfoItem> imgs;
    public ScrollRect rect;
    float targethorizontal;//偏移量
    bool isDrag = false;//是否拖拽
    bool stopMove = false;//停止移动
    private void Update()
    {
        if (!isDrag)//选中不拖拽时向item位置移动
        {
            // Lerping by deltaTime times smooting closes a fixed share of the remaining gap each
            // frame, so the motion slows as it nears the target.
            rect.horizontalNormalizedPosition = Mathf.Lerp(rect.horizontalNormalizedPosition, targethorizontal, Time.deltaTime * smooting);
        }
    }

    public void SetPageIndex(float value)
    {
        if (targethorizontal != value)
        {
            targethorizontal = value;
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        isDrag = true;//拖拽开启
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        float imgX = imgSelected.position.x;
        int index = 0;
        // Needs at least one item in imgs, since the search starts from item 0 and keeps the
        // nearest item found so far.
        float offset = Mathf.Abs(imgs[index].transform.position.x - imgX);
        for (int i = 1; i < imgs.Count; i++)
        {
            float newOffset = Mathf.Abs(imgs[i].transform.position.x - imgX);
            if (newOffset < offset)
            {
                index = i;
                offset = newOffset;
            }
        }
        // Each item's thevalue is the normalized scroll position that centres it.
        targethorizontal = imgs[index].thevalue;
        isDrag = false;//取消拖拽状态
        stopMove = false;
        imgs[index].OnSelected();
    }
}
