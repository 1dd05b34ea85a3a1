/*
 * Shows end-of-level results: Start picks the row labels from the loaded scene name. EndGame
 * counts each value up on screen, adds the two upgrade point totals to PlayerPrefs and asks the
 * SaveManager to save. When the counting coroutine finishes, it starts PauseGame, which freezes
 * the game by setting the time scale to zero.
 */
using UnityEngine;
using System.Collections;

public class ScoreBoard : MonoBehaviour 
{
    public GUIText title;
    public GUIText label_1;
    public GUIText label_2;
    public GUIText label_3;
    public GUIText label_4;
    public GUIText value_1;
    public GUIText value_2;
    public GUIText value_3;
    public GUIText value_4;
	public GUIText sp_1;
	public GUIText sp_2;
	public GameObject contButton;
    private string scene;
	
    // Use this for initialization
    void Start() {
        scene = Application.loadedLevelName;
        if (scene == "Battle")
            SetBattleLabels();
        else if (scene == "Mini_1")
            SetMiniLabels();
    }

    // Update is called once per frame
    void Update() {
        
    }

    void OnEnable () {
    
    }

    void SetMiniLabels()
    {
        label_1.text = "Score";
        label_2.text = "HP Bonus";
        label_3.text = "Dodged";
        label_4.text = "Total";
    }

    void SetBattleLabels()
    {
        label_1.text = "Damage";
        label_2.text = "Turns";
        label_3.text = "HP";
        label_4.text = "Total";
    }

    public IEnumerator IncrementScore(int[] vals, GUIText[] labels)
    {       for (int i = 0; i < vals.Length; i++)
            {
                // Each number counts up through its last 21 values, so a score of 50 shows 30, 31,
                // up to 50; vals and labels must be the same length.
                int value = vals[i]-20;
                int score = vals[i];
                while (value <= score)
                {
                    labels[i].text = value.ToString();
                    yield return new WaitForSeconds(.001f);
                    value++;
                }
                yield return null;
            }
            StartCoroutine(PauseGame());
    }

    public IEnumerator PauseGame()
    {
        yield return new WaitForSeconds(.1f);
        // Freezes scaled time 0.1 seconds after the last value has been shown.
        Time.timeScale = 0;
    }

    public void EndGame (int val1, int val2, int val3, int val4, int sp1, int sp2)
    {
		contButton.SetActive(false);
        int[] values = new int[6] { val1, val2, val3, val4, sp1, sp2 };
        GUIText[] labels = new GUIText[6]{ value_1, value_2, value_3, value_4, sp_1, sp_2 };
        StartCoroutine(IncrementScore(values, labels));
        // SaveManager is looked up by object name, and both PlayerPrefs additions happen before
        // SaveUpgradeState runs.
        SaveManager sm = GameObject.Find("SaveManager").GetComponent<SaveManager>();
        PlayerPrefs.SetInt("Upgrade_SP", PlayerPrefs.GetInt("Upgrade_SP")+sp1);
        PlayerPrefs.SetInt("Upgrade_UP", PlayerPrefs.GetInt("Upgrade_UP")+sp2);
        sm.SaveUpgradeState();
    }
}
