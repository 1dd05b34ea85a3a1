/*
 * Fades the attached sprite's white tint from opaque to transparent over about one second, then
 * destroys the object.
 */
using UnityEngine;
using System.Collections;

public class ScreenEffect : MonoBehaviour
{

	// Use this for initialization
	void Start () {
        Destroy(gameObject, 1); 
        StartCoroutine(doEffect());
	}

    IEnumerator doEffect()
    {
        float fade = 1.0f;
        while (fade >= 0)
        {
            GetComponent<SpriteRenderer>().color = new Color(1,1,1,fade);
		    fade -= Time.deltaTime;
		    yield return null;
		}
	}
}
