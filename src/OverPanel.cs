using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Round result: win or loss, each goal against its target and the coins earned. Collecting pays
/// the coins and goes back to the menu.
/// </summary>
public class OverPanel : PanelBase<OverPanel>
{
    public Text txtResult;
    public Text txtKilled;
    public Text txtHeadShoot;
    public Text txtTime;
    public Text txtCoins;
    public Button btnCollect;

    public override void Awake()
    {
        base.Awake();
        btnCollect.onClick.AddListener(OnBtnCollectClick);
    }

    public void ShowOverPanel(OverArgs args)
    {
        Show();
        txtResult.text = args.isWin ? "胜利" : "失败";
        txtKilled.text = args.killedNum + "/" + args.killedTarget;
        txtHeadShoot.text = args.headShootNum + "/" + args.headTarget;
        txtTime.text = TimeText(args.time) + "/" + TimeText(args.timeTarget);
        txtCoins.text = args.RewardCoins.ToString();
    }

    // Seconds as mm:ss, like the match clock; 125 gives 02:05.
    string TimeText(int seconds)
    {
        return (seconds / 60).ToString("00") + ":" + (seconds % 60).ToString("00");
    }

    void OnBtnCollectClick()
    {
        AudioSourceManager.Instance.PlayButtonSound("ButtonClick");
        GameMgr.Instance.gameControll.GetGameReward();
        Time.timeScale = 1;
        SceneManager.LoadScene("Menu");
    }
}
