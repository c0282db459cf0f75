/*
 * Turns mouse input into strokes and drawings and announces them through three static events.
 * MouseControl runs only while PencilCam's drawNow is set: a press plus a move of over half a
 * pixel starts a drawing, held frames add points, and each release converts the path and raises
 * onLineEnd. A drawing ends 0.4 seconds after the last release with no new press, after the second
 * stroke, or when forceValidate is set.
 */
using UnityEngine;
using System.Collections.Generic;

public class DrawingController : MonoBehaviour {

	public delegate void LineEnd(Symbol symbol);
	public delegate void DrawEnd(Symbol symbol);
	public delegate void DrawValidate(Symbol symbol);

	public static event LineEnd onLineEnd;
	public static event DrawEnd onDrawEnd;
	public static event DrawValidate testDrawValidate;	

	private static float DRAWING_END_DELAY = 0.4f;
						

	Symbol inputSymbol;
	public List<Vector2> inputPath;
	private float drawingStartTime = float.NegativeInfinity;
	private float lineEndTime = float.NegativeInfinity;
	private bool startTrait = false;
	private Vector2 originalPosition;
	private bool allowTimerCount;
	public bool forceValidate = false;

	SymbolEditor symbolEditor;
	VisualDraw pencilCam;
	Symbol symbol;

	int movementCount;

	public void Start() {
		symbolEditor = transform.GetComponent<SymbolEditor>();
		pencilCam = GameObject.Find("PencilCam").GetComponent<VisualDraw>();
	}

	bool isDrawing() {

		// drawingStartTime is negative infinity before the first drawing and 0 after each one
		// ends.
		return drawingStartTime > 0;
	}
	
	void Update() {
	
	
			if (pencilCam.drawNow) {


						MouseControl ();


			}

	}
	
	void MouseControl() {
	
	
		if (Input.GetMouseButtonDown (0)) {
	
				if (!isDrawing())
				{
						originalPosition.x = Input.mousePosition.x;
						originalPosition.y = Input.mousePosition.y;
				}
		}




			// An originalPosition of -1, set by a release while not drawing, means no press is
			// pending.
			if (originalPosition.x != -1 && originalPosition.y != -1 && Input.GetMouseButton(0)) {

						if (Input.mousePosition.x - originalPosition.x < -0.5f ||
								Input.mousePosition.y - originalPosition.y < -0.5f ||
								Input.mousePosition.x - originalPosition.x > 0.5f ||
								Input.mousePosition.y - originalPosition.y > 0.5f) {
								if (!isDrawing () && !startTrait) {
						startTrait = true;



							drawingStartTime = Time.time;
							symbol = new Symbol ();
				}

			}

		}

		if (Input.GetMouseButtonUp (0)) {

						if (!isDrawing()) {
				originalPosition.x = -1;
				originalPosition.y = -1;
				}
		}


		if(isDrawing()) {
			
			// A new press pauses the end timer until this stroke is released.
			if (Input.GetMouseButtonDown(0)) {
				
				allowTimerCount = false;
				
			}

	
			if(Input.GetMouseButton(0)) {




				
				
				Path.addPoint(inputPath, Input.mousePosition);
			}
			
			
			if(Input.GetMouseButtonUp(0)) {


				movementCount++;
				allowTimerCount = true;
				startTrait = false;


				Game.currentNumberOfStrokes++;

 						// The first stroke normalizes fresh and later ones reuse its parameters;
 						// the pixel list is rebuilt only when onLineEnd has listeners, and
 						// onDrawEnd receives this same symbol.
 						if(onLineEnd != null) {
													symbol.pixelList = Path.pathToList((lineEndTime < 0) ? Path.Normalize(inputPath) : Path.NormalizeWithPreviousParameters(inputPath));
									inputPath.Clear();
									onLineEnd(symbol);
													
					}
				
				lineEndTime = Time.time;
			}

			if(movementCount == 2) {

					forceValidate = true;
				}

			// The stroke count is reset only after the handlers run, so compare can still read it.
			if((lineEndTime > 0 && Time.time - lineEndTime > DRAWING_END_DELAY && allowTimerCount) || forceValidate) {
				movementCount =0;
				forceValidate = false;
				
				inputPath.Clear();
				Path.usePreviousNormalizationParameters = false;
				Path.allPoints.Clear();
				Path.allPointsScaled.Clear();
	

					lineEndTime =  float.NegativeInfinity;
										
					if(onDrawEnd != null) {
						onDrawEnd(symbol);
					}
					if(testDrawValidate != null) {
						testDrawValidate(symbol);
					}

					Game.currentNumberOfStrokes = 0;
				
				drawingStartTime = 0;
			}
		}
	}
}
