/*
 * Counts taps and Enter presses in PlayerPrefs and shows a Chartboost interstitial once the count
 * passes adLimit, unless the paid flag is set.
 */
using UnityEngine;
using ChartboostSDK;

public class cbAdObject : MonoBehaviour
{
	public int adLimit = 100;
    // Use this for initialization
    void Start()
    {
        if (PlayerPrefs.GetInt("paid") == 1)
        {
            gameObject.SetActive(false);
        }
		if (!PlayerPrefs.HasKey("adCount")){
			PlayerPrefs.SetInt("adCount", 1);
		}
    }
	
    // Update is called once per frame
    void Update()
    {
        if (Input.GetButtonUp("Fire1") || Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
        {
			PlayerPrefs.SetInt("adCount", PlayerPrefs.GetInt("adCount")+1);
			// The counter restarts at 0, so with an adLimit of 100 the next ad needs 101 more
			// presses.
			if (PlayerPrefs.GetInt("adCount") > adLimit){		
				Chartboost.showInterstitial(CBLocation.Default);
				PlayerPrefs.SetInt("adCount", 0);
			}
		}
	}
}
