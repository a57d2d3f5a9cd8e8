/*
 * Signs in to Unity's Social API backed by Google Play Games, posts leaderboard scores, unlocks
 * achievements and opens leaderboard screens. Each action checks the cached loggedIn flag; when it
 * is false, the action authenticates first and calls itself again from the callback. Failed calls
 * re-enter the same method, counted in logInRetry or postScoreRetry. After too many failures,
 * connectError shows an error text and hides the loading object a second later.
 */
using UnityEngine;
using System.Collections;
using GooglePlayGames;

public class LDBandACHI : MonoBehaviour {

	/// <summary>
	/// Set only by a successful authentication callback and never cleared in this class.
	/// </summary>
	private bool loggedIn;

	public GameObject showLoading;
	public TextMesh info;
	public bool signInOnStart = true;

	private int logInRetry;

	/// <summary>
	/// Shared by unlockAchievement and postScoreToLeaderBoard, so failures of either add to the
	/// same count.
	/// </summary>
	private int postScoreRetry;

	void Start () {
		if(signInOnStart){
			GooglePlayGames.PlayGamesPlatform.Activate();
			signIN();
		}
	}

	public void callActive(bool andSignIn){
		GooglePlayGames.PlayGamesPlatform.Activate();
		if(andSignIn){
			signIN();
		}
	}
	
	public void displayLoading(){
		if(showLoading){
			showLoading.SetActive(true);
		}
		if(info){
			info.text = "LOADING...";
		}
	}

	public void hideLoading(){
		if(showLoading){
			showLoading.SetActive(false);
		}
	}

	/// <summary>
	/// The error text is set at once; the one-second wait and the hide happen only when andHide is
	/// true.
	/// </summary>
	IEnumerator connectError(bool andHide){
		if(info){
			info.text = "connection error :(";
		}
		if(andHide){
			yield return new WaitForSeconds(1f);
			hideLoading();
		}
	}

	public void signIN(){
		// A failed sign-in here is not counted in logInRetry and is not retried.
		Social.localUser.Authenticate((bool success) => {
			// handle success or failure
			if(success){
				loggedIn = true;
				logInRetry = 0;
			}
		});
	}

	public void unlockAchievement(string AchiID){
 		if(loggedIn){
			Social.ReportProgress(AchiID, 100.0, (bool success) => {
			// handle success or failure
				if(success){
					postScoreRetry = 0;

				}else{
					postScoreRetry ++;
					// The counter starts at 0, so failures 1 to 3 retry and the fourth gives up:
					// four attempts in total before the error shows and the counter resets.
					if(postScoreRetry <= 3){
						unlockAchievement(AchiID);
					}else{
						StartCoroutine(connectError(true));
						postScoreRetry = 0;
					}
				}
			});
 		}
	}
	
	public void postScoreToLeaderBoard(int theScoreToPost, string ldbID){
		if(loggedIn){
			Social.ReportScore(theScoreToPost, ldbID, (bool success) => {
				// handle success or failure
				if(success){
					postScoreRetry = 0;
				}else{
					postScoreRetry ++;
					if(postScoreRetry <= 3){
						postScoreToLeaderBoard( theScoreToPost, ldbID);
					}else{
						StartCoroutine(connectError(true));
						postScoreRetry = 0;
					}
				}
			});
		}else{
			Social.localUser.Authenticate((bool success) => {
				if(success){
					loggedIn = true;
					logInRetry = 0;					
					postScoreToLeaderBoard( theScoreToPost, ldbID);
				}else{
					logInRetry ++;
					// Re-entering this method authenticates again, because loggedIn is still
					// false; after the fourth failed sign-in the error shows.
					if(logInRetry <= 3){
						postScoreToLeaderBoard( theScoreToPost, ldbID);
					}else{
						StartCoroutine(connectError(true));
						logInRetry = 0;
					}
				}
			});
		}
	}
	
	public void showTheLeaderBoard(){
		if(loggedIn){
			Social.ShowLeaderboardUI();
		}else{
			Social.localUser.Authenticate((bool success) => {
				if(success){
					loggedIn = true;
					logInRetry = 0;
					showTheLeaderBoard();
				}else{
					logInRetry ++;
					if(logInRetry <= 3){
						showTheLeaderBoard();
					}else{
						StartCoroutine(connectError(true));
						logInRetry = 0;
					}
				}
			});
		}
	}

	public void showSpecificLeaderBoard(string idOfLDB){
		if(loggedIn){
			PlayGamesPlatform.Instance.ShowLeaderboardUI(idOfLDB);
		}else{
			Social.localUser.Authenticate((bool success) => {
				if(success){
					loggedIn = true;
					logInRetry = 0;
					showSpecificLeaderBoard(idOfLDB);
				}else{
					logInRetry ++;
					if(logInRetry <= 3){
						showSpecificLeaderBoard( idOfLDB);
					}else{
						StartCoroutine(connectError(true));
						logInRetry = 0;
					}
				}
			});
		}
	}

	void Update(){
		if(Input.GetKeyUp(KeyCode.Escape)){
			hideLoading();
		}
	}
}
