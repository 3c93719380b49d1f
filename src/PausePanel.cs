using UnityEngine;
using UnityEngine.UI;

public class PausePanel : PanelBase<PausePanel>
{
    //继续按钮, 由场景绑定到 Hide 和 GameMgr.ResumeGame
    public Button btnResume;
}
