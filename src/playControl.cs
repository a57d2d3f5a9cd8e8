/*
 * Runs the rhythm song round. Starting moves the orb group toward the pads each frame and starts
 * the clip after delayToStart, with startSongTime marking when the music begins. The countdown and
 * the end are measured against startSongTime plus the clip length; one second after that, the end
 * dialog gets the score and the ad manager is called. padTap and padDetect feed gainScore and
 * onMiss, and pause and resume shift startSongTime so the time left stays correct.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class playControl : MonoBehaviour {
	public GameObject pregame;
	public GameObject playlayout;
	public GameObject _dialogPause;
	public GameObject _dialogEnd;

	public GameObject _gameUI;
	public GameObject oGroup;
	public GameObject pGroup;
	
	private bool playing = false;
	
	public float moveSpeed;
	public float startSongTime;
	public float pauseTime;
	public Vector3 vtMove;
	
	private int theScore;
	private int combo;

	public Text txtScore;
	public Text txtQuality;
	public Text txtDura; //duration


	public AdsManage _AMA;

	// Use this for initialization
	void Start () {
		Time.timeScale = 1;
		playlayout.SetActive(false);
		_dialogPause.SetActive(false);
		_dialogEnd.SetActive(false);
		_gameUI.SetActive(false);
		pGroup.SetActive(false);
		txtScore.text = string.Empty;
		txtDura.text = string.Empty;
		txtQuality.text = string.Empty;
	}

	public void onFighting(){
		pregame.SetActive(false);
		playlayout.SetActive(true);
		_gameUI.SetActive(true);
		pGroup.SetActive(true);
		vtMove = new Vector3(0f,0f, -moveSpeed);
		float dlTime = GetComponent<gamePreload>().delayToStart;
		// startSongTime is the moment the audio begins, which matches the orb layout that places
		// beat t at delayToStart + t.
		startSongTime = Time.time + dlTime;
		StartCoroutine(toPlaySong(dlTime));
		playing = true;
	}

	IEnumerator toPlaySong(float delay){
		yield return new WaitForSeconds(delay);
		audio.Play();
	}
	
	// Update is called once per frame
	void Update () {

		if(playing){
			oGroup.transform.Translate(vtMove * Time.deltaTime);

			if(Time.time <= startSongTime + audio.clip.length){ //when the song not end
				// The time left is truncated, then split: 125.7 s left gives 2 : 5.
				string mins = ((int)(audio.clip.length+startSongTime-Time.time)/60).ToString();
				string secs = ((int)(audio.clip.length+startSongTime-Time.time)%60).ToString();
				txtDura.text = mins+" : "+secs ;
				if(Input.GetKeyDown(KeyCode.Escape)){
					onPause();
				}
			}

			if(Time.time >= startSongTime + audio.clip.length + 1f){
				playing = false;
				theGameEnd();
			}
			
			if(Input.GetKeyDown(KeyCode.Escape)){
				onPause();
			}
		}
	}

	public void gainScore(int quality){
		combo++;
		int multiple = 1;
		int toplus = 0;
		
		// Combo tiers: 1-9 hits x1, 10-29 x2, 30-59 x3, 60-89 x4, 90-119 x5, 120 and up x6. For
		// example, a PERFECT (4) on the 35th hit adds 12.
		if(combo >= 10 && combo < 30){
			multiple = 2;
		} else if (combo >= 30 && combo < 60){
			multiple = 3;
		} else if (combo >= 60 && combo < 90){
			multiple = 4;
		} else if (combo >= 90 && combo < 120){
			multiple = 5;
		} else if (combo >= 120){
			multiple = 6;
		}
		
		toplus = quality * multiple;
		
		theScore += toplus;
		txtScore.text = theScore.ToString() + "\nx" + multiple.ToString() +" score";

		if(quality == 4){
			txtQuality.text = "PERFECT";
		}

		if(quality == 2){
			txtQuality.text = "GOOD";
		}

		if(quality == 1){
			txtQuality.text = "NOT BAD";
		}
	}

	public void onMiss(){
		combo = 0;
		txtQuality.text = "MISS";
	}

	public void onPause(){
		Debug.Log("Click Pause");
		// Pauses only while the music plays, so Escape during the start delay or after the clip
		// ends does nothing.
		if(Time.time <= startSongTime + audio.clip.length && Time.time > startSongTime){
			audio.Pause();
			playing = false;
			playlayout.SetActive(false);
			pGroup.SetActive(false);
			_dialogPause.SetActive(true);
			pauseTime = Time.time;
			_AMA.avaiAdmob(true);
			_gameUI.SetActive(false);
		}
	}

	void onResume(){
		// Shifts the start by the paused span: paused at 50 s and resumed at 58 s, a start of 10
		// becomes 18. This keeps the countdown and the end check in step with the resumed clip.
		startSongTime = startSongTime + Time.time - pauseTime;
		playlayout.SetActive(true);
		_gameUI.SetActive(true);
		pGroup.SetActive(true);
		audio.Play();
		playing = true;
	}

	void theGameEnd(){
		audio.Stop();
		playing = false;
		playlayout.SetActive(false);
		_gameUI.SetActive(false);
		pGroup.SetActive(false);
		_dialogEnd.SetActive(true);
		_dialogEnd.GetComponent<_DialogEndgame>().callTheEndGame(theScore);
		_AMA.callToShowByOrder();
	}

}
