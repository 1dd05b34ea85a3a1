/*
 * Carries the chosen enemy list and boss level across a scene load into battle. Awake keeps one
 * persistent instance, and StartCombat stores the data and hands the scene name to the
 * CombatSplash object. The private helpers turn arrays into ';'-joined strings and back.
 */
using UnityEngine;
using System;

public class CombatStateManager : MonoBehaviour {
    public string[] ships;
    public int bossLevel;
    public bool fromDialogue;
    
    void Awake() {
        DontDestroyOnLoad(transform.gameObject);
        // This runs after DontDestroyOnLoad, so when a copy already exists the newer object is
        // destroyed and the first one keeps its data.
        if (FindObjectsOfType(GetType()).Length > 1) { 
            Destroy(gameObject); 
        }
    }

    // Use this for initialization
    void Start () {
        LoadState();
    }
    
    public void StartCombat(string loadScene){
        GameObject.Find("CombatSplash").GetComponent<CombatSplash>().StartCombat("Battle Starting...", loadScene );
    }
    
    public void StartCombat(string loadScene, string strShips, int _bossLevel){
        
        // Short names map to scene names; any other value is used as the scene name unchanged.
        if(loadScene == "fighter"){
            loadScene = "BattleFighter";
        }else if(loadScene == "warship"){
            loadScene = "Battle";
        }
        
        bossLevel = _bossLevel;
        
        // Names are split on commas without trimming. "crf,aug_big" gives two names BattleManager
        // can match, but any spaces would stay part of the names.
        ships = strShips.Split(new Char[] { ',' });
        
        GameObject.Find("CombatSplash").GetComponent<CombatSplash>().StartCombat("Battle Starting...", loadScene);
    }
    
    private void LoadState(){
    }

    private string SerializeStringData(string [] list){
        string serialized = string.Empty;
        
        for(int i = 0; i < list.Length; i++) {
            if(i == list.Length-1){
                serialized += list[i];
            }else{
                serialized += list[i] + ";";
            }
        }
        
        return serialized;
    }
    
    private string SerializeIntData(int [] list){
        string serialized = string.Empty;
        
        for(int i = 0; i < list.Length; i++) {
            if(i == list.Length-1){
                serialized += list[i].ToString();
            }else{
                serialized += list[i].ToString() + ";";
            }
        }
        
        return serialized;
    }
    
    private string [] DeserializeStringData(string serialized){
        string[] s = serialized.Split(';');
        return s;
    }
    
    private int [] DeserializeIntData(string serialized){
        string[] s = serialized.Split(';');
        int[] newArray = new int[s.Length];

        for(int i = 0; i < s.Length; i++){
            newArray[i] = int.Parse(s[i]);
        }
        
        return newArray;
    }
}
