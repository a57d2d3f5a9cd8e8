/*
 * On start, marks the picked stage complete in PlayerPrefs and, when leaderAchi is assigned,
 * unlocks that stage's achievement.
 */
using UnityEngine;

public class winner : MonoBehaviour {

	
	public LDBandACHI leaderAchi;

	string keyGamePick = "thePickedGame";
	string keyComplete="gameComplete";

	void Start () {
		int theStage = PlayerPrefs.GetInt (keyGamePick);//get that id of stage

		// For example, stage 3 is saved under gameComplete3. If no stage was ever picked, GetInt
		// returns 0.
		string theKeyStage = keyComplete + theStage.ToString();

		PlayerPrefs.SetInt (theKeyStage , 1);
		
		if (leaderAchi) {
			
			string[] achi = {
				"ACHIEVEMENT_ID_1",
				"ACHIEVEMENT_ID_2",
				"ACHIEVEMENT_ID_3",
				"ACHIEVEMENT_ID_4",
				"ACHIEVEMENT_ID_5"
			};
			
			
			// The stage number picks the entry by position: stage 0 unlocks the first ID and stage
			// 4 the fifth.
			leaderAchi.unlockAchievement (achi [theStage]);
		}
	}

	void onContinue () {
			Application.LoadLevel ("home");		
	}
}
