using UnityEngine;

public class SoundWordFactory : MonoBehaviour {
	
	public static SoundWordFactory instance;

	public SoundWord itemSoundWordIsNeeded;

	public SoundWord getItem(Transform transform, SoundWordType soundWordType) {
		// Always returns the one shared item, so a second request moves that same word to its new
		// parent.
		SoundWord rv = itemSoundWordIsNeeded;
		rv.transform.parent = transform;
		rv.transform.localPosition = Vector3.zero;
		
		return rv;
	}
	
	public void returnItem(SoundWord item) {
		item.reset();
		iTween.Stop(item.gameObject);
	}	
	
	void Awake() {
		instance = this;
	}	
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
