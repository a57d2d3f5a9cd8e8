/*
 * Runs the falling-block round. Once started, it slides the block group down each frame. Each tap
 * turns the twister a quarter turn, and taps stay locked for the length of the tween. Catchers
 * report each caught block through twistABlock: a match counts toward reachGoal, and a mismatch
 * ends the round as a loss. Win, loss and pause hide the play layout, send showInterestial to the
 * ad object and show the matching panel; resume restores the layout and the progress text.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class game0_control : MonoBehaviour {

	public GameObject pregame;
	public GameObject playlayout;
	public GameObject _pause;
	public GameObject _lose;
	public GameObject _win;
	public GameObject _AMI;
	public GameObject blGroup;
	public GameObject twister;

	public Text progress;

	private int correctCount;

	public int reachGoal = 20;
	
	private int rCount;

	public float moveSpeed;
	private Vector2 vtMove;
	
	private bool playing = false;
	private bool canClick = true;

	// Use this for initialization
	void Start () {
		Time.timeScale = 1;
		playlayout.SetActive(false);
		
		progress.text = string.Empty;
	}

	void onFighting(){
		pregame.SetActive(false);
		playlayout.SetActive(true);
		
		vtMove = new Vector2(0f, -moveSpeed);
		
		progress.text = correctCount.ToString() + " / " + reachGoal.ToString();
		
		playing = true;
	}

	public void twistABlock(bool correct){
		if(correct){
			correctCount++;
			progress.text = correctCount.ToString() + " / " + reachGoal.ToString();
			// Uses >= so that reaching exactly reachGoal wins. It clears playing first, which
			// stops block movement and tap input.
			if(correctCount >= reachGoal){
				playing = false;
				StartCoroutine(youWin());
			}
		} else {
			playing = false;
			StartCoroutine(youLose());
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(playing){
			blGroup.transform.Translate(vtMove * Time.deltaTime);

			if(Input.GetMouseButtonDown(0)){
				if(canClick){
					StartCoroutine(tapOnScreen());
				}
			}
			
			if(Input.GetKeyDown(KeyCode.Escape)){
				onPause();
			}
		}
	}
	
	IEnumerator tapOnScreen(){
		canClick = false;
		float[] dgr = {0f, -90f, -180f, -270f};
		rCount++;
		// rCount cycles from 0 to 3, so taps step the target angle through 0, -90, -180, -270 and
		// back to 0. The first tap lands on -90.
		if(rCount >= dgr.Length){
			rCount = 0;
		}
		Vector3 tgv = new Vector3(0, 0, dgr[rCount]);
		float rtime = 0.1f;
		iTween.RotateTo(twister, tgv, rtime);

		yield return new WaitForSeconds(rtime);
		canClick = true;
	}
	
	IEnumerator youWin(){
		progress.text = string.Empty;
		playlayout.SetActive(false);
		yield return new WaitForSeconds(0.5f);
		_AMI.SendMessage("showInterestial");
		_win.SetActive(true);
	}
	
	IEnumerator youLose(){
		playlayout.SetActive(false);
		yield return new WaitForSeconds(0.5f);
		_AMI.SendMessage("showInterestial");
		_lose.SetActive(true);
	}

	void onPause(){
		playing = false;
		progress.text = string.Empty;
		_AMI.SendMessage("showInterestial");
		playlayout.SetActive(false);
		_pause.SetActive(true);
	}

	void onResume(){
		_AMI.SendMessage("destroyAndCreatNew", true);
		playlayout.SetActive(true);
		_pause.SetActive(false);
		playing = true;

		progress.text = correctCount.ToString() + " / " + reachGoal.ToString();
	}
}
