using UnityEngine;

public class DisplayScore : MonoBehaviour
{
    private string text = string.Empty;
	
    // Update is called once per frame
    void Update ()
    {
        // Shows the eased score, not the real score.
        text = Game.m_score.ToString();
        guiText.text = text;
    }
}
