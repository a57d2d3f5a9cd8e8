using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts down for the controller on the same object; at zero it stops and sends it "onTimeUp".
/// </summary>
public class timer : MonoBehaviour {

	public bool counting;
	public float timeLeft;
	public Text txtTime;

	private bool paused;

	public void StartCountDown(float seconds){
		timeLeft = seconds;
		paused = false;
		counting = true;
	}

	public void penaltyTime(float seconds){
		timeLeft -= seconds;
	}

	public void onPause(){
		paused = true;
	}

	public void onResume(){
		paused = false;
	}

	void Update () {
		if(counting && !paused){
			timeLeft -= Time.deltaTime;
			if(timeLeft <= 0){
				timeLeft = 0;
				counting = false;
				SendMessage("onTimeUp");
			}
			if(txtTime){
				txtTime.text = timeLeft.ToString("F1");
			}
		}
	}
}
