/*
 * When this object's collider is clicked, calls the method named strToSend on objToSend through
 * SendMessage.
 */
using UnityEngine;

public class clickSendMsg : MonoBehaviour {

	public GameObject objToSend;
	public string strToSend;

	void OnMouseDown(){
		objToSend.SendMessage(strToSend);
	}

}
