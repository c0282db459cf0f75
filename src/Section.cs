/*
 * Holds the title and names text of one credits block.
 */
using UnityEngine;

public class Section : MonoBehaviour {
	public TextMesh title;
	public TextMesh names;
}
