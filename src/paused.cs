/*
 * Handles clicks on the pause menu. Quit loads scene 0, retry reloads the current scene, and face
 * opens a web page. Resume sends onResume to gControl and then hides the menu.
 */
using UnityEngine;

public class paused : MonoBehaviour {
	public Collider2D quit;
	public Collider2D resume;
	public Collider2D retry;
	public Collider2D face;
	public GameObject gControl;
	void Update () {
		
		if (Input.GetMouseButtonDown(0))
		{
			Vector3 p = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			
			if (!Camera.main.orthographic)
			{
				float z = this.transform.localPosition.z;
				
				p = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, z));
			}
			
			// The checks run in order and stop at the first match, so only one action fires per
			// click.
			if (quit.collider2D == Physics2D.OverlapPoint(p))
			{
				Application.LoadLevel(0);
			}
			else if (resume.collider2D == Physics2D.OverlapPoint(p))
			{
				gControl.SendMessage ("onResume");
				// Deactivating this object hides the menu and stops its Update from handling
				// further clicks.
				this.gameObject.SetActive(false);
				
			}else if (retry.collider2D == Physics2D.OverlapPoint(p))
			{
				Application.LoadLevel(Application.loadedLevel);
			}else if (face.collider2D == Physics2D.OverlapPoint(p))
			{
				Application.OpenURL("https://fanpage.example/page");
			}
		}
	}
}
