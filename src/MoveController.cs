using UnityEngine;

/// <summary>
/// Sits on the player's root; TouchMove and TouchRotate move and turn its transform.
/// </summary>
public class MoveController : MonoBehaviour
{
    public static MoveController Instance;

    [HideInInspector]
    public HealthController healthController;

    void Awake()
    {
        Instance = this;
        healthController = GetComponent<HealthController>();
    }
}
