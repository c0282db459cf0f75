using UnityEngine;

/// <summary>
/// Component on the pencil prefab that VisualDraw instantiates for each stroke.
/// </summary>
public class Pencil : MonoBehaviour {

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }


}
