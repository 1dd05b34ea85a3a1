/*
 * Displays saved upgrade levels and point totals read from PlayerPrefs keys prefixed "Upgrade_".
 * Each time the object is enabled, it rebuilds the key list and animates every value counting up
 * to its stored number. SetLabelsStatic writes the same numbers without the animation.
 */
using UnityEngine;
using System.Collections;

public class UpgradeBoard : MonoBehaviour
{
   public GUIText value_1;
   public GUIText value_2;
   public GUIText value_3;
   public GUIText value_4;
   public GUIText value_5;
   public GUIText sp_1;
   public GUIText sp_2;
   
   private string[] upgradeTypes;
   private int[] values;
   // Use this for initialization
   void Start () {
       
   }
	
   void OnEnable(){
       // The order matters: indices 0 to 4 go to value_1 through value_5, index 5 (UP) goes to
       // sp_1 and index 6 (SP) goes to sp_2.
       upgradeTypes = new string[7] { "Attack", "Crit", "Block", "CritDmg", "Potion", "UP", "SP" };
       values = new int[7];
       SetLabels();
   }
   
   /// <summary>
   /// Relies on OnEnable having already filled upgradeTypes and values.
   /// </summary>
   public void SetLabelsStatic() {
       for (int i = 0; i < upgradeTypes.Length; i++) {
           values[i] = PlayerPrefs.GetInt("Upgrade_" + upgradeTypes[i]);
       }
       
       value_1.text = values[0].ToString();
       value_2.text = values[1].ToString();
       value_3.text = values[2].ToString();
       value_4.text = values[3].ToString();
       value_5.text = values[4].ToString();
       sp_1.text = values[5].ToString();
       sp_2.text = values[6].ToString();
   }

   public void SetLabels() {
       for (int i = 0; i < upgradeTypes.Length; i++) {
           values[i] = PlayerPrefs.GetInt("Upgrade_" + upgradeTypes[i]);
       }
       
       StartCoroutine(IncrementScore(values[0], value_1));
       StartCoroutine(IncrementScore(values[1], value_2));
       StartCoroutine(IncrementScore(values[2], value_3));
       StartCoroutine(IncrementScore(values[3], value_4));
       StartCoroutine(IncrementScore(values[4], value_5));
       StartCoroutine(IncrementScore(values[5], sp_1));
       StartCoroutine(IncrementScore(values[6], sp_2));
   }

   public IEnumerator IncrementScore(int score, GUIText text)
   {
       // Counts through the last six values, so a stored 12 shows 7 through 12, and a stored 0
       // starts at -5.
       int value = score-5;
       while (value <= score)
       {
           text.text = value.ToString();
           yield return new WaitForSeconds(.001f);
           value++;
       }
   }

   // Update is called once per frame
   void Update () {
       
   }
}
