/*
 * Below the FindLimit cap, a purchase raises the level stored under upgradeType by one and deducts
 * cost from "credits"; at the cap it plays the error sound. CheckMax then receives the level from
 * before the raise.
 */
using UnityEngine;

public class UpgradeButton : Buttonable {

	public override void performPurchase() {
		int stat = 0;
		string prefsKey = upgradeType;
		int upgradeLimit = FindLimit(prefsKey);
		stat = PlayerPrefs.GetInt(prefsKey);
		if(stat < upgradeLimit) {
			PlayerPrefs.SetInt(prefsKey, stat + 1);
			UpgradeSoundHelper.Instance.Purchase ();
			availableCredits = PlayerPrefs.GetInt ("credits");
			availableCredits = availableCredits - cost;
			PlayerPrefs.SetInt ("credits", availableCredits);
		} else {
			UpgradeSoundHelper.Instance.Error();
		}
		CheckMax(stat, upgradeLimit);
	}
}
