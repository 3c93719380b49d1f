using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's on-screen controls; hidden while paused and after the round.
/// </summary>
public class PlayControll : MonoBehaviour
{
    public static PlayControll Instance;

    public Text txtGrenade;

    void Awake()
    {
        Instance = this;
    }
}
