using UnityEngine;

public class gamePick : MonoBehaviour {

	/// <summary>
	/// The number of each game, stored as "thePickedGame"; its button is named g<number> under a "games"
	/// object and it loads the scene game<number>.
	/// </summary>
	public int[] games = {0, 1, 5};
	private Collider2D[] buttons;

	// Use this for initialization
	void Start () {
		buttons = new Collider2D[games.Length];
		for(int i = 0; i < games.Length; i++){
			buttons[i] = GameObject.Find("games/g"+games[i].ToString()).collider2D;
		}
	}

	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonUp(0)){
			Vector2 tapPosi = Camera.main.ScreenToWorldPoint(Input.mousePosition);

			for(int i = 0; i < buttons.Length; i++){
				if(buttons[i] == Physics2D.OverlapPoint(tapPosi)){
					PlayerPrefs.SetInt("thePickedGame", games[i]);
					Application.LoadLevel("game"+games[i].ToString());
					break;
				}
			}
		}
	}
}
