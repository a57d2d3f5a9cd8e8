// Stand-in for iTween: RotateTo turns the target about z to the given angle over the given time, the short way round.
using System;
using UnityEngine;

public class iTween : MonoBehaviour {
	float from, by, time, start;

	public static void RotateTo(GameObject target, Vector3 angles, float time) {
		var tween = target.AddComponent<iTween>();
		tween.from = target.transform.rotation.z;
		tween.by = ((angles.z - tween.from) % 360 + 540) % 360 - 180;
		tween.time = time;
		tween.start = Time.time;
	}

	void Update() {
		float done = Math.Min(1, (Time.time - start) / time);
		transform.rotation = new Quaternion { z = from + by * done };
		if (done >= 1) Destroy(this);
	}
}
