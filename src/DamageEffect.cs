/*
 * Animates a floating effect that lasts about one second. The object rises 3 units per second,
 * shrinks from half scale toward zero, spins about Y at 360 degrees per second and fades out. It
 * is tinted green-blue for the ShieldEffect clone and blue otherwise.
 */
using UnityEngine;
using System.Collections;

public class DamageEffect : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Destroy(gameObject, 1);
		StartCoroutine(doEffect());
	}
	
	IEnumerator doEffect(){
		float fade = 1f;
		float rotation = 0;
		while(fade >= 0){
			transform.position = new Vector3(transform.position.x, transform.position.y + (3 * Time.deltaTime));
			transform.localScale = new Vector3(fade/2, fade/2, 1);
			transform.rotation = Quaternion.Euler(new Vector3(0,rotation,0));
			if(gameObject.name == "ShieldEffect(Clone)"){
				GetComponent<SpriteRenderer>().color = new Color(0, 1, 0.6f, fade);
			} else {
				GetComponent<SpriteRenderer>().color = new Color(0, 0.8f, 1, fade);
			}
			fade -= Time.deltaTime;
			rotation += Time.deltaTime * 360;
			yield return null;
		}
	}
}
