/*
 * Gives each block a random sprite and keeps its index in id for matching.
 */
using UnityEngine;

public class game0_blocks : MonoBehaviour {
	
	public int id;
	public Sprite[] imgs;
	
	// Use this for initialization
	void Start () {
		id = Random.Range(0, imgs.Length);
		gameObject.GetComponent<SpriteRenderer>().sprite = imgs[id];
	}
}
