/*
 * Holds breathing-motion settings that are set in the inspector; nothing in this class reads them.
 */
using UnityEngine;

public class Breathe : MonoBehaviour {

	public float speed;
	private Vector3 inspirationPosition = Vector3.zero;

	public float expirationDistance;
	public Vector3 expirationPosition;
}
