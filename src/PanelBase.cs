/*
 * Generic base for singleton panels. Awake publishes the T component in a static Instance, Show
 * and Hide toggle UIGameObject, and the RegisterBtn overloads bind a handler plus its argument to
 * a button click.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelBase<T> : MonoBehaviour {

	public GameObject UIGameObject;
	public static T Instance;

	public virtual void Awake () {
		// Each closed type T has its own static Instance. A subclass that overrides Awake must
		// call base.Awake, as GamePanel does.
		Instance = this.GetComponent<T>();
	}

	public virtual void Show() {
		UIGameObject.SetActive(true);
	}

	public virtual void Hide() {
		UIGameObject.SetActive(false);
	}

    public void RegisterBtn(Button btn, RegisterGameObj register, GameObject go)
    {
        // go, num and b are captured when the listener is registered, while btn.name is read on
        // each click.
        btn.onClick.AddListener(() => { register(go); });
    }

    public void RegisterBtn(Button btn, RegisterNull register)
    {
        btn.onClick.AddListener(() => { register(); });
    }

    public void RegisterBtn(Button btn, RegisterName register)
    {
        btn.onClick.AddListener(() => { register(btn.name); });
    }

    public void RegisterBtn(Button btn, RegisterNum register, int num)
    {
        btn.onClick.AddListener(() => { register(num); });
    }

    public void RegisterBtn(Button btn, RegisterBool register, bool b)
    {
        btn.onClick.AddListener(() => { register(b); });
    }
}
