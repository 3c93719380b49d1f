/*
 * Drives the in-game HUD: it wires the pause and medikit buttons, writes the kill, timer, bomb and
 * team progress readouts, and plays short effects as coroutines that advance with Time.deltaTime.
 * These effects are a hit-direction flash, a headshot flash, a pulsing HP frame, a wave banner and
 * floating damage numbers. Several effects share fields with their starter methods (showHeadtime,
 * startChange, engine, time, index), so a call made while an effect is running adjusts it in place
 * instead of starting a copy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GamePanel : PanelBase<GamePanel> {

	public GameObject HitDir;
	public Button btnPause;
	public Button btnMedikit;

	public Image imgKilled;
	public Image imgTime;
	public Image imgHp;
	public Image imgHit;
    public Image imgHeadShoot;
    public Image imgWave;
    public Image imgBombProgress;
    public Image imgTeamProgress;
    

	public Text txtTime;
	public Text txtKilled;
	public Text txtMedikit;
    public Text txtBombProgress;
    public Text txtTeamProgress;
    
    public Text txtCurrntHp;
    
   
    public Text txtWave;

    public Text[] txtDamages;
	private Vector3 txtDamageFromPos;
	private Vector3 txtDamageToScale;


	/// <summary>
	/// HPBar sets this flag, and the pulse coroutine keeps looping while it stays true. engine is
	/// true while that coroutine runs, which stops HPBar from starting a second one.
	/// </summary>
	public bool startChange;
	bool engine;
	Vector3 tempBig = Vector3.one * 1.02f;
	Vector3 tempSmall = Vector3.one * 0.95f;
	Vector3 target = Vector3.one * 1.02f;
	Vector3 curret = Vector3.one * 0.95f;
	/// <summary>
	/// HeadShoot and ShowHeadShoot both use this timer, so resetting it extends a flash that is
	/// already on screen.
	/// </summary>
	float showHeadtime;
    float time;
	/// <summary>
	/// The next damage text to reuse in turn once every text is busy.
	/// </summary>
	int index;

    public override void Awake () {
		// base.Awake stores Instance before the listeners are added.
		base.Awake();
		btnPause.onClick.AddListener (OnBtnPauseClick);
		btnMedikit.onClick.AddListener (OnBtnMedikitClick);
	}
	private void Start() {
		// Every damage text starts its float from the first text's local position, so txtDamages
		// needs at least one entry.
		txtDamageFromPos = txtDamages[0].rectTransform.localPosition;
		txtDamageToScale = Vector3.one *2f;
	}

	void OnBtnPauseClick () {
		ShowPausePanel ();
		GameMgr.Instance.GamePause ();
	}

	void ShowPausePanel()
	{
		PausePanel.Instance.Show ();
		// With timeScale 0, Time.deltaTime is 0, so every coroutine in this panel freezes until
		// the pause ends.
		Time.timeScale = 0f;
	}

	void OnBtnMedikitClick () {
		GameMgr.Instance.PlayerUesMedikit ();
	}

	public void Hit(Vector3 dir) {
		// Turns the world hit direction into the player's local frame and keeps x and z as a 2D
		// arrow. For example, local (0,0,1), which is straight ahead, gives (0,1), and the arrow
		// points up.
		dir = Quaternion.Inverse (GameMgr.Instance.playerCol.transform.rotation) * dir;
		Vector2 _dir;
		_dir.x = dir.x;
		_dir.y = dir.z;
		HitDir.transform.up = _dir.normalized;
		// If the indicator is already showing, only the arrow turns, and the running fade keeps
		// its own timer.
		if (!HitDir.gameObject.activeSelf) {
			StartCoroutine (OnHit ());
		}
	}

	public void HeadShoot() {
		// Setting the timer back to 0 makes the running coroutine start its one-second fade again.
		if (!imgHeadShoot.gameObject.activeSelf) {
			showHeadtime = 0f;
			StartCoroutine (ShowHeadShoot ());
		} else {
			showHeadtime = 0f;
		}
	}

	IEnumerator OnHit() {
		Color c = Color.red;
		imgHit.color = c;
		// The image begins fully opaque and eases toward alpha 0.4. The weight time * 0.5 reaches
		// 1 at two seconds.
		c.a = 0.4f;
		float time = 0;
		HitDir.gameObject.SetActive (true);
		while (time < 2f) {
			time += Time.deltaTime;
			imgHit.color = Color.Lerp (imgHit.color, c, time * 0.5f);
			// Yielding a plain value waits one frame.
			yield return 1f;
		}
		HitDir.gameObject.SetActive (false);
	}

	IEnumerator ShowHeadShoot() {
		Color c = Color.white;
		imgHeadShoot.color = c;
		c.r = c.g = c.b = 1f;
		c.a = 0.4f;
		imgHeadShoot.gameObject.SetActive (true);
		while(showHeadtime < 1f) {
			showHeadtime += Time.deltaTime;
			// Alpha goes from 1 to 0.4 over one second.
			imgHeadShoot.color = Color.Lerp (Color.white, c, showHeadtime);
			yield return 1f;
		}
		imgHeadShoot.gameObject.SetActive (false);
	}

	public void LifeInit() {
		imgKilled.gameObject.SetActive (true);
		txtKilled.text = 0.ToString ();
		// The "00" format shows the clock as "00:00".
		txtTime.text = 0.ToString ("00") + ":" + 0.ToString ("00");
	}
	public void OtherInit(int targetNum)
    {
		imgKilled.gameObject.SetActive (true);
		// The counter reads as progress against a target, for example "0/12" for 12.
		txtKilled.text = 0 + "/" + targetNum;
		txtTime.text = 0.ToString ("00") + ":" + 0.ToString ("00");
	}

    public void UpdateBombProgress(float pro)
    {
        // Expects a percentage from 0 to 100. For example, 75 gives a fill of 0.75 and the text
        // "75%".
        imgBombProgress.fillAmount = pro * 0.01f;
        txtBombProgress.text = pro.ToString("0")+"%";
    }

    public void UpdateTeamProgress( float pro)
    {
        // Expects a value from 0 to 1: 0.5 gives a fill of 0.5 and the text "50%". The last step of
        // the respawn may pass 1, which still reads "100%".
        imgTeamProgress.fillAmount = pro;
        txtTeamProgress.text = (Mathf.Min(pro, 1f) * 100).ToString("0") + "%";
    }

    public void HPBar(bool b) {
		this.startChange = b;

		if (!engine && startChange) {
			StartCoroutine (HPBarChanage ());
		}
	}

	IEnumerator HPBarChanage() {
		engine = true;
		while (startChange) {
			// Each grow or shrink leg lasts half a second. time is a field, so a later run carries
			// on from the phase where the last one stopped.
			time += Time.deltaTime * 2f;
			if (time >= 1) {
				time = 0;
				// The target switches between 1.02 and 0.95, and curret takes the present scale so
				// that the next leg begins where this one ended.
				if (target != tempBig) {
					target = tempBig;
				} else {
					target = tempSmall;
				}
				this.curret = this.imgHp.transform.parent.localScale;
			}
			this.imgHp.transform.parent.localScale = Vector3.Lerp (curret, target, time);
			yield return 1f;
		}
		// After startChange goes false, the scale stays where it stopped, and clearing engine lets
		// HPBar start the pulse again.
		engine = false;
	}
    public void MoveTextWave(int index)
    {
        imgWave.gameObject.SetActive(true);
        // The parameter index hides the field of the same name.
        txtWave.text = "波数 " + index;
        StartCoroutine(MoveTextWave());
    }

	IEnumerator MoveTextWave() {
		Vector3 formPos =imgWave.rectTransform.position;
		// Moves 854 units right over 2 seconds at half speed, goes back for the next banner, then
		// starts spawning the next wave.
		Vector3 toPos = new Vector3 (formPos.x + 854,formPos.y,formPos.z);
		float t = 0;
		while (t < 1f) {
			t += Time.deltaTime * 0.5f;
			imgWave.rectTransform.position = Vector3.Lerp (formPos,toPos, t);
			yield return 1f;
		}
		imgWave.rectTransform.position = formPos;
		imgWave.gameObject.SetActive (false);
		GameMgr.Instance.gameControll.PlayingSpawn ();
	}

	public void ShowDamage(float damage) {
		// The first inactive text is used.
		for (int i = 0; i < txtDamages.Length; i++) {
			if (!txtDamages [i].gameObject.activeSelf) {
				txtDamages [i].text = "-" + damage;
				StartCoroutine (ShowItemDamage (txtDamages [i].rectTransform, txtDamages[i]));
				return;
			}
		}
		// If every text is busy, one is reused in turn. With three texts the order is 0, 1, 2 and
		// then back to 0.
		txtDamages [index].text = "-" + damage;
		StartCoroutine (ShowItemDamage (txtDamages [index].rectTransform, txtDamages[index]));
		index ++;
		if (index >= txtDamages.Length) {
			index = 0;
		}
			
	}

	IEnumerator ShowItemDamage(RectTransform item, Text txt) {
		item.gameObject.SetActive (true);
		Color c = txt.color;
		// Alpha is restored because the last run on this text faded it to 0.
		c.a = 1f;
		txt.color = c;
		float t = 0f;
		Vector3 toPos;
		// The number floats to the left or to the right at random.
		toPos.x = Random.value > 0.5f ? 20 : -20;
		toPos.y = 50;
		toPos.z = 0f;
		while (t < 1f) {
			// Multiplying by 5 makes each of the two phases last about 0.2 seconds.
			t += Time.deltaTime * 5;
			item.localPosition = Vector3.Lerp (txtDamageFromPos, toPos, t);
			item.localScale = Vector3.Lerp (Vector3.one, txtDamageToScale, t);
			yield return 1f;
		}
		t = 0f;
		Vector3 fromPos = item.localPosition;
		// The second phase stays on the same side, drifts to ±40 at height 0, shrinks back to
		// scale 1 and fades out.
		toPos.x = toPos.x > 0 ? 40 : -40;
		toPos.y = 0;
		Color toCol = c;
		toCol.a = 0;

		while (t < 1f) {
			t += Time.deltaTime * 5;
			item.localPosition = Vector3.Lerp (fromPos, toPos, t);
			item.localScale = Vector3.Lerp (txtDamageToScale, Vector3.one, t);
			txt.color = Color.Lerp (c, toCol, t);
			yield return 1f;
		}
		item.gameObject.SetActive (false);
	}
}
