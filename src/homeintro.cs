using UnityEngine;

public class homeintro : MonoBehaviour {
	public randomizeArray rdma;

	public AudioClip[] songs;
	private int[] arr;
	private bool playing = false;
	private int count = 0;

	// Use this for initialization
	void Start () {
		// Builds a list of song indices and shuffles it, so each clip plays once per pass in
		// random order.
		arr = rdma.creatAnSimpleIntArray(songs.Length);
		arr = rdma.shuffleInt(arr);
		if(!audio){
			gameObject.AddComponent<AudioSource>();
		}
		playNextSong();
	}

	void playNextSong(){
		// After the last song the same shuffled order starts again from the beginning.
		if(count >= arr.Length){
			count = 0;
		}
		int pick = arr[count];
		audio.clip = songs[pick];
		audio.Play();
		playing = true;
	}
	
	// Update is called once per frame
	void Update () {
		if(playing){
			// A clip that stopped for any reason also advances to the next song.
			if(!audio.isPlaying){//means played all
				playing = false;
				count++;//next song
				playNextSong();
			}
		}
	}
}
