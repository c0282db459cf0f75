/*
 * Scores drawings for a regular enemy or, when the parent's enemy type is 3, for a boss with three
 * phases of candidate symbols. Start finds the Enemy on the parent and, for a boss, its BossEnemy.
 * Update builds the target Symbol once, or fills symbolsBossList1 to 3 on a boss's first frame.
 * onLineEnd and onDrawEnd, raised by DrawingController's static events, write each boss symbol's
 * tuning into the shared Enemy fields before calling compare, which reads those fields directly,
 * and keep the best score. onDrawEnd writes the outcome to the enemy or to the boss's per-phase
 * score lists.
 */
using UnityEngine;
using System.Collections.Generic;
public class Drawing2 : MonoBehaviour {

	private float missImportance = 1;
	
	private float overflowImportance = 1;
	
	private float percentageMultiplier = 1;
	
	private int speedTolerenceDecrement = 1;

	private int addNumber;
	
	Texture2D symbolTexture = null;
	
	GUITexture debugComparisonTexture;
	GUIText debugComparisonText;
	/// <summary>
	/// Set once the three boss lists are filled, so they are built on the first Update only.
	/// </summary>
	public bool firstBossUpdate = false;
	GameObject[] feedback;
	VisualDraw pencilCam;
	DrawingController drawingController;
	Enemy enemy;
	BossEnemy bossEnemy;
	
	[HideInInspector]
	public Symbol symbol;
	/// <summary>
	/// Indexed in step with the children of symbolsPhase1 to 3 and with the per-phase BossEnemy
	/// arrays that the handlers read.
	/// </summary>
	[HideInInspector]
	public List<Symbol> symbolsBossList1 = new List<Symbol> ();
	[HideInInspector]
	public List<Symbol> symbolsBossList2 = new List<Symbol> ();
	[HideInInspector]
	public List<Symbol> symbolsBossList3 = new List<Symbol> ();

	void Awake() {
		}
	void Start() {
		symbolsBossList1 = new List<Symbol> ();
		symbolsBossList2 = new List<Symbol> ();
		symbolsBossList3 = new List<Symbol> ();
		symbolTexture = null;
		feedback = GameObject.Find ("PencilCam").GetComponent<VisualDraw>().feedback;
		enemy = transform.parent.GetComponent<Enemy> ();
		
		pencilCam = GameObject.Find("PencilCam").GetComponent<VisualDraw>();
		drawingController = GameObject.Find ("PencilCam").GetComponent<DrawingController>();

		missImportance = enemy.missImportance;
		percentageMultiplier = enemy.percentageMultiplier;
		overflowImportance = enemy.overflowImportance;
		speedTolerenceDecrement = enemy.speedTolerenceDecrement;
		addNumber = enemy.addNumber;

		// bossEnemy is set only for enemy type 3, and a non-null bossEnemy is what switches Update
		// and both handlers into boss mode.
		if (enemy.GetEnemyType () == 3) {
				bossEnemy = transform.parent.GetComponent<BossEnemy> ();
			}
	}
	
	/// <summary>
	/// Returns 0 without scoring when enemy is null. Otherwise it adds +1 per cell set in both
	/// grids plus partial credit, takes off a tiered overflow penalty, pixel-count penalties and
	/// 3000 for too many strokes, multiplies by percentageMultiplier and clamps at 0. Every
	/// threshold is read from enemy, so callers must set the enemy's fields before each call.
	/// </summary>
	float compare(Symbol baseSymbol, Symbol inputSymbol) {
	
		float result = 0;
		float score = 0;
		float missFin = 0;
		float missTemp = 0;
		float inputSymbolNumberPixelActive = 0;
		float baseSymbolNumberPixelActive = 0;
		// Each side of the search box around a missed pixel reaches at most this many cells.
		float maximumTempBeforeStopChecking = 5;
		bool wasEquals = false;

		string filter = string.Empty;
				bool miss = false;

				if (enemy != null) {
			if (baseSymbol != null) {

						for (int i = 0; i < baseSymbol.pixelList.Length; i++) {


								bool penaltyTemp = true;


								// A missRatioTolerence of 8 switches to a looser threshold of 50
								// plus a per-miss score deduction applied later, and is put back
								// for the next comparison.
								if (enemy.missRatioTolerence == 8) {

										
										wasEquals = true;
										enemy.missRatioTolerence = 50;
								}

								if (
								(baseSymbol.pixelList [i] == 1) &&
								(inputSymbol.pixelList [i] == 1)) {
										score++;
								}

								if (baseSymbol.pixelList [i] == 1) {

									baseSymbolNumberPixelActive++;
								}

								// The count of drawn pixels feeds the too-many and too-few pixel
								// penalties after the loop.
								if (inputSymbol.pixelList[i] == 1) {

									inputSymbolNumberPixelActive++;
								}

								// Upper bound inclusive: with speedTolerenceDecrement 1 and
								// missImportance 2, base values 2 and 3 earn 1.0 and about 0.83.
								if (
								(baseSymbol.pixelList [i] > 1) &&
								(baseSymbol.pixelList [i] <= 1 + enemy.speedTolerenceDecrement * enemy.missImportance) &&
								(inputSymbol.pixelList [i] == 1)
						) {
										score += 1 / ((float)baseSymbol.pixelList [i]) + 0.5f;
								}




				
								// Input on a base cell above the band counts toward missFin, which
								// is scaled by tier after the loop.
								if (
								(baseSymbol.pixelList [i] > 1 + enemy.speedTolerenceDecrement * enemy.missImportance) &&
								(inputSymbol.pixelList [i] == 1)
						) {
										missFin++;
								}



								// A missed base pixel gets a box reaching up to five cells in each
								// direction, clipped at the grid edges. The miss is forgiven if
								// any drawn cell in the box sits on a base value from 0 to 1 +
								// speedTolerenceDecrement × tempDep, where tempDep is that cell's
								// grid index.
								if (
								(inputSymbol.pixelList [i] == 0) &&
								(baseSymbol.pixelList [i] == 1)
						) {
										int tempDep;
										int boxEnd;
										int tempRight;
										int tempUp;
										int stepsRight;
										int stepsLeft;
										tempDep = i;
										int dep = i - 1;
										boxEnd=0;
										tempRight=0;
										tempUp=0;
										stepsRight=0;
										stepsLeft=0;
										tempDep = 0;

										// stepsLeft ends as the column capped at 5, stopping
										// before the walk wraps to the previous row: column 3
										// gives 3, column 8 gives 5.
										for (; dep % Symbol.size != Symbol.size - 1 && tempDep < maximumTempBeforeStopChecking; tempDep ++,dep--) {
									
										}
										stepsLeft = tempDep;
										dep = i + 1;
										tempDep = 0;
										// stepsRight counts free columns to the right, capped at
										// 5, and tempRight is the box's rightmost column: for
										// column 3 in a wide grid, 8.
										for (; dep % Symbol.size != 0 && tempDep < maximumTempBeforeStopChecking; tempDep ++,dep++) {

										}
										tempRight = (dep-1) % Symbol.size;
										stepsRight = tempDep;

										dep = i - Symbol.size;
										tempDep = 0;
					
										// tempUp is the number of rows above, capped at 5; the
										// downward walk stops after 5 rows or near the grid's end.
										for (; dep >= 0 && tempDep < maximumTempBeforeStopChecking; tempDep ++,dep-=Symbol.size) {

										}
										tempUp = tempDep;
										dep = i + Symbol.size;
										tempDep = 0;
								
										for (; dep < Symbol.size * Symbol.size - 1 && tempDep < maximumTempBeforeStopChecking; tempDep ++,dep+=Symbol.size) {

										}
										// boxEnd is the bottom-right corner, i + Symbol.size ×
										// rowsBelow + stepsRight.
										boxEnd = dep-Symbol.size+ stepsRight;

										int tempSpace =0;
										tempDep =0;

										// Scans row by row from the top-left corner: the inner
										// loop runs to column tempRight, then tempSpace moves down
										// a row, skipping indexes below 1 and stopping before
										// boxEnd. With Symbol.size 20, pixel 123 (row 6, column 3)
										// scans from index 20 toward boxEnd 228, covering rows 1
										// to 11, columns 0 to 8.
										for(tempDep = i-Symbol.size*tempUp - stepsLeft; tempDep < boxEnd; ) {
								
								
												for(;tempDep % Symbol.size <= tempRight && tempDep < boxEnd; tempDep++) {
					
													if(tempDep > 0 && baseSymbol.pixelList[tempDep] <= 1 + enemy.speedTolerenceDecrement*tempDep
									&& inputSymbol.pixelList[tempDep] == 1
									&& baseSymbol.pixelList[tempDep] >= 0 )
												{

														penaltyTemp = false;
												}		
											}
														
												tempSpace += Symbol.size;
												tempDep = i-Symbol.size*tempUp - stepsLeft + tempSpace;
							
										}

										miss = true;

										if (penaltyTemp) {

												missTemp++;
										}

								}
						}
			
				}




				// missFin of 8 becomes 2, 15 becomes 7.5, 35 becomes 105, and above 60 each cell
				// costs 48.
				if (missFin > 0 && missFin <= 10) {
						
						missFin *= 0.25f;
						
				} 
				else if (missFin > 10 && missFin <= 20) {
						
						missFin *= 0.5f;	
						
						
				} 
				else if (missFin > 20 && missFin <= 30) {
						
						missFin *= 1;	
						
						
				} 
				else if (missFin > 30 && missFin <= 40) {
						
						missFin *= 3;	
						
						
				} 
				else if (missFin >40 && missFin <= 50) {
						
						missFin *= 12;	
						
						
				} 
				else if (missFin > 50 && missFin <= 60) {
						
						missFin *= 25;	
						
						
				} 
				else if (missFin > 60) {
						
						missFin *= 48;	
						
						
				}



				// The -3000 replaces the score, but the later deductions still apply before the
				// clamp.
				if (missTemp > enemy.missRatioTolerence) {

					score = -3000;
				}

				// Each input pixel above maximumPixelBeforePenalty or below addNumber adds 100 to
				// missFin after the tier scaling: 63 pixels against a maximum of 60 add 300.
				if (inputSymbolNumberPixelActive > enemy.maximumPixelBeforePenalty) {
				
						missFin += (inputSymbolNumberPixelActive-enemy.maximumPixelBeforePenalty)*100;
						
				}

				if (inputSymbolNumberPixelActive < enemy.addNumber) {

					missFin += (enemy.addNumber-inputSymbolNumberPixelActive)*100;

				}

				if (wasEquals) {
								score -= missTemp*0.8f;
								enemy.missRatioTolerence = 8;
						}

		// DrawingController resets currentNumberOfStrokes only after onDrawEnd returns, so here it
		// includes every stroke of the drawing.
		if (Game.currentNumberOfStrokes > enemy.numberOfStrokesMax) {

			score -= 3000;
		}

				// Penalties come off before the multiplier, so it scales them too: score 100,
				// missFin 20 and multiplier 0.5 give 40.
				score -= missFin;
				score *= enemy.percentageMultiplier;

				if (score < 0)
						score = 0;

				if (enemy.transform.FindChild ("Label") != null)
						enemy.transform.FindChild ("Label").GetComponent<TextMesh> ().text = score.ToString ();
				}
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

		int symbolIndex;
	
		// A regular enemy's target is built once and thickened with growLine; while customTexture
		// and currentTexture are both set, a Symbol is rebuilt from customTexture each frame
		// without growLine.
		if (bossEnemy == null) {

			if (symbolTexture == null) {
				symbolTexture = enemy.currentTexture;
				symbol = new Symbol (symbolTexture);
				symbol.growLine (enemy.speedTolerenceDecrement);
			}
			if (enemy.customTexture != null && enemy.currentTexture) {
				symbolTexture = enemy.customTexture;
				symbol = new Symbol (symbolTexture);
			}

		} else {
				
						// Children are only counted: child k uses symbolTexturesPhaseN[k], so each
						// texture array needs at least as many entries as its phase has children.
						// growLine(1) matches the speedTolerenceDecrement of 1 that the handlers
						// set.
						if (firstBossUpdate == false) {
				        symbolIndex = 0;
								foreach (Transform child in bossEnemy.symbolsPhase1) {
										
										symbolTexture = bossEnemy.symbolTexturesPhase1 [symbolIndex];
										symbolsBossList1.Add (new Symbol (symbolTexture));
										symbolsBossList1 [symbolIndex].growLine (1);
										symbolIndex++;
								}
				        symbolIndex = 0;
				
								foreach (Transform child in bossEnemy.symbolsPhase2) {
				
										symbolTexture = bossEnemy.symbolTexturesPhase2 [symbolIndex];
										symbolsBossList2.Add (new Symbol (symbolTexture));
										symbolsBossList2 [symbolIndex].growLine (1);
										symbolIndex++;
								}
				        symbolIndex = 0;
								foreach (Transform child in bossEnemy.symbolsPhase3) {
				
										symbolTexture = bossEnemy.symbolTexturesPhase3 [symbolIndex];
										symbolsBossList3.Add (new Symbol (symbolTexture));
										symbolsBossList3 [symbolIndex].growLine (1);
										symbolIndex++;
								}
								firstBossUpdate = true;
						}
				}

	
	}
	
	
	void LateUpdate() {
		
		
		
		if (Input.GetMouseButtonUp(1)) {
			
		}
	}
	
	void onLineEnd(Symbol inputSymbol) {

		float score = 0;
		int symbolIndex = 0;
		float tempscore;
		bool forceSucess = false;
		
		
		// Only the current phase is scored, and entries whose phase score is -1 are skipped. The
		// rest have their tuning copied into enemy before compare, and the best score, starting
		// from 0, is kept. Enemy keeps the last scored symbol's tuning afterwards.
		if (bossEnemy != null) {
				if (bossEnemy.currentPhase == 1) {
						foreach (Transform child in bossEnemy.symbolsPhase1) {
				
							if (bossEnemy.scorePhase1 [symbolIndex] != -1) {

													enemy.missImportance = bossEnemy.symbolOverFlowBornePhase1 [symbolIndex];
													enemy.overflowImportance = bossEnemy.symbolLimitBeforeFailPhase1 [symbolIndex];
													enemy.speedTolerenceDecrement = 1;
													enemy.percentageMultiplier = bossEnemy.percentageMultiplierPhase1 [symbolIndex];
													enemy.maximumPixelBeforePenalty = bossEnemy.maximumPixelBeforePenaltyPhase1[symbolIndex];
													enemy.addNumber = bossEnemy.minimumPixelBeforeFailPhase1 [symbolIndex];
													enemy.missRatioTolerence = bossEnemy.missRatioTolerencePhase1[symbolIndex];
													enemy.numberOfStrokesMax = bossEnemy.numberOfStrokesMaxPhase1[symbolIndex];
													tempscore = compare (symbolsBossList1 [symbolIndex], inputSymbol);
													if (tempscore > score)
															score = tempscore;
											}
											symbolIndex++;
									}
							}
				if (bossEnemy.currentPhase == 2) {
						foreach (Transform child in bossEnemy.symbolsPhase2) {
								
								if (bossEnemy.scorePhase2 [symbolIndex] != -1) {

											enemy.missImportance = bossEnemy.symbolOverFlowBornePhase2 [symbolIndex];
											enemy.overflowImportance = bossEnemy.symbolLimitBeforeFailPhase2 [symbolIndex];
											enemy.speedTolerenceDecrement = 1;
											enemy.percentageMultiplier = bossEnemy.percentageMultiplierPhase2 [symbolIndex];
											enemy.maximumPixelBeforePenalty = bossEnemy.maximumPixelBeforePenaltyPhase2[symbolIndex];
											enemy.addNumber = bossEnemy.minimumPixelBeforeFailPhase2 [symbolIndex];
											enemy.missRatioTolerence = bossEnemy.missRatioTolerencePhase2[symbolIndex];
											enemy.numberOfStrokesMax = bossEnemy.numberOfStrokesMaxPhase2[symbolIndex];
											tempscore = compare (symbolsBossList2 [symbolIndex], inputSymbol);
											
													if (tempscore > score)
															score = tempscore;
								}
							symbolIndex++;
							}
					}
				if (bossEnemy.currentPhase == 3) {
						foreach (Transform child in bossEnemy.symbolsPhase3) {
				
						if (bossEnemy.scorePhase3 [symbolIndex] != -1) {

											enemy.missImportance = bossEnemy.symbolOverFlowBornePhase3 [symbolIndex];
											enemy.overflowImportance = bossEnemy.symbolLimitBeforeFailPhase3 [symbolIndex];
											enemy.speedTolerenceDecrement = 1;
											enemy.percentageMultiplier = bossEnemy.percentageMultiplierPhase3 [symbolIndex];
											enemy.maximumPixelBeforePenalty = bossEnemy.maximumPixelBeforePenaltyPhase3[symbolIndex];
											enemy.addNumber = bossEnemy.minimumPixelBeforeFailPhase3 [symbolIndex];
											enemy.missRatioTolerence = bossEnemy.missRatioTolerencePhase3[symbolIndex];
											enemy.numberOfStrokesMax = bossEnemy.numberOfStrokesMaxPhase3[symbolIndex];
											tempscore = compare (symbolsBossList3 [symbolIndex], inputSymbol);
											
													if (tempscore > score)
															score = tempscore;
								}
										symbolIndex++;
								}
				}

		}
		else if (enemy != null && enemy.hidden) {

			score = 0;

		}
			else
			score = compare(symbol,inputSymbol);
		
		// Reaching successNeeded on one stroke sets forceValidate, which DrawingController acts on
		// later in the same MouseControl call.
		if (score >= enemy.successNeeded){
			drawingController.forceValidate = true;
		}
		
		
	}
	
	void onDrawEnd(Symbol inputSymbol) {
			
		// Because compare never returns below 0, the first compared boss symbol is always chosen.
		// If every entry is -1, choisie stays -1 and the score stays below any finite
		// successNeeded.
		float score = float.NegativeInfinity;
		int symbolIndex = 0;
		float tempscore = 0;
		int choisie = -1;

		if (bossEnemy != null) {
				if (bossEnemy.currentPhase == 1) {
						foreach (Transform child in bossEnemy.symbolsPhase1) {
								if (bossEnemy.scorePhase1 [symbolIndex] != -1) {

													enemy.missImportance = bossEnemy.symbolOverFlowBornePhase1 [symbolIndex];
													enemy.overflowImportance = bossEnemy.symbolLimitBeforeFailPhase1 [symbolIndex];
													enemy.speedTolerenceDecrement = 1;
													enemy.percentageMultiplier = bossEnemy.percentageMultiplierPhase1 [symbolIndex];
													enemy.maximumPixelBeforePenalty = bossEnemy.maximumPixelBeforePenaltyPhase1[symbolIndex];
													enemy.addNumber = bossEnemy.minimumPixelBeforeFailPhase1 [symbolIndex];
													enemy.missRatioTolerence = bossEnemy.missRatioTolerencePhase1[symbolIndex];
													enemy.numberOfStrokesMax = bossEnemy.numberOfStrokesMaxPhase1[symbolIndex];
													tempscore = compare (symbolsBossList1 [symbolIndex], inputSymbol);
													if (tempscore > score){
															score = tempscore;
														choisie = symbolIndex;
												}
											}
											symbolIndex++;
									}
							}
				if (bossEnemy.currentPhase == 2) {
						foreach (Transform child in bossEnemy.symbolsPhase2) {
								
								if (bossEnemy.scorePhase2 [symbolIndex] != -1) {

											enemy.missImportance = bossEnemy.symbolOverFlowBornePhase2 [symbolIndex];
											enemy.overflowImportance = bossEnemy.symbolLimitBeforeFailPhase2 [symbolIndex];
											enemy.speedTolerenceDecrement = 1;
											enemy.percentageMultiplier = bossEnemy.percentageMultiplierPhase2 [symbolIndex];
											enemy.maximumPixelBeforePenalty = bossEnemy.maximumPixelBeforePenaltyPhase2[symbolIndex];
											enemy.addNumber = bossEnemy.minimumPixelBeforeFailPhase2 [symbolIndex];
											enemy.missRatioTolerence = bossEnemy.missRatioTolerencePhase2[symbolIndex];
											enemy.numberOfStrokesMax = bossEnemy.numberOfStrokesMaxPhase2[symbolIndex];
											tempscore = compare (symbolsBossList2 [symbolIndex], inputSymbol);
													if (tempscore > score){
															score = tempscore;
													   	choisie = symbolIndex;
												}
											}
											symbolIndex++;
									}
							}
				if (bossEnemy.currentPhase == 3) {
						foreach (Transform child in bossEnemy.symbolsPhase3) {
								
								if (bossEnemy.scorePhase3 [symbolIndex] != -1) {

											enemy.missImportance = bossEnemy.symbolOverFlowBornePhase3 [symbolIndex];
											enemy.overflowImportance = bossEnemy.symbolLimitBeforeFailPhase3 [symbolIndex];
											enemy.speedTolerenceDecrement = 1;
											enemy.percentageMultiplier = bossEnemy.percentageMultiplierPhase3 [symbolIndex];
											enemy.maximumPixelBeforePenalty = bossEnemy.maximumPixelBeforePenaltyPhase3[symbolIndex];
											enemy.addNumber = bossEnemy.minimumPixelBeforeFailPhase3 [symbolIndex];
											enemy.missRatioTolerence = bossEnemy.missRatioTolerencePhase3[symbolIndex];
											enemy.numberOfStrokesMax = bossEnemy.numberOfStrokesMaxPhase3[symbolIndex];
											tempscore = compare (symbolsBossList3 [symbolIndex], inputSymbol);
												if (tempscore > score){
														score = tempscore;
													   	choisie = symbolIndex;
												}

											}
											symbolIndex++;
									}
							}

		}
		else if (enemy.hidden) {
			
			score = 0;
			
		}
		else 
				score = compare(symbol,inputSymbol);
		
		// On success, a chosen boss symbol's slot in the current phase receives the score;
		// otherwise the score goes to enemy.scoreDrawing.
		if (score >= enemy.successNeeded){
			
		
		if (choisie != -1) {
		if (bossEnemy.currentPhase == 1) {
				bossEnemy.scorePhase1[choisie] = score;
				}
		if (bossEnemy.currentPhase == 2) {
				bossEnemy.scorePhase2[choisie] = score;
			}
		if (bossEnemy.currentPhase == 3) {
				bossEnemy.scorePhase3[choisie] = score;
			}
		}
			else
			enemy.scoreDrawing = score;
			
		}		
		else {

			// On failure with a chosen boss symbol, every non -1 entry of the current phase is set
			// to 1; with no choice, the enemy records 1.
			if (choisie != -1) {
				symbolIndex = 0;
			if (bossEnemy.currentPhase == 1) {
					// Enumerates a ToArray copy while writing by index into the original list.
					foreach (float score2 in bossEnemy.scorePhase1.ToArray()) {
								if (bossEnemy.scorePhase1[symbolIndex] != -1) {
									bossEnemy.scorePhase1[symbolIndex] = 1;
									}
							symbolIndex++;
							}
					}
			if (bossEnemy.currentPhase == 2) {
					foreach (float score3 in bossEnemy.scorePhase2.ToArray()) {

							if (bossEnemy.scorePhase2[symbolIndex] != -1) {
									bossEnemy.scorePhase2[symbolIndex] = 1;
									}
							symbolIndex++;
							}
					}
			if (bossEnemy.currentPhase == 3) {
					foreach (float score5 in bossEnemy.scorePhase3.ToArray()) {
							if (bossEnemy.scorePhase3[symbolIndex] != -1) {
									bossEnemy.scorePhase3[symbolIndex] = 1;
									}
							symbolIndex++;
							}

				}
		}
		else
			enemy.scoreDrawing = 1;
		}
		
		// The pen drawing is cleared after every drawing, pass or fail.
		pencilCam.ClearAllDraw();
		
	}
	
	void debugEnemyChangeStateDelay() {
		
		enemy.ChangeState(Enemy.stateMachine.Death);
	}

	/// <summary>
	/// The events are static, so the handlers are removed again in OnDisable.
	/// </summary>
	void OnEnable() { 
		DrawingController.onLineEnd += onLineEnd;
		DrawingController.onDrawEnd += onDrawEnd;
		
	}
	
	void OnDisable() { 
		DrawingController.onLineEnd -= onLineEnd;
		DrawingController.onDrawEnd -= onDrawEnd;
	}

}
