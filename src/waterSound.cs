using UnityEngine;

public class waterSound : MonoBehaviour {

	public AudioClip WaterSound;
	// Use this for initialization
	void Start () {
	transform.gameObject.AddComponent<AudioSource>();
		// The clip comes from the inspector and loops for as long as this object lives.
		transform.GetComponent<AudioSource>().audio.clip = WaterSound;
		transform.GetComponent<AudioSource>().audio.rolloffMode=AudioRolloffMode.Linear;
		transform.GetComponent<AudioSource>().audio.loop=true;
		// Volume is set just below full for the looping water.
		audio.volume=0.94f;

		audio.Play();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
