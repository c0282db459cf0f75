/*
 * Keeps a pool of AudioSource components, each on its own child object of this object. Start fills
 * the pool with ten. getItem moves the first unused source to the used list and creates a new one
 * when none are left. returnItem stops the source, clears its clip, parents it back here and moves
 * it back to the unused list. Awake stores this object as the static instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioSourceFactory : MonoBehaviour {
	
	public static AudioSourceFactory instance;

	private static int BUFFER_SIZE = 10;

	private int itemCount = 0;
	public List<AudioSource> unusedItems = new List<AudioSource>();
	public List<AudioSource> usedItems = new List<AudioSource>();

	public AudioSource getItem() {
		if (unusedItems.Count == 0) {
			createItem();
		}
					
		AudioSource rv = unusedItems[0];
		unusedItems.RemoveAt(0);	
		usedItems.Add(rv);
		
		return rv;
	}
	
	public void returnItem(AudioSource item) {
		if (item.audio.isPlaying) {
			item.audio.Stop();
		}

		item.audio.clip = null;
		item.transform.parent = transform;

		unusedItems.Add(item);
		usedItems.Remove(item);
	}	
	
	void Awake() {
		instance = this;
	}	
	
	// Use this for initialization
	void Start () {
		for (int i = 0; i < BUFFER_SIZE; i++) {
			createItem();
		}
	}
	
	private void createItem() {
		GameObject newObject = new GameObject();
		// itemCount is incremented before it is read, so the first name ends in 1.
		newObject.name = "Audio Source " + ++itemCount;
		newObject.transform.parent = transform;
		
		unusedItems.Add(newObject.AddComponent<AudioSource>());
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
