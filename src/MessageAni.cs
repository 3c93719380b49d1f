/*
 * Shows a message that rises along positionAc and fades along alphaAc over aniTime seconds, then
 * destroys its own object.
 */
using UnityEngine;
using UnityEngine.UI;

public class MessageAni : MonoBehaviour
{
    public float aniTime = 1f;
    public float posY = 20f;
    protected float timer;
    protected bool showing;

    public float waitTime;

    public RectTransform rct;
    public AnimationCurve positionAc;
    public AnimationCurve alphaAc;
    public Image img;
    public Text txt;
    private Color ctemp;
    void Update()
    {
        // t runs from 0 to 1. For example, with posY 20 and a curve value of 0.5, the message sits
        // at y = 10. timer grows after evaluation, so the first frame uses t = 0.
        float t = timer / aniTime;
        Vector3 pos;
        pos.x = pos.z = 0f;
        pos.y = positionAc.Evaluate(t) * posY;
        transform.localPosition = pos;
        ctemp.a = alphaAc.Evaluate(t);

        // Only alpha comes from the curve; the image colour is always white.
        img.color = ctemp;


        timer += Time.deltaTime;

        if (timer > aniTime)
        {
            HideAni();
        }
    }

    private void Awake()
    {
        showing = true;
        ctemp = Color.white;
        timer = 0;
    }
    public void HideAni()
    {
        Destroy(gameObject);
    }
    public void SetText(string str)
    {
        txt.text = str;
    }
}
