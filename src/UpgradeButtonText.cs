/*
 * Forwards clicks on this element to the linked UpgradeButton's purchase.
 */
using UnityEngine;

public class UpgradeButtonText : MonoBehaviour {

	public UpgradeButton template;

	public void OnMouseDown() {
		template.PurchaseAction();
	}
}
