/*
 * Settings panel that toggles sound and music mute flags stored on SetManager and edits a
 * sensitivity value with a slider. Show loads the current settings into the controls. Slider
 * changes are only kept in a private field until the close button writes them back to SetManager.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SetPanel: PanelBase<SetPanel>
{
    public Button btnSound;

    public Button btnMusic;

    public Button btnSetClose;

    public Image imgSound;

    public Image imgMusic;

    public Text txtSound;

    public Text txtMusic;

    public Slider SensitivitySlider;

    public Sprite off;

    public Sprite on;

    /// <summary>
    /// Staged sensitivity, already scaled by 0.2 from the slider value.
    /// </summary>
    private float sensitivity;

    public override void Awake()
    {
        base.Awake();
        btnSound.onClick.AddListener(OnBtnSoundClick);
        btnMusic.onClick.AddListener(OnBtnMusicClick);
        btnSetClose.onClick.AddListener(OnBtnSetCloseClick);
        SensitivitySlider.onValueChanged.AddListener(OnSensitivitySliderChange);
    }

    private void OnBtnSoundClick()
    {
        SetManager.Instance.SoundMute = !SetManager.Instance.SoundMute;
        imgSound.gameObject.SetActive(!SetManager.Instance.SoundMute);
        SetManager.Instance.SetButtonSound();

        AudioSourceManager.Instance.PlayButtonSound("ButtonClick");
    }

    private void OnBtnMusicClick()
    {
        SetManager.Instance.MusicMute = !SetManager.Instance.MusicMute;
        imgMusic.gameObject.SetActive(!SetManager.Instance.MusicMute);
        SetManager.Instance.SetBackGroundMusic();
        // The mute flag is updated before the music is asked to play again.
        AudioSourceManager.Instance.PlayBackGroundMusic("BGM");
        AudioSourceManager.Instance.PlayButtonSound("ButtonClick");
    }

    public void OnBtnSetCloseClick()
    {
        AudioSourceManager.Instance.PlayButtonSound("ButtonClick");
        // Only this close path commits the staged sensitivity. Calling Hide directly drops slider
        // changes.
        SetManager.Instance.Sensitivity = sensitivity;
        Hide();
    }

    private void OnSensitivitySliderChange(float s)
    {
        // Slider value 3 gives sensitivity 0.6.
        sensitivity = s * 0.2f;
    }

    public override void Show()
    {
        base.Show();
        sensitivity = SetManager.Instance.Sensitivity;
        // This reverses the 0.2 scale, so a stored 0.6 puts the slider at 3.
        SensitivitySlider.value = sensitivity / 0.2f;
        imgSound.gameObject.SetActive(!SetManager.Instance.SoundMute);
        imgMusic.gameObject.SetActive(!SetManager.Instance.MusicMute);
    }

    public override void Hide()
    {
        base.Hide();
        if(MenuPanel.Instance.UIGameObject.activeSelf)
        {
        }

    }
}
