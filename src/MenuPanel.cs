using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Main menu with the top bar of coins, medikits and grenades. It sets up the message window and
/// the check-in panel, which nothing else initialises.
/// </summary>
public class MenuPanel : PanelBase<MenuPanel>
{
    public Button btnSign;
    //设置按钮, 由场景绑定到 SetPanel.Show
    public Button btnSet;

    public Text txtCoins;
    public Text txtMedikit;
    public Text txtGrenade;

    public Sign sign;
    public MessageWindow messageWindow;
    //地图关卡, 按地图id排列
    public MapInfoItem[] mapItems;

    void Start()
    {
        // Sign.Init reads Instance.btnSign, which the base Awake has set by now.
        messageWindow.Init();
        sign.Init();
        btnSign.onClick.AddListener(OnBtnSignClick);
        UpdateTop();
        for (int i = 0; i < mapItems.Length; i++)
        {
            mapItems[i].Init(MapManager.Instance.mapList[i], GameRoot.Instance.mapSprites, OnMapSelected);
        }

        // Only the first menu after boot opens the check-in by itself, and only if a claim is due.
        if (GameRoot.Instance.fristShowSign)
        {
            GameRoot.Instance.fristShowSign = false;
            if (sign.canSign)
            {
                sign.ShowSign();
            }
        }
    }

    void OnBtnSignClick()
    {
        AudioSourceManager.Instance.PlayButtonSound("ButtonClick");
        sign.ShowSign();
    }

    // A chosen tile becomes the current map, and the loading screen opens its scene.
    void OnMapSelected(int id)
    {
        AudioSourceManager.Instance.PlayButtonSound("ButtonClick");
        MapManager.Instance.currentMap = MapManager.Instance.mapList[id];
        SceneManager.LoadScene("LoadImg");
    }

    public void UpdateTop()
    {
        txtCoins.text = PlayerManager.Instance.Coins.ToString();
        txtMedikit.text = PlayerManager.Instance.Medikit.ToString();
        txtGrenade.text = PlayerManager.Instance.Grenade.ToString();
    }
}
