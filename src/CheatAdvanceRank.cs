using UnityEngine;

/// <summary>
/// Empty component; it holds no logic of its own.
/// </summary>
public class CheatAdvanceRank : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
}
