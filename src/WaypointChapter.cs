/*
 * A chapter-start waypoint. It records the run start time at chapter 1, makes this chapter
 * current, frees unused assets, then plays normally, shows the chapter title and starts music at
 * index chapter minus one.
 */
using UnityEngine;

[ExecuteInEditMode]
public class WaypointChapter : Waypoint {
	
	public int chapter;
	
	public static float mStartTime = 0;
	
	public override void play() {	
		if (chapter == 1)
		{
			mStartTime = Time.time;
		}
		
		Game.skipToChapter = chapter;
		Resources.UnloadUnusedAssets();
		
		base.play();
		HUD.instance.showChapter();
		MusicManager.instance.PlayMusic(chapter - 1);
	}
}
