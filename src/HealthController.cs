using UnityEngine;

/// <summary>
/// Player health. Damage updates the HUD, shows where it came from, pulses the bar below a third
/// of maxHP, and raises DieOver once when the health reaches zero.
/// </summary>
public class HealthController : MonoBehaviour
{
    public float maxHP = 100;
    public float CurrentHP;
    public System.Action DieOver;
    public CameraAnim cameraAnim;

    void Awake()
    {
        CurrentHP = maxHP;
    }

    public void BulletDamage(float damage, Vector3 dir)
    {
        // Already dead: no more damage until revived or respawned.
        if (CurrentHP <= 0) return;
        CurrentHP = Mathf.Max(CurrentHP - damage, 0);

        GamePanel panel = PanelBase<GamePanel>.Instance;
        panel.imgHp.fillAmount = CurrentHP / maxHP;
        panel.txtCurrntHp.text = CurrentHP + "/" + maxHP;
        panel.Hit(dir);
        if (CurrentHP < maxHP / 3)
        {
            panel.HPBar(true);
        }
        if (CurrentHP <= 0 && DieOver != null)
        {
            DieOver();
        }
    }
}
