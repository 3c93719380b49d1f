using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Look area: dragging turns the player by the horizontal drag scaled by the saved sensitivity.
/// </summary>
public class TouchRotate : MonoBehaviour, IDragHandler
{
    public static TouchRotate Instance;

    void Awake()
    {
        Instance = this;
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!enabled) return;
        MoveController.Instance.transform.Rotate(new Vector3(0, eventData.delta.x * SetManager.Instance.Sensitivity, 0));
    }

    public void Close()
    {
        enabled = false;
    }

    public void Rest()
    {
        enabled = true;
    }
}
