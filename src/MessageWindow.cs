/*
 * A popup and toast window. Init registers the static Instance, hides the window and wires the
 * cancel button to Hide. The popup shows its panel and runs the caller's action, and each toast is
 * a new MessageAni copy.
 */
using UnityEngine;
using UnityEngine.UI;

public class MessageWindow : MonoBehaviour
{
    public static MessageWindow Instance;
    [Header("弹窗")]
    public GameObject tanchang;
    public Button btnCanel;
    [Header("吐丝")]
    public MessageAni tusi;
    public void Init()
    {
        Instance = this;
        gameObject.SetActive(false);
        btnCanel.onClick.AddListener(Hide);
    }
    public void ShowMessageTangKuang(UnityEngine.Events.UnityAction action)
    {
        gameObject.SetActive(true);
        tanchang.gameObject.SetActive(true);
        action?.Invoke();
    }
    public void ShowMessageTusi(string mes)
    {
        // Toasts go under this window's parent, so they appear even while this window is hidden.
        MessageAni message = Instantiate(tusi, transform.parent);
        message.transform.localScale = Vector3.one;
        message.transform.localPosition = Vector3.zero;
        message.SetText(mes);
    }
    public void Hide()
    {
        tanchang.SetActive(false);
        gameObject.SetActive(false);
    }
}
