/*
 * The static Instance lets other code spawn explosion and spark effects.
 */
using UnityEngine;

public class VisualEffects : MonoBehaviour {
	
	public GameObject explosion;
	public GameObject spark;
	public static VisualEffects Instance;
	
	void Awake(){
		Instance = this;
	}
	public void DeathEffect(Vector3 position){
		// The prefab is scaled to 6 for this spawn and then set to 3, and later spawns start from
		// that scale.
		explosion.transform.localScale = new Vector3(6, 6, 1);
		Instantiate(explosion, position, Quaternion.identity);
		explosion.transform.localScale = new Vector3(3, 3, 1);
	}
	
	public void SparkEffect(Vector3 position){
		Instantiate(spark, position, Quaternion.identity);
	}
}
