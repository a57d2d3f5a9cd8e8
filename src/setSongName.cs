/*
 * Shows the title of the picked song, indexed by the saved songPick, after passing it through
 * ResolveTextSize with 20.
 */
using UnityEngine;

public class setSongName : MonoBehaviour {
	string[] songName = {
		"Good Boy",
		"Ringa Linga",
		"Tell Me Goodbye ",
		"Blue ",
		"Eyes,Nose, Lips",
		"Fantastic Baby"
	};
	
	// Use this for initialization
	void Start () {
		int pick = PlayerPrefs.GetInt("songPick");
		string handled = GetComponent<resizeTheText>().ResolveTextSize( songName[pick] , 20);
		GetComponent< TextMesh >().text = handled ;
	}
}
