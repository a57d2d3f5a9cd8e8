/*
 * Tool for recording beat times. After a two-second countdown it plays the clip and shows the time
 * left. It appends the song time of each Space press as text such as 1.234f, and logs the list
 * once playback stops.
 */
using UnityEngine;
using System.Collections;

public class makeContent : MonoBehaviour {

	private float delayTime = 2.0f;
	private string note;
	public TextMesh txt;
	private bool noteDown = true;

	// Use this for initialization
	void Start () {
		StartCoroutine(weStart());
	}

	IEnumerator weStart(){
		yield return new WaitForSeconds(delayTime);
		audio.Play();

		noteDown = false;
	}

	// Update is called once per frame
	void Update () {
		if(Time.time < delayTime){
			txt.text = (delayTime - Time.time).ToString("F2");
		}

		if(Time.time >= delayTime){
			txt.text = (audio.clip.length-(Time.time-delayTime)).ToString("F2");

			if (Input.GetKeyDown(KeyCode.Space)){
				float ft = Time.time - delayTime;
				note = note + ft.ToString("F3")+"f,";
			}
		}

		if(noteDown == false){
			if(!audio.isPlaying){
				Debug.Log(note);
				noteDown = true;
			}
		}
	}
}
