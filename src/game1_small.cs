/*
 * Counts finds in one puzzle; the third find reports success and hides the puzzle.
 */
using UnityEngine;

public class game1_small : MonoBehaviour {
	public game1_control gControl;
	
	private int found;
	
	public void foundOne(){
		found ++;
		if(found >= 3){
			gControl.smallCorrect();
			gameObject.SetActive(false);
		}
	}
}
