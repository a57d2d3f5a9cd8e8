/*
 * Prepares a rhythm song. Given beat times, it spawns a random orb kind for each beat along z,
 * parents the orbs to the orb group and static-batches it. It passes the speed to playControl,
 * then loads the picked song's clip asynchronously and shows the pregame panel.
 */
using UnityEngine;
using System.Collections;

public class gamePreload : MonoBehaviour {
	
	public GameObject pregame;
	public GameObject oGroup;

	public GameObject[] orbs;
	public float timeToReachOrb;
	public float firstOrbPosi;
	public float padZ = -4;
	public float moveSpeed;

	public float delayToStart = 2;
	
	private playControl gControl;

	public void creatTheOrbs(float[] theBeat){

		float orbDistance = firstOrbPosi - padZ;
		moveSpeed = orbDistance / timeToReachOrb;

		GameObject[] doBeat = new GameObject[theBeat.Length];

		for(int i=0; i<theBeat.Length; i++){
			int kind = Random.Range(0, orbs.Length);
			Vector3 posi = orbs[kind].transform.position;
			// Places each orb so it reaches padZ at delayToStart + beat seconds: with speed 5,
			// delay 2, beat 1.5 and padZ -4, z = 5 * 3.5 - 4 = 13.5.
			posi.z = (moveSpeed * (delayToStart+theBeat[i])) + padZ;
			doBeat[i] = (GameObject)Instantiate(orbs[kind], posi, orbs[kind].transform.rotation);
			doBeat[i].transform.parent = oGroup.transform;
		}
		StaticBatchingUtility.Combine(oGroup);

		gControl = GetComponent<playControl>();
		gControl.moveSpeed = moveSpeed;

		StartCoroutine(loadTheMusic());
	}
	
	IEnumerator loadTheMusic(){
		int songPick = PlayerPrefs.GetInt("songPick");
		string pathOfMusic = "ftb/ft"+songPick.ToString();
		Debug.Log(pathOfMusic);
		ResourceRequest request = Resources.LoadAsync(pathOfMusic);
		yield return request;
		audio.clip = request.asset as AudioClip;
		pregame.SetActive(true);
	}
}
