using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Move stick: while held, the player walks along the drag direction from the press point, x to
/// the right and y forward.
/// </summary>
public class TouchMove : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    public static TouchMove Instance;

    public float speed = 5f;
    Vector2 startPos;
    Vector2 dir;

    void Awake()
    {
        Instance = this;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        startPos = eventData.position;
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!enabled) return;
        dir = (eventData.position - startPos).normalized;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        dir = Vector2.zero;
    }

    void Update()
    {
        if (dir == Vector2.zero) return;
        Transform player = MoveController.Instance.transform;
        player.position += (player.right * dir.x + player.forward * dir.y) * speed * Time.deltaTime;
    }

    public void Close()
    {
        dir = Vector2.zero;
        enabled = false;
    }

    public void Rest()
    {
        enabled = true;
    }
}
