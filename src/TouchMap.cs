/*
 * Pans by dragging. Each drag event sets a direction from the pointer's movement since the last
 * event. Update translates by that direction at speed 20, damps it toward zero, and clamps the
 * local position to the min and max bounds.
 */
using UnityEngine;
using UnityEngine.EventSystems;


public class TouchMap : MonoBehaviour,IPointerDownHandler,IDragHandler,IPointerUpHandler {
    bool isDown;
    UnityEngine.Vector2 lastPos;
    UnityEngine.Vector2 dir;
    float speed;
    bool isDrag;
    public float maxX;
    public float minX;
    public float maxY;
    public float minY;
    private void Update()
    {
        transform.Translate(dir * Time.deltaTime * speed);
        // The damping keeps the pan gliding briefly after a drag stops, then it comes to rest.
        dir = UnityEngine.Vector2.Lerp(dir, UnityEngine.Vector2.zero, Time.deltaTime * 5);
        Vector3 pos = transform.localPosition;
        if (pos.x < minX)
        {
            pos.x = minX;
        }
        if (pos.x > maxX)
        {
            pos.x = maxX;
        }
        if (pos.y < minY)
        {
            pos.y = minY;
        }
        if (pos.y > maxY)
        {
            pos.y = maxY;
        }
        transform.localPosition = pos;
    }
    public void OnDrag(PointerEventData eventData)
    {
        speed = 20;
        dir = eventData.position - lastPos;
        lastPos = eventData.position;
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        // Zero speed stops any leftover glide at once, and resetting lastPos makes the first drag
        // delta start from the touch point.
        speed = 0;
        isDown = true;
        lastPos = eventData.position;
    }
    public void OnPointerUp(PointerEventData eventData)
    {

    }
}
