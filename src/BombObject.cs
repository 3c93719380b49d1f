/*
 * Counts how long the player stands inside this trigger and moves the game panel's bomb progress
 * bar meanwhile. After time seconds it tells the MapMarker to die, raises BombClearOver and
 * destroys itself. OnBombClear and BombClearExit fire on each entry and exit.
 */
using UnityEngine;

public class BombObject : MonoBehaviour {

    public System.Action OnBombClear;

    public System.Action BombClearExit;

    public System.Action BombClearOver;

    float timer = 0;

    bool clear = false;

    public float time = 3;



    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player")
        {
            clear = true;
            PanelBase<GamePanel>.Instance.imgBombProgress.transform.parent.gameObject.SetActive(true);
            if(OnBombClear != null)
            {
                OnBombClear();
            }
        }
    }


    void OnTriggerExit(Collider col)
    {
        if (col.tag == "Player")
        {
            clear = false;
            if (BombClearExit != null)
            {
                BombClearExit();
            }
        }
    }

    private void Update()
    {
        if (clear)
        {
            // Leaving only pauses this count because timer is never reset, so time from separate
            // visits adds up: with time 3, two stays of 1.5 seconds finish it.
            timer += Time.deltaTime;
            PanelBase<GamePanel>.Instance.UpdateBombProgress((timer / time) * 100f);
            if (timer >= time)
            {
                enabled = false;
                gameObject.GetComponent<MapMarker>().OnDie();

                if (BombClearOver != null)
                {
                    BombClearOver();
                }

                GameObject.Destroy(gameObject);
            }
        }
    }
  
}
