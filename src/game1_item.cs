/*
 * Hidden marker on panel a or b of a puzzle, paired at start with the object of the same name
 * under the other panel. A click reveals both and disables both colliders so the pair counts once,
 * then reports one find to the puzzle.
 */
using UnityEngine;

public class game1_item : MonoBehaviour {
	
	public GameObject small;
	public GameObject prt;
	public GameObject sameItem;
	
	private string otherPanel;
	
	// Use this for initialization
	void Start () {
		gameObject.renderer.enabled = false;
		
		string findName = string.Empty;

		if(prt.name == "b"){
			otherPanel = "a";
		} else if (prt.name == "a"){
			otherPanel = "b";
		}
		
		findName = small.name+"/"+otherPanel+"/"+gameObject.name;
		sameItem = GameObject.Find(findName);
	}

	void OnMouseDown(){
		audio.Play();
		collider2D.enabled = false;
		gameObject.renderer.enabled = true;
		
		small.GetComponent<game1_small>().foundOne();
		
		sameItem.renderer.enabled = true;
		sameItem.collider2D.enabled = false;
	}
}
