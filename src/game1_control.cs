/*
 * Runs a find-the-items round over sub-puzzles shown one at a time in shuffled order. Each puzzle
 * starts a fresh countdown of timeForThis on the timer component. Solving a puzzle advances count,
 * then either shows the next one after half a second or wins once every puzzle is done. A wrong
 * tap costs two seconds, and onTimeUp ends the round as a loss. Pause and resume go through the
 * timer and the ad object.
 */
using UnityEngine;
using System.Collections;

public class game1_control : MonoBehaviour {
	
	public GameObject pregame;
	public GameObject playlayout;
	public GameObject _pause;
	public GameObject _lose;
	public GameObject _win;
	public GameObject _AMI;
	public GameObject[] small;
	
	public randomizeArray rdma;
	
	public float timeForThis = 60;
	
	private int[] arr;
	private int count;
	
	private bool playing = false;
	
	// Use this for initialization
	void Start () {
		Time.timeScale = 1;
		count = 0;
		
		// arr holds puzzle indices from the helper, shuffled, so count walks through the puzzles
		// in a random order.
		arr = rdma.creatAnSimpleIntArray(small.Length);
		arr = rdma.shuffleInt( arr );
		
		pregame.SetActive(true);
		playlayout.SetActive(false);
	}
	
	void onFighting(){
		pregame.SetActive(false);
		
		StartCoroutine(nextQuestion());
	}
	
	IEnumerator nextQuestion(){
		yield return new WaitForSeconds(0.5f);
		small[arr[count]].SetActive(true);
		playlayout.SetActive(true);
		gameObject.GetComponent<timer>().StartCountDown(timeForThis);
		
		playing = true;
	}
	
	void Update(){
		if(playing){
			if(Input.GetKeyDown(KeyCode.Escape)){
				onPause();
			}
		}
	}
	
	public void smallCorrect(){ //make the small inactive after choose right one
		gameObject.GetComponent<timer>().counting = false;
		playing = false;
		audio.Play();
		
		count ++;
		if(count >= small.Length){
			StartCoroutine(youWin());
		} else {
			StartCoroutine(nextQuestion());
		}
	}
	
	IEnumerator youWin(){
		playlayout.SetActive(false);
		yield return new WaitForSeconds(0.5f);
		_AMI.SendMessage("showInterestial");
		_win.SetActive(true);
	}
	
	public void smallWrong(){
		gameObject.GetComponent<timer>().penaltyTime( 2.0f );
	}
	
	IEnumerator youLose(){
		playlayout.SetActive(false);
		yield return new WaitForSeconds(0.5f);
		_AMI.SendMessage("showInterestial");
		_lose.SetActive(true);
	}
	
	void onTimeUp(){
		playing = false;
		StartCoroutine(youLose());
	}
	
	void onPause(){
		_AMI.SendMessage("showInterestial");
		gameObject.GetComponent<timer>().onPause();
		playing = false;
		playlayout.SetActive(false);
		_pause.SetActive(true);
	}
	
	void onResume(){
		_AMI.SendMessage("destroyAndCreatNew", true);
		StartCoroutine(makeResume());
	}
	
	/// <summary>
	/// Resume waits 0.2 s before restarting the timer and input.
	/// </summary>
	IEnumerator makeResume(){
		yield return new WaitForSeconds(0.2f);
		gameObject.GetComponent<timer>().onResume();
		playing = true;
		playlayout.SetActive(true);
	}
}
