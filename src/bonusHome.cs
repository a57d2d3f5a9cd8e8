/*
 * Song picker: at start it collects the colliders of the objects at songs/i0 to songs/i5. On mouse
 * release it saves the index of the tapped one as songPick and loads bonusPlay; Escape loads scene
 * 0.
 */
using UnityEngine;

public class bonusHome : MonoBehaviour {
	
	public Collider2D[] songs;
	private int numOfSongs = 6;

	// Use this for initialization
	void Start () {
		songs = new Collider2D[numOfSongs];
		for(int i = 0; i<numOfSongs; i++){
			string path = "songs/i"+i.ToString();
			Debug.Log(path);
			songs[i] = GameObject.Find(path).collider2D;
		}
	}
	
	// Update is called once per frame
	void Update () {

		if(Input.GetMouseButtonUp(0)){
			Vector2 tapPosi = Camera.main.ScreenToWorldPoint(Input.mousePosition);

			for(int i = 0; i < songs.Length; i++){
				// The array index is the saved pick, so songs/iN becomes songPick N.
				if(songs[i] == Physics2D.OverlapPoint(tapPosi)){
					PlayerPrefs.SetInt("songPick", i);
					Application.LoadLevel("bonusPlay");
					break;
				}
			}
		} else if(Input.GetKeyUp(KeyCode.Escape)){
			Application.LoadLevel(0);
		}
		
	}

}
