/*
 * Drives one battle action button, picked by the type string. Each frame it reads the player's
 * remaining interval for that action, scales it against the matching temp_ value to a count out of
 * 45, and draws that count as a bar of "l" characters in the cooldown text. A press reaches
 * ButtonAction in one of two ways: a mouse click, or, when the saved control option is "Joystick",
 * any touch over the texture. ButtonAction fires the player action only once its interval is at or
 * below zero, then sets the texture alpha to 1. Update fades that alpha back toward the starting
 * alpha, so each press flashes the button.
 */
using UnityEngine;

public class BattleGUIManager : MonoBehaviour {
	
	
	public GUIText cooldown;
	public PlayerControl player;
	public float currentCooldown;
	public string type;
	private string userControlPref;
	
	private Color temp_color;
	
	// Use this for initialization
	void Awake(){
		player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>();
		// Keeps the starting colour so Update can fade the alpha back down to it after
		// AlphaIncrase raises it to 1.
		temp_color = guiTexture.color;
		userControlPref = PlayerPrefs.GetString("Options_Control");
	}
	void Update () {
		// Lowers alpha by 2 per second while it is above the base, so a flash from 1 down to a
		// base of 0.5 takes about a quarter second.
		if(guiTexture.color.a > temp_color.a){
			guiTexture.color = new Color(guiTexture.color.r, guiTexture.color.g,
			                             guiTexture.color.b, guiTexture.color.a - Time.deltaTime  * 2);
		}
		getCooldown();
		updateCooldown();
		
		if (userControlPref == "Joystick"){
			joystickControl();
		}
	}
	
	void joystickControl(){
		if(Input.touches.Length >= 1){
			for(int i=0; i < Input.touches.Length; i++){
				Vector3 v = Input.GetTouch(i).position;
				// This runs for every touch over the texture on every frame, so a held touch calls
				// ButtonAction each frame; the interval checks in the Action_ methods decide
				// whether anything fires.
				if(guiTexture.HitTest(v)){
					ButtonAction();
				}
			}
		}
	}
	
	public void updateCooldown(){
		if(currentCooldown >= 0){
			string temp = string.Empty;
			// Draws one mark fewer than the count: at 45 the loop runs for i from 0 to 43, giving
			// 44 marks, and at 1 or less the text is empty.
			for(int i=0;i < currentCooldown - 1; i++){
				temp = temp + "l";
			}	
			cooldown.text = temp;
		}
	}
	
	public void getCooldown(){
		if(type == "shoot"){
			// Remaining interval as a fraction of the temp_ value, times 45; for example 0.5 over
			// 2 gives 11.25. If type matches no branch, currentCooldown keeps its last value.
			currentCooldown = (player.interval_fire / player.temp_interval_fire) * 45;
		}
		if(type == "boost"){
			currentCooldown = (player.interval_boost / player.temp_interval_boost) * 45;
		}
		if(type == "missile"){
			currentCooldown = (player.interval_missile / player.temp_interval_missile) * 45;
		}
		if(type == "dsquad"){
			currentCooldown = (player.interval_defensiveSquad / player.temp_interval_defensiveSquad) * 45;
		}
		if(type == "asquad"){
			currentCooldown = (player.interval_offensiveSquad / player.temp_interval_offensiveSquad) * 45;
		}
		if(type == "repair"){
			currentCooldown = (player.interval_repair / player.temp_interval_repair) * 45;
		}
	}
	
	public void GUIPreventClick(){
		player.GUITouched = true;
		player.GUIcooldown = 0.1f;
	}
	public void AlphaIncrase(){
		guiTexture.color = new Color(guiTexture.color.r, guiTexture.color.g, guiTexture.color.b, 1f);
	}
	void OnMouseDown(){
		// In joystick mode touches are handled in joystickControl, so returning here leaves one
		// input path per mode.
		if(userControlPref=="Joystick"){
			return;
		}
		GUIPreventClick();
		ButtonAction();
	}
	void ButtonAction(){
		if(type == "shoot"){
			Action_Fire();
		}
		if(type == "boost"){
			Action_Boost();
		}
		if(type == "dsquad"){
			Action_DSquad();
		}
		if(type == "asquad"){
			Action_ASquad();
		}
		if(type == "missile"){
			Action_Missile();
		}
		if(type == "repair"){
			Action_Repair();
		}
		AlphaIncrase();
	}
	
	void Action_Fire(){
		if(player.interval_fire <= 0){
			player.Action_DefaultFire();
		}
	}
	
	void Action_Boost(){
		if(player.interval_boost <= 0){
			player.Action_Boost();
		}
	}
	
	void Action_Missile(){
		if(player.interval_missile <= 0){
			player.Action_Missiles();
		}
	}
	
	void Action_DSquad(){
		if(player.interval_defensiveSquad <= 0){
			player.Action_DeployDefensiveSquad();
		}
	}
	
	void Action_ASquad(){
		if(player.interval_offensiveSquad <= 0){
			player.Action_DeployOffensiveSquad();
		}
	}
	
	void Action_Repair(){
		if(player.interval_repair <= 0){
			player.Action_Armor();
		}
	}
}
