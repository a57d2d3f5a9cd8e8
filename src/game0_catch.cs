using UnityEngine;

public class game0_catch : MonoBehaviour {
	public game0_control gControl;
	public int id;
	
	string blTag = "theBlock";

	void OnTriggerStay2D(Collider2D other){
		GameObject block = other.transform.gameObject;
		if(block.tag == blTag){
			// Read the id before destroying the block.
			int blockId = block.GetComponent<game0_blocks>().id;
			// Destroy waits for the frame's end, so the block is untagged to keep a later physics
			// step in this frame from counting it again.
			block.tag = "Untagged";
			Destroy(other.transform.gameObject);

			// A match requires the catcher side's id to equal the block's randomly chosen sprite
			// index.
			if(id == blockId){
				audio.Play();
				gControl.twistABlock(true);
			} else {
				gControl.twistABlock(false);
			}
		}
	}
}
