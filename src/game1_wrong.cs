/*
 * A click here plays its sound and makes game1_control apply the wrong-tap time penalty.
 */
using UnityEngine;

public class game1_wrong : MonoBehaviour {
	
	public game1_control gControl;

	void OnMouseDown(){
		audio.Play();
		gControl.smallWrong();
	}
}
