using UnityEngine;

public class RouteIcon : MonoBehaviour {

    public string route;
    public string type;
    
    // Use this for initialization
	void Start () {
	    int score = PlayerPrefs.GetInt("Route" + this.route);
        // Alpha is 15% plus 3% per point, so 0 gives 0.15 and 5 gives 0.30.
        float setAlpha = score * 3f;
        float alpha = (15+setAlpha)/100f;
        guiTexture.color = new Color(guiTexture.color.r, guiTexture.color.g, guiTexture.color.b, alpha);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
