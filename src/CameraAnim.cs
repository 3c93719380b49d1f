using UnityEngine;

/// <summary>
/// The player's camera falls over on death and stands up again on revive.
/// </summary>
public class CameraAnim : MonoBehaviour
{
    Vector3 startPos;
    Quaternion startRot;

    void Awake()
    {
        startPos = transform.localPosition;
        startRot = transform.localRotation;
    }

    public void DieShake()
    {
        transform.localRotation = startRot * Quaternion.Euler(0, 0, 90);
        transform.localPosition = startPos + Vector3.down;
    }

    public void ResDisShake()
    {
        transform.localRotation = startRot;
        transform.localPosition = startPos;
    }
}
