/*
 * Scores a player's drawing against the enemy's target symbol and reports the result to the enemy
 * and the drawing controller. Start caches the PencilCam components and copies the enemy's tuning
 * values, and Update builds the target Symbol from the enemy's texture. DrawingController's static
 * events, subscribed in OnEnable, call onLineEnd after each stroke and onDrawEnd and
 * testDrawValidate when a drawing ends. Each handler runs compare, which returns a score of zero
 * or more and also shows it on a child Label's TextMesh.
 */
using UnityEngine;

public class Drawing : MonoBehaviour {


	private float missImportance = 1;

	private float overflowImportance = 1;
	
	private float percentageMultiplier = 1;

	private int speedTolerenceDecrement = 1;

	private int addNumber;

	Texture2D symbolTexture = null;
	
	[HideInInspector]
	public Symbol symbol;
	
	GUITexture debugComparisonTexture;
	GUIText debugComparisonText;
	GameObject[] feedback;
	VisualDraw pencilCam;
	DrawingController drawingController;
	EnemyController enemy;

	void Start() {
		symbolTexture = null;
		feedback = GameObject.Find ("PencilCam").GetComponent<VisualDraw>().feedback;
		enemy = transform.GetComponent<EnemyController> ();
		pencilCam = GameObject.Find("PencilCam").GetComponent<VisualDraw>();
		drawingController = GameObject.Find ("PencilCam").GetComponent<DrawingController>();
		missImportance = enemy.missImportance;
		percentageMultiplier = enemy.percentageMultiplier;
		overflowImportance = enemy.overflowImportance;
		speedTolerenceDecrement = enemy.speedTolerenceDecrement;
		addNumber = enemy.addNumber;
	}
	
	/// <summary>
	/// Builds the score from the two grids: +1 for each cell that is 1 in both, partial credit for
	/// input on base cells just above 1, 3000 off for each input cell on a base value above
	/// overflowImportance, and a tiered overflow penalty. Missed base cells that no nearby input
	/// covers are counted against a cutoff. When an EnemyToCompare object exists, its tuning values
	/// overwrite the fields and stay for later calls.
	/// </summary>
	float compare(Symbol baseSymbol, Symbol inputSymbol) {
	
		float result = 0;
		float pixelOverFlow = 0;
		float score = 0;
		float missTemp = 0;

		if (GameObject.Find ("EnemyToCompare") != null) {

			speedTolerenceDecrement = GameObject.Find ("EnemyToCompare").GetComponent<EnemyController> ().speedTolerenceDecrement;
			overflowImportance = GameObject.Find ("EnemyToCompare").GetComponent<EnemyController> ().overflowImportance;
			percentageMultiplier = GameObject.Find ("EnemyToCompare").GetComponent<EnemyController> ().percentageMultiplier;
			addNumber = GameObject.Find ("EnemyToCompare").GetComponent<EnemyController> ().addNumber;
			missImportance = GameObject.Find ("EnemyToCompare").GetComponent<EnemyController> ().missImportance;

				}

				baseSymbol.filterForComparison (speedTolerenceDecrement);
				string filter = string.Empty;

				for (int i = 0; i < baseSymbol.pixelList.Length; i++) {


						bool penaltyTemp = true;



						if (
							(baseSymbol.pixelList [i] == 1) &&
							(inputSymbol.pixelList [i] == 1)) {
								score++;
						}

						// Partial credit band, upper bound exclusive: with speedTolerenceDecrement
						// 1 and missImportance 3, base values 2 and 3 qualify and add 1/2 + 0.5 =
						// 1.0 and 1/3 + 0.5 ≈ 0.83.
						if (
								(baseSymbol.pixelList[i] > 1) &&
								(baseSymbol.pixelList[i] < 1+speedTolerenceDecrement*missImportance) &&
								(inputSymbol.pixelList[i] == 1)
						){
							score += 1/((float)baseSymbol.pixelList[i])+0.5f;
						}



						if (
							(baseSymbol.pixelList [i] > overflowImportance) &&
							(inputSymbol.pixelList [i] == 1)
						) {

						score -= 3000;
						}
				
						if (
								(baseSymbol.pixelList[i] > 1+speedTolerenceDecrement*missImportance) &&
								(inputSymbol.pixelList[i] == 1)
						) {
						pixelOverFlow++;
						}

						// A base 1 with no input is a miss unless input lies within nine cells
						// left, right, up or down on a base value from 0 to 1 +
						// speedTolerenceDecrement × distance, so the allowance widens with
						// distance.
						if (
							(inputSymbol.pixelList [i] == 0) &&
							(baseSymbol.pixelList [i] == 1)
						) {

						int dep = i - 1;

						// Stops at column 0 and column Symbol.size - 1 so the walk does not wrap
						// onto the previous row; the rightward walk stops on reaching column 0.
						for(int j = 1; dep % Symbol.size > 0 && dep % Symbol.size != Symbol.size - 1 && j < 10; j ++) {

								if(
									baseSymbol.pixelList[dep] >= 0 &&
									baseSymbol.pixelList[dep] <= 1 + speedTolerenceDecrement*j &&
									inputSymbol.pixelList[dep] == 1)
									{
										penaltyTemp = false;
									}
							
							dep--;
						}

						dep = i + 1;
			
						for(int j = 1; dep % Symbol.size > 0 && j < 10; j ++) {

								if(
									baseSymbol.pixelList[dep] >= 0 &&
									baseSymbol.pixelList[dep] <= 1 + speedTolerenceDecrement*j &&
									inputSymbol.pixelList[dep] == 1)
									{
										penaltyTemp = false;
									}
							
							dep++;
						}
		
						dep = i - Symbol.size;
		
						for(int j = 1; dep >0 && j < 10; j ++) {
							
						if(
							baseSymbol.pixelList[dep] >= 0 &&
							baseSymbol.pixelList[dep] <= 1 + speedTolerenceDecrement*j &&
							inputSymbol.pixelList[dep] == 1)
								{
									penaltyTemp = false;
								}
							
							dep-=Symbol.size;
						}

						dep = i + Symbol.size;
						
						for(int j = 1; dep < Symbol.size * Symbol.size && j < 10; j ++) {

							if(
								baseSymbol.pixelList[dep] >= 0 &&
								baseSymbol.pixelList[dep] <= 1 + speedTolerenceDecrement*j &&
								inputSymbol.pixelList[dep] == 1)
									{
										penaltyTemp = false;
									}
							
							dep+=Symbol.size;
						}

						if(penaltyTemp)
							{
								missTemp++;
							}

						}
				}
				// Overflow cells are scaled by tier: 8 cost 2 points, 15 cost 7.5, 35 cost 105,
				// and above 60 each costs 48.
				if (pixelOverFlow > 0 && pixelOverFlow <= 10) {

						pixelOverFlow *= 0.25f;

						}
				else if (pixelOverFlow > 10 && pixelOverFlow <= 20) {
				
						pixelOverFlow *= 0.5f;


						}
				else if (pixelOverFlow > 20 && pixelOverFlow <= 30) {
					
						pixelOverFlow *= 1;


						}
				else if (pixelOverFlow > 30 && pixelOverFlow <= 40) {
					
						pixelOverFlow *= 3;


						}
				else if (pixelOverFlow >40 && pixelOverFlow <= 50) {
					
						pixelOverFlow *= 12;

						}
				else if (pixelOverFlow > 50 && pixelOverFlow <= 60) {
					
						pixelOverFlow *= 25;
					

					}
				else if (pixelOverFlow > 60) {
					
						pixelOverFlow *= 48;
						

						}


				// Too many uncovered misses replace the whole score with -3000.
				if (missTemp > 140+addNumber) {
						score = -3000;
				}

			
		// Rounding comes before the overflow penalty, so 100 matches at multiplier 1 with 3
		// overflow cells gives 100 - 0.75 = 99.25.
		score *= percentageMultiplier;
				score = Mathf.RoundToInt (score);
				score -= pixelOverFlow;

				if (score < 0)
						score = 0;

				if (transform.FindChild("Label") != null) transform.FindChild("Label").GetComponent<TextMesh>().text = score.ToString();

		return score;
	}
	
	Texture2D symbolToTexture(Symbol symbol) {
	
		Texture2D result = new Texture2D(Symbol.size, Symbol.size, TextureFormat.RGBA32, false);
		Color[] colors = new Color[Symbol.size * Symbol.size];
		
		for(int i = 0; i < colors.Length; i++) {
			colors[i] = (symbol.pixelList[i] == 1) ? Symbol.fillColor : Symbol.emptyColor;
		}
		
		result.SetPixels(colors);
		result.Apply(false);
		return result;
	}
	
	void Update() {

				
			if (symbolTexture == null) {
					symbolTexture = enemy.currentTexture;
					symbol = new Symbol (symbolTexture);
				}
			if (enemy.customTexture!= null && enemy.currentTexture){
					symbolTexture = enemy.customTexture;
					symbol = new Symbol (symbolTexture);
			}

		}


	void LateUpdate() {

		
		
		if (Input.GetMouseButtonUp(1)) {

		}
}

	/// <summary>
	/// forceValidate is read later in the same DrawingController.MouseControl call, ending the
	/// drawing right after this stroke.
	/// </summary>
	void onLineEnd(Symbol inputSymbol) {
		float score = compare(symbol,inputSymbol);
		
		if (score >= enemy.successNeeded){
			drawingController.forceValidate = true;
		}

	}

	/// <summary>
	/// The drawn symbol is passed as the base here, so compare's base-side steps, filtering
	/// included, act on the drawing; the score is stored only on success and only with a
	/// customTexture.
	/// </summary>
	void testDrawValidate(Symbol inputSymbol) {

		if (enemy.customTexture!= null) {	
			float score = compare (inputSymbol, symbol);
		    if (score >= enemy.successNeeded){
			      enemy.scoreDrawing = score;
				  }
				}
	}
	
	/// <summary>
	/// A failed drawing records 1, and the pen drawing is cleared either way.
	/// </summary>
	void onDrawEnd(Symbol inputSymbol) {
		Debug.Log("onDrawEnd");
		float score = compare(symbol,inputSymbol);
		
		if (score >= enemy.successNeeded){
			
			enemy.scoreDrawing = score;

		}		
		else{
			enemy.scoreDrawing = 1;
		}
		
		pencilCam.ClearAllDraw();
		
	}

	void debugEnemyChangeStateDelay() {
	
		enemy.ChangeState(EnemyController.stateMachine.Death);
	}

	void OnEnable() { 
		DrawingController.onLineEnd += onLineEnd;
		DrawingController.onDrawEnd += onDrawEnd;
		DrawingController.testDrawValidate += testDrawValidate;
	}
	
	void OnDisable() { 
		DrawingController.onLineEnd -= onLineEnd;
		DrawingController.onDrawEnd -= onDrawEnd;
		DrawingController.testDrawValidate -= testDrawValidate;
	}

}
