using UnityEngine;

public class padTap : MonoBehaviour {
	public GameObject theTarget;
	public GameObject tapEff;
	public GameObject pare;
	public playControl gControl;
	public float distanceForClick;

	// Use this for initialization
	void Start () {
		// The pad's depth is used as the camera distance when turning a touch into a world point.
		distanceForClick = pare.transform.localPosition.z;
	}

	// Update is called once per frame
	void Update () {
		if(Input.touchCount > 0){
			// Touches are ignored while no orb is in the pad area.
			if(theTarget != null){ //only when the orb is in zone and the target is to show in camera

				for(int i=0; i<Input.touchCount; i++){
					// A hit clears the target, so a second new touch in the same frame finds no
					// orb and is passed over.
					if( theTarget != null && Input.touches[i].phase == TouchPhase.Began ){
						
						Vector3 tapPosi = Camera.main.ScreenToWorldPoint( new Vector3(Input.GetTouch(i).position.x, Input.GetTouch(i).position.y, distanceForClick) );
						
						if(gameObject.collider2D == Physics2D.OverlapPoint(tapPosi)){
							tapSuccess();
						}
					}
				}
			}
		}
	}

	void tapSuccess(){
		GameObject tEff = (GameObject)Instantiate(tapEff, tapEff.transform.position, transform.rotation);
		tEff.SetActive(true);

		float theOrbPosi = theTarget.transform.position.z;
		// Positive means the orb has not yet reached the pad (early), negative means it has passed
		// (late).
		float distanceBack = theOrbPosi - gameObject.transform.position.z;

		int quality = 0;
		
		// Within 0.3 either way scores 4; 0.3 to 0.8 early or 0.3 to 1.0 late scores 2; anything
		// farther scores 1.
		if(distanceBack >= -0.3f && distanceBack <= 0.3f ){
			quality = 4;
		}

		if((distanceBack < -0.3f && distanceBack >= -1.0f ) || (distanceBack <= 0.8f && distanceBack > 0.3f )){
			quality = 2;
		}

		if( distanceBack < -1.0f || distanceBack > 0.8f ){
			quality = 1;
		}
		
		gControl.gainScore(quality);
		// Clearing the target before the orb leaves the trigger stops padDetect counting it as a
		// miss.
		Destroy(theTarget);
		theTarget = null;
	}
}
