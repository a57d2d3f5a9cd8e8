/*
 * Builds the end-of-game message from the score and the best score stored in PlayerPrefs for the
 * picked song. On a new best, it saves the score and posts it to that song's leaderboard through
 * LDBandACHI.
 */
using UnityEngine;
using UnityEngine.UI;

public class _DialogEndgame : MonoBehaviour {
	
	public LDBandACHI leaderAndAchi;
	public string idOfLeaderboard;
	public Text theText;

	public void callTheEndGame(int theScore){

		int songpick = PlayerPrefs.GetInt("songPick");

		// Keeps one best score per song; for example, songPick 2 reads the key bestScore2, and a
		// missing songPick reads as 0.
		string keyName = "bestScore" + songpick.ToString();

		if(!PlayerPrefs.HasKey(keyName)){
			PlayerPrefs.SetInt(keyName, 0);
		}

		int bestScore = PlayerPrefs.GetInt(keyName);
		
		string tempStr = string.Empty;

		if(theScore <= 0){
			tempStr = "no score :| ";
		}else if(theScore <= bestScore){
			tempStr = "score: " + theScore.ToString() + "\n" + "best: " + bestScore.ToString();
		}else{
			//new high score
			tempStr = "new best score: " + theScore.ToString();
			PlayerPrefs.SetInt(keyName,theScore);

			string[] lstIDs = new string[]{
				"LEADERBOARD_ID_1","LEADERBOARD_ID_2","LEADERBOARD_ID_3","LEADERBOARD_ID_4","LEADERBOARD_ID_5","LEADERBOARD_ID_6"
			};

			// songPick indexes six IDs, so it must be 0 to 5. This field is set only here, so
			// otherwise onLeaderboard opens the value set in the Inspector.
			idOfLeaderboard = lstIDs[songpick];
			//Send to leaderboard
			leaderAndAchi.postScoreToLeaderBoard(theScore, idOfLeaderboard);

		}

		theText.text = tempStr;


	}

	public void onQuit(){
		Resources.UnloadUnusedAssets();
		Application.LoadLevel("game5");
	}

	public void onRetry(){
		Application.LoadLevel(Application.loadedLevel);

	}

	public void onFacebook(){
		Application.OpenURL("https://www.facebook.com/SampleGamePage");
	}

	public void onLeaderboard(){
		leaderAndAchi.showSpecificLeaderBoard(idOfLeaderboard);
	}



}
