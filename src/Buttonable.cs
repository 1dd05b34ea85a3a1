/*
 * Runs a shop button that spends credits kept in PlayerPrefs. Start creates the "credits" key if
 * it is missing, shows the balance and the upgrade's current level, and pads the label with the
 * cost. A click, or a direct call to PurchaseAction, hides the label and texture and checks the
 * cost against the stored balance. It then calls the overridable performPurchase and redraws the
 * stat bar and credit counter. Update fades the hidden parts back in. Upgrade levels are stored
 * under the upgradeType key and capped by FindLimit.
 */
using UnityEngine;
using System.Collections;

public class Buttonable : MonoBehaviour {

	public int availableCredits;
	public int cost;
	public string upgradeType;

	/* Single GUI text label purchase */
	public string originalGUIText;

	public GUIText textValue;

	public string position; // "right" or "left"

	/* Stat bar */
	public GUIText statbar;

	private GameObject GUICredit;

	// Use this for initialization
	void Start () {
		GUICredit = GameObject.Find("Credits");
		// The balance is seeded only on first run; a stored "paid" value of 1 gives 5000 instead
		// of 1000.
		if(!PlayerPrefs.HasKey("credits")) {
			if(PlayerPrefs.GetInt("paid") != 1) {
			PlayerPrefs.SetInt ("credits", 1000);
			} else {
			PlayerPrefs.SetInt ("credits", 5000);
			}
		}
		availableCredits = PlayerPrefs.GetInt ("credits");
		if (GUICredit) {
				StartCoroutine(UpdateCredits(PlayerPrefs.GetInt ("credits")));
		}

		// guiTexture is the GUITexture on this object; label setup needs both it and textValue,
		// since setText and CheckMax write to textValue.
		if (guiTexture && textValue) {
			UpdateStats();
			originalGUIText = textValue.text;
			setText();
			// Passes the count before the last purchase, as performPurchase does.
			CheckMax(PlayerPrefs.GetInt(upgradeType) - 1, FindLimit(upgradeType));
		}
	}
	
	// Update is called once per frame
	void Update () {
		fadeEffect();
	}

	public void fadeEffect() {
		if (textValue) {
			// Alpha rises by twice the frame time, so a hidden element takes about half a second
			// to return; the <= 1 test stops the climb just past 1.
			if (textValue.color.a <= 1) {
				textValue.color = new Color(textValue.color.r, textValue.color.g, textValue.color.b, textValue.color.a + Time.deltaTime*2);
			}
		}
		if (guiTexture) {
			if (guiTexture.color.a <= 1) {
				guiTexture.color = new Color(guiTexture.color.r, guiTexture.color.g, guiTexture.color.b, guiTexture.color.a + Time.deltaTime*2);
			}
		}
	}

	private void setText() {
		// Pads the label so the cost lines up: an 11-character label gives diffNum 7, and the
		// inclusive loop adds 8 spaces. A label of 19 or more characters gets no padding.
		int targetNum = 18;
		int diffNum = targetNum - originalGUIText.Length;
		string bufferStr = string.Empty;
		for (int i = 0; i <= diffNum; i ++ ) {
			bufferStr += " ";
		}
		// Any position other than "right" puts the cost after the label.
		if (position == "right") {
			textValue.text = cost.ToString ("n0")+"c"+bufferStr+originalGUIText;
		} else {
			textValue.text = originalGUIText+bufferStr+cost.ToString ("n0")+"c";
		}
	}

	public virtual void OnMouseDown () {
		PurchaseAction();
	}

	public void PurchaseAction() {
			if (textValue) {
				// Zeroing alpha hides the button, so fadeEffect can bring it back as click
				// feedback.
				textValue.color = new Color(textValue.color.r, textValue.color.g, textValue.color.b, 0);
			}
			if (guiTexture) {
				guiTexture.color = new Color(guiTexture.color.r, guiTexture.color.g, guiTexture.color.b, 0);
			}
			// The balance is read again, so spending through other buttons is counted.
			availableCredits = PlayerPrefs.GetInt ("credits");
			if (cost > availableCredits) {
				UpgradeSoundHelper.Instance.Error ();
			} else {
				// Here performPurchase does nothing; a subclass deducts credits and raises the
				// level, so the refresh calls after it read the new values.
				performPurchase ();
				UpdateStats();
				StartCoroutine (UpdateCredits (PlayerPrefs.GetInt ("credits")));
			}
	}

	public void UpdateStats() {
		int stat = 0;
		string prefsKey = upgradeType;
		stat = PlayerPrefs.GetInt(prefsKey);
		StartCoroutine (UpdateStatBar (stat));
	}

	IEnumerator UpdateCredits (int creds) {
		// Balances below 500 are written at once. Otherwise the counter climbs from creds - 500 in
		// steps of 10: 1200 shows 700, 710, and so on up to 1200. After one more second the stored
		// balance is written again.
		if(creds < 500) {
			GUICredit.guiText.text = creds.ToString("n0") + "c";
		} else {
			int i = creds - 500;
			while(i <= creds) {
				yield return new WaitForSeconds(0.001f);
				GUICredit.guiText.text = i.ToString("n0") + "c";
				i += 10;
			}
		}
		yield return new WaitForSeconds(1f);
		GUICredit.guiText.text = PlayerPrefs.GetInt("credits").ToString("n0") + "c";
	}

	IEnumerator UpdateStatBar (int stat) {
		// Starts with one segment and adds stat + 1 more, so level 2 ends with four groups of
		// three dashes, drawn one every 0.01 seconds.
		string bar = "---";
		for (int i = 0; i <= stat; i ++) {
			yield return new WaitForSeconds(0.01f);
			bar += "---";
			statbar.text = bar;
		}
	}

	/// <summary>
	/// Returns the maximum level for each upgrade key; any key not listed, including an empty one,
	/// gets 5.
	/// </summary>
	public int FindLimit(string ut) {
		if (ut == "combat_boost") {
			return 12;
		} else if (ut == "combat_missiles") {
			return 12;
		} else if (ut == "combat_defensive_fighters") {
			return 10;
		} else if (ut == "combat_fighters") {
			return 10;
		} else if (ut == "combat_repair") {
			return 12; 
		} else if (ut == "combat_laser_dmg") {
			return 10;
		} else if (ut == "combat_missile_dmg") {
			return 10;
		} else if (ut == "combat_shield") {
			return 12;
		} else if (ut == "combat_hull") {
			return 12;
		} else if (ut == "combat_speed") {
			return 10;
		} else if (ut == "f_combat_shield") {
			return 12;
		} else if (ut == "f_combat_hull") {
			return 12;
		} else if (ut == "f_combat_speed") {
			return 11;
		} else if (ut == "f_combat_laser_dmg") {
			return 10;
		} else if (ut == "f_combat_missile_dmg") {
			return 10;
		}
		return 5;
	}

	public void CheckMax(int ap, int limit) {
		int targetNum = 18;
		int diffNum = targetNum - originalGUIText.Length;
		string bufferStr = string.Empty;
		for (int i = 0; i <= diffNum; i ++ ) {
			bufferStr += " ";
		}
		// Shows "max" once ap reaches limit - 1. Callers pass the level before the latest
		// purchase, so with limit 10 the label changes when the stored level reaches 10. Below
		// that the cost label is left as it is.
		if (ap >= limit-1) {
			if (position == "right") {
				textValue.text = "max"+bufferStr+originalGUIText;
			} else {
				textValue.text = originalGUIText+bufferStr+"max";
			}
		}
	}

	/// <summary>
	/// Hook for subclasses; the base version changes no credits or levels.
	/// </summary>
	public virtual void performPurchase() {
	}
}
