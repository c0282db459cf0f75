using UnityEngine;

/// <summary>
/// Run-wide state read and written by the other scripts: scores, lives, strokes, the chapter to
/// start at, and the per-symbol drawing tolerances copied from the VisualDraw on "PencilCam".
/// </summary>
public class Game : MonoBehaviour {

	public static int skipToChapter = 1;
	public const int SILVER_STAR_SCORE = 5000;
	public static int m_score = 0;
	public static int m_realScore = 0;
	public static int lives = 5;
	public static int currentNumberOfStrokes = 0;
	public static bool LOCK_ENABLED = true;

	public static float[] mainSymbolsOverflowBorne;
	public static float[] mainSymbolsLimitBeforeFail;
	public static int[] mainSymbolsSpeedTolerenceDecrement;
	public static float[] mainSymbolsPercentageMultiplier;
	public static float[] mainSymbolsMaximumPixelBeforePenalty;
	public static int[] mainSymbolsAddNumber;
	public static float[] mainSymbolsMissRatioTolerence;
	public static int[] mainSymbolsNumberOfStrokesMax;

	/// <summary>
	/// Awake rather than Start, because BossEnemy.Start reads the tables; skipToChapter is kept.
	/// </summary>
	void Awake() {
		m_score = 0;
		m_realScore = 0;
		lives = 5;
		currentNumberOfStrokes = 0;
		FightController.InitStatic();
		SetTolerenceValues();
	}

	public static void SetTolerenceValues() {
		VisualDraw visualDraw = GameObject.Find("PencilCam").GetComponent<VisualDraw>();

		mainSymbolsOverflowBorne = visualDraw.symbolsOverflowBorne;
		mainSymbolsLimitBeforeFail = visualDraw.symbolsLimitBeforeFail;
		mainSymbolsSpeedTolerenceDecrement = visualDraw.symbolsSpeedTolerenceDecrement;
		mainSymbolsPercentageMultiplier = visualDraw.symbolsPercentageMultiplier;
		mainSymbolsMaximumPixelBeforePenalty = visualDraw.symbolsMaximumPixelBeforePenalty;
		mainSymbolsAddNumber = visualDraw.symbolsMinimumPixelBeforeFail;
		mainSymbolsMissRatioTolerence = visualDraw.symbolsMissRatioTolerence;
		mainSymbolsNumberOfStrokesMax = visualDraw.symbolsNumberOfStrokesMax;
	}
}
