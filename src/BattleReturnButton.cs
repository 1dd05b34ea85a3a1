using UnityEngine;

public class BattleReturnButton : MonoBehaviour {
    // Use this for initialization
    void Start () {
        // Hidden when the battle came from dialogue unless "paid" is set to 1.
        if(GameObject.Find("CombatStateManager").GetComponent<CombatStateManager>().fromDialogue && !(PlayerPrefs.GetInt("paid") == 1) ){
            gameObject.SetActive(false);
        }
    }
    
    // Update is called once per frame
    void Update () {
    
    }
}
