/*
 * Debug viewer for enemy animations: each number key plays a clip whose name is m_enemyName
 * followed by a fixed suffix, e.g. with "Lizard", Alpha3 plays "Lizard_PreAttack". Row keys 1–9
 * cover spawning, attacking, idle, death and one hide or spawn variant, and keypad 1–6 cover
 * hiding and unhiding. The clips must exist on this object's Animation component under those exact
 * names.
 */
using UnityEngine;

public class TestAnimation : MonoBehaviour {
	public string m_enemyName = "Lizard";

	void Update () {
		if (Input.GetKeyDown(KeyCode.Alpha1)) 
			animation.Play (m_enemyName + "_Spawn_Side");
		if (Input.GetKeyDown(KeyCode.Alpha2)) 
			animation.Play (m_enemyName + "_Spawn");
		if (Input.GetKeyDown(KeyCode.Alpha3)) 
			animation.Play (m_enemyName + "_PreAttack");
		if (Input.GetKeyDown(KeyCode.Alpha4)) 
			animation.Play (m_enemyName + "_Shoot");
		if (Input.GetKeyDown(KeyCode.Alpha5)) 
			animation.Play (m_enemyName + "_Idle");
		if (Input.GetKeyDown(KeyCode.Alpha6)) 
			animation.Play (m_enemyName + "_Death");
		if (Input.GetKeyDown(KeyCode.Alpha7)) 
			animation.Play (m_enemyName + "_Death_1");
		
		// Keypad3 plays this same clip.
		if (Input.GetKeyDown(KeyCode.Alpha8)) 
			animation.Play (m_enemyName + "_Hide_down");
		if (Input.GetKeyDown(KeyCode.Alpha9)) 
			animation.Play (m_enemyName + "_Spawn_top");
		
		if (Input.GetKeyDown(KeyCode.Keypad1)) 
			animation.Play (m_enemyName + "_Hide_left");
		if (Input.GetKeyDown(KeyCode.Keypad2)) 
			animation.Play (m_enemyName + "_Hide_right");
		if (Input.GetKeyDown(KeyCode.Keypad3)) 
			animation.Play (m_enemyName + "_Hide_down");
		
		if (Input.GetKeyDown(KeyCode.Keypad4)) 
			animation.Play (m_enemyName + "_Unhide_left");
		if (Input.GetKeyDown(KeyCode.Keypad5)) 
			animation.Play (m_enemyName + "_Unhide_right");
		if (Input.GetKeyDown(KeyCode.Keypad6)) 
			animation.Play (m_enemyName + "_Unhide_top");
	}
}
