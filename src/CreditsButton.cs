using UnityEngine;

public class CreditsButton : MonoBehaviour
{
    // Use this for initialization
    void Start ()
    {
    }
	
    // Update is called once per frame
    void Update ()
    {
        if (Input.GetMouseButtonDown(0))
        {
            if (guiTexture.HitTest(Input.mousePosition))
            {
                // Credits always open in French and are given the current scene name.
                Credits.load(SystemLanguage.French, Application.loadedLevelName);
            }
        }
        
    }
}
