/*
 * Opens the target URL when this object's collider is clicked.
 */
using UnityEngine;

public class clickGoToUrl : MonoBehaviour {

	public string target;

	void OnMouseDown(){
		Application.OpenURL(target);
	}

}
