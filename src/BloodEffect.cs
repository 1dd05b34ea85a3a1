using UnityEngine;
using System.Collections;

public class BloodEffect : MonoBehaviour {

	// Use this for initialization
	void Start () {
		StartCoroutine(effectFade());		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// After 3 s the sprite drops to the NodeGrid layer at order 1. It is destroyed 10 s after
	/// that.
	/// </summary>
	IEnumerator effectFade(){
		yield return new WaitForSeconds(3);
		GetComponent<SpriteRenderer>().sortingLayerName = "NodeGrid";
		GetComponent<SpriteRenderer>().sortingOrder = 1;
		Destroy(gameObject, 10);
	}
}
