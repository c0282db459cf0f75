using UnityEngine;

public class RegisterForm : MonoBehaviour
{
    public GameObject PopupScreen;
    public GameObject ScoreLabel;
    public string text = "Your e-mail";
    public string text2 = "Any Comments?";
	
    void Awake()
    {
    }

    void OnGUI ()
    {
        Vector3 wp = Camera.main.WorldToViewportPoint(transform.position);
        wp.x *= Screen.width;
        // Viewport y counts up from the bottom and GUI y down from the top, so y is flipped; the
        // form sits 50 pixels above the object.
        wp.y = Screen.height - (wp.y * Screen.height + 50);

        text = GUI.TextField (new Rect (wp.x - 170, wp.y - 15, 400, 30), text);
        text2 = GUI.TextArea(new Rect(wp.x - 170, wp.y + 30, 400, 60), text2);

        if (GUI.Button (new Rect (wp.x - 15, wp.y + 30 + 15 + 60, 100, 30), "Submit"))
        {
            // Submit only writes the e-mail to the log, and the comments are never read.
            Debug.Log(text);
        }
    }
}
