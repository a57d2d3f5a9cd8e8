/*
 * Trigger zone for a pad. It hands the first orb that enters or stays in the zone to padTap as the
 * target. When that target leaves the zone, it clears the target and reports a miss, which resets
 * the combo.
 */
using UnityEngine;

public class padDetect : MonoBehaviour {
	
	public padTap pControl;
	public playControl gControl;
	
	void OnTriggerEnter(Collider other){
		if(!pControl.theTarget){//mean no target in my area
			if(other.transform.gameObject.tag == "theOrb"){
				pControl.theTarget = other.transform.gameObject;
			}
		}
	}
	void OnTriggerStay(Collider other){
		if(!pControl.theTarget){//mean no target in my area
			if(other.transform.gameObject.tag == "theOrb"){
				pControl.theTarget = other.transform.gameObject;
			}
		}
	}
	void OnTriggerExit(Collider other){
		if(pControl.theTarget){
			if(other.transform.gameObject == pControl.theTarget){
				pControl.theTarget = null;
				gControl.onMiss();
			}
		}
	}
}
