using UnityEngine;
using System.Collections.Generic;

public partial class SoundWordFactory : MonoBehaviour {
	
	public GameObject soundWordPrefab;
	
	public static SoundWordFactory instance;
	
	public Texture2D[] textures;
	
	private static int BUFFER_SIZE = 10;
	
	// Bulk allocating sound words at the beginning of the stage
	// Note, the factory is a Singleton.  This is horrible, and should never be done, however it's the fastest way
	// to get things together
	
	private int itemCount = 0;
	
	public List<SoundWord> unusedItems = new List<SoundWord>();
	
	public List<SoundWord> usedItems = new List<SoundWord>();
	
	public SoundWord getItem(Transform parent, SoundWordType soundWordType) {
		// Remove the item from the unused list
		if (unusedItems.Count == 0) {
			createItem();
		}
		// Pool items are always taken from the front and returned to the back, so the least
		// recently returned word is reused first. The empty check above guarantees index 0 exists.
		SoundWord soundWord = unusedItems[0];
		unusedItems.RemoveAt(0);
		//Move it to the used list 
		usedItems.Add(soundWord);
				
		// Set the item parent to the stage, reset it's position to zero, make it face the camera, and set its texture.
		soundWord.transform.parent = parent;
		soundWord.transform.localPosition = Vector3.zero;
		// head on to the camera
		soundWord.transform.LookAt(Camera.mainCamera.transform);
		// flip
		soundWord.transform.Rotate(0, 180, 0);
		// set correct texture
		soundWord.renderer.material.SetTexture("_MainTex", textures[(int) soundWordType]);
		
		return soundWord;
	}
	
	void Awake() {
		
		instance = this;
	}
	
	void Start() {
	
		for (int i = 0; i < BUFFER_SIZE; i++) {		
			createItem();
		}
	} 	
		
	
	private void createItem() {
		
		// Instantiate a new prefab
		GameObject soundWordItem = Instantiate(soundWordPrefab) as GameObject;
		// The pre-increment numbers names from 1, counting every word ever created, including ones
		// made on demand.
		soundWordItem.name = "Sound Word " + ++itemCount;
		// Set the parent of that prefab to the object factory
		soundWordItem.transform.parent = transform;
		
		SoundWord soundWord = soundWordItem.GetComponent<SoundWord>();
		
		// Reset it's position to zero
		soundWord.reset();
				
		// Add it to the unused list
		unusedItems.Add(soundWord);
	}		
		
	     
	public void returnItem(SoundWord item) {
        
		// Nothing here guards against duplicates, so returning the same item twice leaves it in
		// the unused list twice.
		unusedItems.Add(item); 

		usedItems.Remove(item); 
	}		
}
