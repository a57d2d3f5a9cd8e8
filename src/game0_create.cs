/*
 * Builds the column of blocks before play. It places reachGoal block instances above the twister,
 * each higher than the last by a random gap, and parents them to the block group. It then hands
 * the fall speed to game0_control and shows the pregame panel.
 */
using UnityEngine;

public class game0_create : MonoBehaviour {
	public Sprite[] imgs;
	public GameObject blPrefabs;
	public GameObject blGroup;
	public GameObject pregame;

	public float twisterY = -3;
	public float firstBlockY = 6;
	public float timeToReach = 3;

	public float moveSpeed;

	private int totalBlocks;
	private int creatCount;
	
	// Use this for initialization
	void Start () {
		pregame.SetActive(false);
		
		// Speed that covers firstBlockY down to twisterY in timeToReach seconds: with the
		// defaults, (6 - (-3)) / 3 = 3 units per second.
		moveSpeed = (firstBlockY - twisterY) / timeToReach;

		totalBlocks = gameObject.GetComponent<game0_control>().reachGoal;
		GameObject[] doBucket = new GameObject[totalBlocks];
		
		float blockOriginalY = firstBlockY;

		for(int i=0; i<totalBlocks; i++){
			
			float minusTwistMin = 1.0f;
			float minusTwistMax = 2.0f;
			
			if(creatCount < 3){
				minusTwistMin = 1.2f;
				minusTwistMax = 1.6f;
				
			} else if (creatCount >= 3 && creatCount < 7){
				minusTwistMin = 1.0f;
				minusTwistMax = 1.4f;
				
			} else if (creatCount >= 7 && creatCount < 12){
				minusTwistMin = 1.0f;
				minusTwistMax = 1.2f;
				
			} else if (creatCount >= 12 && creatCount < 15){
				minusTwistMin = 0.8f;
				minusTwistMax = 1.1f;
				
			} else if (creatCount >= 15){
				minusTwistMin = 0.6f;
				minusTwistMax = 1.0f;
			}

			float yMinus = Random.Range(minusTwistMin, minusTwistMax); //give me a random
			// The gap is moveSpeed times the factor, so the factor is about the seconds between
			// arrivals. Later blocks get smaller factors and arrive closer together.
			float posiY = blockOriginalY + moveSpeed * yMinus; //put bucket to this posiY from the other one
			Vector2 newPosi = new Vector2(0f, posiY); //create this position;

			doBucket[i] = (GameObject)Instantiate(blPrefabs, newPosi, blPrefabs.transform.rotation);
			doBucket[i].transform.parent = blGroup.transform;

			blockOriginalY = posiY;
			creatCount++;
		}
		
		gameObject.GetComponent<game0_control>().moveSpeed = moveSpeed;
		gameObject.GetComponent<game0_control>().blGroup = blGroup;
		
		pregame.SetActive(true);
	}
}
