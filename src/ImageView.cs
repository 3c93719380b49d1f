/*
 * A puzzle tile that holds its id, grid column X and row Y. Iint shows the id on the label and
 * reports button clicks to PtManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageView : MonoBehaviour
{
    public int i;
    public Text t;
    public int X;
    public int Y;
    public int Id { get => i; set => i=value; }

    public void Iint(int id)
    {
        Id = id;
        t.text = id.ToString();
        GetComponent<Button>().onClick.AddListener(() => { PtManager.Instance.Click(this); });
    }
}
