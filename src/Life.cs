using UnityEngine;

/// <summary>
/// The player's hearts: each enemy shot costs one, a health pickup gives one back, and losing the
/// last one counts a death and restarts the chapter.
/// </summary>
public class Life : MonoBehaviour {

	public static Life instance;

	public static int DieCount = 0;

	public static int MAX_LIFE = 5;
	/// <summary>
	/// Seconds between the last heart lost and the chapter reload, so the death effect is heard.
	/// </summary>
	private static float RESTART_DELAY = 2f;

	public int currentLife;

	void Awake() {
		instance = this;
		currentLife = MAX_LIFE;
	}

	void onEnemyShoot() {
		if (currentLife <= 0) {
			return;
		}

		currentLife--;
		HUD.instance.removeHeart(currentLife);

		if (currentLife == 0) {
			die();
		}
	}

	/// <summary>
	/// Gives back the heart lost last, to the hearts and the lives label; nothing happens at full
	/// life or once dead.
	/// </summary>
	public void regenerate() {
		if (currentLife > 0 && currentLife < MAX_LIFE) {
			HUD.instance.addHeart(currentLife);
			currentLife++;
			Game.lives++;
		}
	}

	private void die() {
		DieCount++;
		PlayerPrefs.SetInt("DeathCount", PlayerPrefs.GetInt("DeathCount", 0) + 1);

		FXManager.instance.playPlayerDeath(Camera.main.transform);
		GoogleAnalyticsHelper.LogEvent("Progress", "Progress", "Death", "Chapter" + Game.skipToChapter, DieCount);

		Invoke("restartChapter", RESTART_DELAY);
	}

	/// <summary>
	/// Reloads through the loading level as HUD's skip button does, keeping Game.skipToChapter.
	/// </summary>
	private void restartChapter() {
		iTween.Stop();
		Application.LoadLevel(1);
	}

	void OnEnable() {
		Enemy.onEnemyShoot += onEnemyShoot;
	}

	void OnDisable() {
		Enemy.onEnemyShoot -= onEnemyShoot;
	}
}
