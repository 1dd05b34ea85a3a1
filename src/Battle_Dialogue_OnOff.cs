using UnityEngine;

public class Battle_Dialogue_OnOff : MonoBehaviour {

	// Use this for initialization
	int isOn = 1; // 1 for ON, 0 for OFF
	void Start () {
		// A missing key is written as 1, so dialogue starts on.
		if(!PlayerPrefs.HasKey("CombatDialogue")){
			PlayerPrefs.SetInt("CombatDialogue",1); //we assume dialogue is on by default
		}
		
		isOn = PlayerPrefs.GetInt("CombatDialogue");
		
		// Any stored value other than 1 reads as Off.
		if(isOn == 1){
			guiText.text = "Combat Dialogue: On";
		}else{
			guiText.text = "Combat Dialogue: Off";
		}
	}
	
	/// <summary>
	/// Each click flips the stored value between 1 and 0 and updates the label to match.
	/// </summary>
	void OnMouseDown(){

		if(isOn == 1){
			PlayerPrefs.SetInt("CombatDialogue",0);
			isOn = 0;
			guiText.text = "Combat Dialogue: Off";
		}else{
			PlayerPrefs.SetInt("CombatDialogue",1);
			isOn = 1;
			guiText.text = "Combat Dialogue: On";
		}
	}
}
