/*
 * Makes the camera trail a target. Each frame it moves a fraction m_speed of the way toward the
 * target, fixes z at -10 and clamps x and y to the configured bounds.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {
	
	public Transform target;
	public float min_x;
	public float max_x;
	public float min_y;
	public float max_y;
	public float m_speed= 0.1f;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(target){
			transform.position = Vector3.Lerp(transform.position, new Vector3(target.position.x, target.position.y, target.position.z) , m_speed)  + new Vector3(0,0,-10);
			transform.position = new Vector3(Mathf.Clamp(transform.position.x, min_x, max_x),Mathf.Clamp(transform.position.y, min_y, max_y),-10);
		}
	}
}
