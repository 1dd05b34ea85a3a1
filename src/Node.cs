/*
 * A grid cell for tap-driven navigation. Each node checks the first touch every frame. When the
 * touch ends over this node's collider, the node is walkable and the navigation manager allows
 * clicks, the NavPlayer object glides to the node. Once it arrives, the node reports its name and
 * its NavNode background and order to the NavigationManager. The paint methods recolour the sprite
 * and record the colour name in nodeStatus.
 */
using UnityEngine;
using System.Collections;

public class Node : MonoBehaviour {
	public bool walkable;
	public bool attackable;
	public Vector3 worldPosition;
	
	public int gridX;
	public int gridY;
	
	public int gCost;
	public int hCost;
	
	public Node parent;
	public GameObject unit;
	public GameObject item;
	public string nodeStatus;
	public GameObject navUnit;
	
	private BattleManager battleManager;
	private NavigationManager navManager;
	
	private Color green;
	private Color white;
	private Color orange;
	private Color pink;
	private Color grey;
	
	private bool navigation = true;
	private bool miniGame = true;
	
	public Node(bool _walkable, Vector3 _worldPos, int _gridX, int _gridY){
		walkable = _walkable;
		worldPosition = _worldPos;
		gridX = _gridX;
		gridY = _gridY;
	}
	
	/// <summary>
	/// Awake runs after the field initializers, so miniGame ends up false and navigation true;
	/// worldPosition is taken from the transform.
	/// </summary>
	void Awake(){
		navigation = true;
		miniGame = false;
		worldPosition = transform.position;
		navManager = GameObject.Find("NavigationManager").GetComponent<NavigationManager>();
	}
	// Use this for initialization
	void Start () {
		green = new Color(0,1,0.7f, 0.4f);
		white = new Color(1,1,1, 0.4f);
		orange = new Color(1,0.7f,0, 0.4f);
		pink = new Color(1,0,1, 0.5f);
		grey= new Color(0.5f, 0.5f, 0.5f, 0.5f);
		if(navigation){
			navUnit = GameObject.Find("NavPlayer");
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(navigation || miniGame){
			touchControl();
		}
	}
		
	public int fCost{
		get{
			return gCost + hCost;
		}
	}
	
	void clickControl(){
		if(Input.GetButtonDown("Fire1")){
			Vector3 mousePosition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, transform.position.z);
			mousePosition = Camera.main.ScreenToWorldPoint(mousePosition);
			playerInteraction(mousePosition);
		}
	}
	void touchControl(){
		if(Input.touchCount > 0){
            // Acts on the frame the first touch is released, converting its position to world
            // space with the main camera; other touches are ignored.
            if(Input.GetTouch(0).phase == TouchPhase.Ended){
				Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
				playerInteraction(mousePosition);
			}
		}
	}
	
	void playerInteraction(Vector3 mousePosition){
		
		Vector2 mouse = new Vector2(mousePosition.x, mousePosition.y);
		if(navigation || miniGame){
			// OverlapPoint returns a single collider, so only the node it picks reacts; clearing
			// clickEnabled at once blocks further moves until the flag is set true again.
			if(collider2D == Physics2D.OverlapPoint(mouse) && navManager && navManager.clickEnabled && walkable){
				navManager.clickEnabled = false;	
				lerpCurrentUnitToThisNode(navUnit);
			}
		}
	}
	
	public void moveCurrentUnitToThisNode(GameObject obj){
		if(!obj){
			return;
		}
		unit = obj;
		if(navigation){
			NavNode navscript = GetComponent<NavNode>();
			navManager.UpdateCurrentNav(gameObject.name, navscript.background, navscript.navOrder);
		}
		// Places the object at the node's x and y straight away, with z 0, instead of gliding it
		// there as lerpUnit does.
		obj.transform.position = new Vector3(worldPosition.x, worldPosition.y);
	}
	
	public void lerpCurrentUnitToThisNode(GameObject obj){
		if(!obj){
			return;
		}
		unit = obj;
		StartCoroutine(lerpUnit(obj, new Vector3(worldPosition.x, worldPosition.y, 0)));
	}
	IEnumerator lerpUnit(GameObject unit, Vector3 target){
		float speed = 0.5f;
		MainSoundEffectsHelper sfx = GameObject.Find("Sounds").GetComponent<MainSoundEffectsHelper>();
		sfx.playSound("fastswoosh");
		// Moves 2.5 units per second; the loop ends on the step where MoveTowards lands exactly on
		// the target.
		while(unit.transform.position != target){
			unit.transform.position = Vector3.MoveTowards(unit.transform.position, target, speed * 5 * Time.deltaTime);
			yield return null;
		}
		if(navManager){
			NavNode nNode =  GetComponent<NavNode>();
			navManager.UpdateCurrentNav(gameObject.name, nNode.background, nNode.navOrder);
		}
	}
	
	private Color GetColorHP(int hp, int max_hp){
		float newHP = (float)hp / (float)max_hp ;
		
		if(newHP >= 0.5){
			return new Color((1 - newHP) * 2, 1, 0, 0.5f);
		} else {
			newHP = (float)((float)max_hp - (float)hp) / (float)max_hp;
			return new Color(1, (1 - newHP) * 2, 0, 0.5f);
		}
	}
	
	public void paintWhite(){
		GetComponent<SpriteRenderer>().color = white;
		nodeStatus = "white";
	}
	public void paintGreen(){
		GetComponent<SpriteRenderer>().color = green;
		nodeStatus = "green";
	}
	public void paintOrange(){
		GetComponent<SpriteRenderer>().color = orange;
		nodeStatus = "orange";
	}
	
	public void paintPink(){
		GetComponent<SpriteRenderer>().color = pink;
		nodeStatus = "pink";
	}
	
	/// <summary>
	/// Only disableNode and enableNode change walkable; the other paint methods change only the
	/// colour and nodeStatus.
	/// </summary>
	public void disableNode(){
		GetComponent<SpriteRenderer>().color = grey;
		walkable = false;
		nodeStatus = "grey"; 
	}
	public void enableNode(){
		GetComponent<SpriteRenderer>().color = white;
		walkable = true;
		nodeStatus = "white"; 
	}

}
