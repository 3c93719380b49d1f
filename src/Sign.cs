/*
 * Runs a seven-day sign-in reward panel. Init must run first: it loads the claim count and the
 * last claim time from six separate PlayerPrefs keys and sets canSign. ShowSign marks the claimed
 * days, then either highlights the next slot or hides the button and polls every second until the
 * day changes. A claim grants the reward for the current count, saves the new state and closes the
 * panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

public class Sign : MonoBehaviour {

	int signNum;
	public DateTime lastSign;
	public Button btnSign;
	public Button btnClose;
	public Image[] Geteds;
	public GameObject selected;
	public bool canSign;

	string SIGNNUM = "SIGNNUM";
	string Year = "Year_STR";
	string Month = "Month_STR";
	string Day = "Day_STR";
	string Hour = "Hour_STR";
	string Minute = "Minute_STR";
	string Second = "Second_STR";

	public void Init () {
		
		// Each key falls back to its own fixed default if nothing has been saved.
		lastSign = new DateTime (PlayerPrefs.GetInt (Year, 2018), PlayerPrefs.GetInt (Month, 9), PlayerPrefs.GetInt (Day, 10), PlayerPrefs.GetInt (Hour, 10), PlayerPrefs.GetInt (Minute, 30), PlayerPrefs.GetInt (Second, 5));
		signNum = PlayerPrefs.GetInt (SIGNNUM, 0);
		btnSign.onClick.AddListener (OnBtnSignClick);
		btnClose.onClick.AddListener (OnBtnCloseClick);
		// The panel stays hidden until ShowSign opens it.
		gameObject.SetActive (false);

		if (signNum < 7) {
			// Signing is allowed after more than a whole day, or when the day or month differs.
			// For example, a claim at 23:50 followed by a check at 00:10 gives 0 Days but a
			// different Day, so it passes.
			if ((DateTime.Now - lastSign).Days > 1 || (DateTime.Now.Day != lastSign.Day || DateTime.Now.Month != lastSign.Month)) {
				//可以签到
				canSign = true;
			} else {
				//今天已经签过
				canSign = false;
			}
		} else {
			canSign = false;
			// After seven claims the menu's sign button is removed.
			PanelBase<MenuPanel>.Instance.btnSign.gameObject.SetActive (false);
		}
		selected.gameObject.SetActive (false);
	}

	void OnBtnSignClick () {
		AudioSourceManager.Instance.PlayButtonSound ("ButtonClick");
		GetArardAndUplastSign ();
		Singleton<CallAndroid>.GetInstance.CallingAndroid ("JniInit");
	}

	void OnBtnCloseClick () {
		AudioSourceManager.Instance.PlayButtonSound ("ButtonClick");
		// StopCoroutine by name only stops coroutines that were started by name, which is why
		// UpdateTime is started with a string.
		StopCoroutine ("UpdateTime");
		PanelBase<MenuPanel>.Instance.UpdateTop ();
		this.gameObject.SetActive (false);
		Singleton<CallAndroid>.GetInstance.CallingAndroid ("JniInit");
	}

	/// <summary>
	///显示Sign 面板
	/// </summary>
	public void ShowSign () {
		gameObject.SetActive (true);
		// Stopping any earlier poll first means only one poll runs at a time.
		StopCoroutine ("UpdateTime");
		btnSign.gameObject.SetActive (false);

		for (int i = 0; i < Geteds.Length; i++) {
			// Claimed days are ticked. For example, signNum 3 shows slots 0, 1 and 2.
			if (i < signNum) {
				Geteds [i].gameObject.SetActive (true);
			} else {
				Geteds [i].gameObject.SetActive (false);
			}
		}
		if (signNum < 7) {
			btnSign.gameObject.SetActive (true);
			// The same calendar-day test as in Init and UpdateTime.
			if ((DateTime.Now - lastSign).Days > 1 || (DateTime.Now.Day != lastSign.Day || DateTime.Now.Month != lastSign.Month)) {
				btnSign.gameObject.SetActive (true);
				selected.gameObject.SetActive (true);
				// The highlight moves to the slot for the next unclaimed day.
				selected.transform.position = Geteds [signNum].transform.parent.position;

			} else {
				btnSign.gameObject.SetActive (false);
				StartCoroutine ("UpdateTime");

			}
		}
	}

	IEnumerator UpdateTime () {
		// One WaitForSeconds is reused. The button comes back if the day changes while the panel
		// is open, and then the poll ends.
		WaitForSeconds one = new WaitForSeconds (1f);
		while (true) {
			TimeSpan ts = DateTime.Now - lastSign;
			if (ts.Days > 1 || (DateTime.Now.Day != lastSign.Day || DateTime.Now.Month != lastSign.Month)) {
				btnSign.gameObject.SetActive (true);
				yield break;
			} else {
				yield return one;
			}
		}
	}

	/// <summary>
	///签到获取奖励
	/// </summary>
	void GetArardAndUplastSign () {
		// The reward depends on how many claims came before; case 6 is the seventh-day bundle.
		switch (signNum) {
		case 0:
			PlayerManager.Instance.AddCoins (500);
			MessageWindow.Instance.ShowMessageTusi("金币+ 500");
			break;
		case 1:
			PlayerManager.Instance.AddGrenade (2);
            MessageWindow.Instance.ShowMessageTusi("手雷+ 2");
			break;
		case 2:
			PlayerManager.Instance.AddCoins (800);
			MessageWindow.Instance.ShowMessageTusi("金币+ 800");
			break;
		case 3:
			PlayerManager.Instance.AddMedikit (5);
			MessageWindow.Instance.ShowMessageTusi("医疗包+ 5");
			break;
		case 4:
			PlayerManager.Instance.AddCoins (5000);
			MessageWindow.Instance.ShowMessageTusi("金币+ 5000");
			break;
		case 5:
			PlayerManager.Instance.AddCoins (10000);
			MessageWindow.Instance.ShowMessageTusi("金币+ 10000");
			break;
		case 6:
			//超级大礼包
			PlayerManager.Instance.AddCoins (15000);
			PlayerManager.Instance.AddMedikit (10);
			PlayerManager.Instance.AddGrenade (10);
            MessageWindow.Instance.ShowMessageTusi("获得超级大礼包！");
			break;
		}

		// The time is saved down to whole seconds.
		lastSign = DateTime.Now;
		signNum++;
		PlayerPrefs.SetInt (SIGNNUM, signNum);
		PlayerPrefs.SetInt (Year, lastSign.Year);
		PlayerPrefs.SetInt (Month, lastSign.Month);
		PlayerPrefs.SetInt (Day, lastSign.Day);
		PlayerPrefs.SetInt (Hour, lastSign.Hour);
		PlayerPrefs.SetInt (Minute, lastSign.Minute);
		PlayerPrefs.SetInt (Second, lastSign.Second);

		if (signNum < 7) {
			// lastSign was just set to now, so the test fails, and this branch clears canSign and
			// hides the highlight.
			if ((DateTime.Now - lastSign).Days > 1 || (DateTime.Now.Day != lastSign.Day || DateTime.Now.Month != lastSign.Month)) {
				//可以签到
				canSign = true;
			} else {
				//今天已经签过
				canSign = false;
				selected.gameObject.SetActive (false);
			}
		} else {
			// The seventh claim is done, so no more claims are possible.
			canSign = false;
		}
		for (int i = 0; i < Geteds.Length; i++) {
			if (i < signNum) {
				Geteds [i].gameObject.SetActive (true);
			} else {
				Geteds [i].gameObject.SetActive (false);
			}
		}

		btnSign.gameObject.SetActive (false);
		this.gameObject.SetActive (false);
	}
}
