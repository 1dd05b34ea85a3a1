using UnityEngine;

public class EnemyHPGUI : MonoBehaviour {
	
	private Enemy enemy;
	public int fontScale;
	
	// Use this for initialization
	void Start () {
		// Needs an object named "Enemy" with an Enemy component.
		enemy = GameObject.Find("Enemy").GetComponent<Enemy>();
		guiText.fontSize = Screen.width / fontScale;
		guiText.color = guiText.color = new Color(0,0.8f,1);
	}
	
	// Update is called once per frame
	void Update () {
		string temp = string.Empty;
		// One mark per two shield points, rounded up, so shield 5 gives 3 marks.
		for(int i=0;i < enemy.shield; i++){
			if(i % 2 == 0){
				temp = temp + "I";
			}
		}
		
		guiText.text = temp;
	}
}
