/*
 * Handles clicks on the lose screen: quit loads scene 0, retry reloads the current scene, and face
 * opens a web page.
 */
using UnityEngine;

public class lose : MonoBehaviour {

	public Collider2D quit;
	public Collider2D retry;
	public Collider2D face;
	void Update () {
		
		if (Input.GetMouseButtonDown(0))
		{
			Vector3 p = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			
			// With a perspective camera, the click is projected at the depth given by this
			// object's local z instead.
			if (!Camera.main.orthographic)
			{
				float z = this.transform.localPosition.z;
				
				p = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, z));
			}
			
			if (quit.collider2D == Physics2D.OverlapPoint(p))
			{
				Application.LoadLevel(0);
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
