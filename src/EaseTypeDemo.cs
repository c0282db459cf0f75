/*
 * Lets you step through iTween ease types with on-screen buttons and replay one target's move from
 * start to end using the chosen ease and duration.
 */
using UnityEngine;

public class EaseTypeDemo : MonoBehaviour {
	public Transform start;
    public Transform end;
    public Transform target;
    public iTween.EaseType easeType;
    public float time;
    
    void OnGUI(){
        if(GUI.Button(new Rect(10f,10f,50f,30f),"<")){
            // Adding 31 before the modulo steps back one and wraps within 0 to 31, so index 0 goes
            // to 31.
            easeType = (iTween.EaseType)((int)(easeType + 32 - 1) % 32);
            play();
        }
        if(GUI.Button(new Rect(200f,10f,50f,30f),">")){
            easeType = (iTween.EaseType)((int)(easeType + 1) % 32);
            play();
        }
        if(GUI.Button(new Rect(260f,10f,50f,30f),"Play")){
            play();
        }
        GUI.Label(new Rect(70f,10f,150f,30f),easeType.ToString());
    }
    
    void play(){
        iTween.Stop();
 		// A zero-time move after a 0.1 s delay snaps the target back to start; the real move
 		// begins at 0.5 s.
 		iTween.MoveTo(target.gameObject, iTween.Hash("position", start.position, "time", 0f, "delay", 0.1f));
        iTween.MoveTo(target.gameObject, iTween.Hash("position", end.position, "delay", 0.5f, "time", time, "easetype", easeType));
    }
}
