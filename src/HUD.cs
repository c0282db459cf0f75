/*
 * Drives the in-game HUD. Heart icons turn grey or red with pulsing scale tweens, and a chapter
 * title fades in over the score. Clicks on the back and skip buttons reload scenes.
 */
using UnityEngine;

public class HUD : MonoBehaviour
{
    public static HUD instance = null;
	public GameObject hitFx;
	public Transform[] hearts;
	public Material heartGrey;
	public Material heartRed;
	public GameObject score;
	public GameObject chapter;
	public Texture2D[] chapterTextures;
    /// <summary>
    /// Index of the next chapter texture; showChapter reads it and then adds one.
    /// </summary>
    public static int currentChapterID = 0;	

	public GUITexture backToMenu;
	public GUITexture skipChapter;
    private Vector3 baseScale;

    private Texture2D SlowDownTex;
    private Texture2D ReviveTex;

	void Awake ()
	{
		transform.position = Vector3.zero;
        instance = this;
		updateEnemyKill ( 0 );
        // This is the scale that addHeart restores hearts to.
        baseScale = hearts[0].localScale;
        iTween.FadeTo(chapter, iTween.Hash("alpha", 0, "time", 0));
	}

	public void updateEnemyKill ( int count )
	{
    }

	void Update ()
	{
		if (Input.GetMouseButtonDown(2))
		{
			showChapter();
		}

        if (Input.GetMouseButtonDown(0))
        {
            if (backToMenu.HitTest(Input.mousePosition))
            {
                iTween.Stop();
                Application.LoadLevel(0);
            }
		    if (skipChapter.HitTest(Input.mousePosition))
		    {
			    // Cycles 1, 2, 3 and then back to 1 before reloading level 1.
			    Game.skipToChapter++;
			    if (Game.skipToChapter > 3)
			    {
				    Game.skipToChapter = 1;
			    }
                iTween.Stop();
			    Application.LoadLevel(1);
		    }
		}
	}

	public void showChapter ()
	{
		chapter.guiTexture.texture = chapterTextures[currentChapterID++];
        // Timeline: the score fades out from 0 to 2 s and the title fades in from 1 to 3 s.
        // hideChapter runs at 5 s, fading the title out by 7 s and the score back in from 8 to 10
        // s.
        iTween.FadeTo(score, iTween.Hash("alpha", 0, "time", 2));
        iTween.FadeTo(chapter, iTween.Hash("alpha", 1, "delay", 1, "time", 2));
        Invoke("hideChapter", 5);
	}

	void hideChapter ()
	{
        iTween.FadeTo(score, iTween.Hash("alpha", 1, "delay", 3, "time", 2));
        iTween.FadeTo(chapter, iTween.Hash("alpha", 0, "time", 2));
	}

	public void removeHeart ( int heartID )
	{
		if (heartID < 0)
			return;
		hearts[heartID].renderer.material = heartGrey;
		
		// HUD Refresh
		iTween.Stop(hearts[heartID].gameObject);
        hearts[heartID].localScale = Vector3.one*0.7f;
        iTween.PunchScale(hearts[heartID].gameObject, iTween.Hash("amount", Vector3.one * 1.0f, "time", 1.0f));
        
        if (heartID - 1 >= 0)
        {
            // The heart before the one lost starts a looping pulse.
            iTween.PunchScale(hearts[heartID - 1].gameObject, iTween.Hash("amount", Vector3.one * 0.15f, "time", 1.0f, "looptype", iTween.LoopType.loop));
        }
	}

	public void addHeart ( int heartID )
	{
        // Needs heartID of at least 1. It stops the previous heart's pulse and restores its scale,
        // then the restored heart pulses unless it is the last in the array.
        iTween.Stop(hearts[heartID - 1].gameObject);
        hearts[heartID - 1].localScale = baseScale;
        
        hearts[heartID].renderer.material = heartRed;
        hearts[heartID].localScale = baseScale;
        iTween.Stop(hearts[heartID].gameObject);
        if (heartID < hearts.Length - 1)
        {
            iTween.PunchScale(hearts[heartID].gameObject, iTween.Hash("amount", Vector3.one * 0.15f, "time", 1.0f, "looptype", iTween.LoopType.loop));
        }
	}
}
