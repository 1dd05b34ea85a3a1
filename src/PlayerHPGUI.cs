/*
 * Shows an armor bar as a row of "l" characters, one per point, or twenty per point in the
 * BattleFighter scene, where 3 draws 60.
 */
using UnityEngine;

public class PlayerHPGUI : MonoBehaviour {
	
	//num is a representation of total armor 
	public PlayerHPGUI () {
	}
	void Start () {
	}
	void Update () {
	}
	public void UpdateStat(int num){
		if (Application.loadedLevelName == "BattleFighter"){
			num = num * 20;
		}
		string temp = string.Empty;
		for(int i=0;i < num; i++){
			temp = temp + "l";
		}
		guiText.text = temp;
	}

}
