/*
 * Handles freehand drawing and the score and lives readouts. Start looks up the GUIText objects
 * named Score and Lives, and Update copies Game.m_score and Game.lives into them every frame.
 * While drawNow is set, the left mouse button spawns a pencil child that follows the cursor.
 * ClearAllDraw destroys every child of this object, which removes those pencils.
 */
using UnityEngine;

public class VisualDraw : MonoBehaviour
{
    public GameObject pencilInstance; //used for testing to draw
    public Texture2D[] symbols; //symbols to compare with

    //enemies stats
    //UI
	public int[] symbolsScore;
	public float[] symbolsTimer;
	public float[] symbolsOverflowBorne;
	public float[] symbolsMissRatioTolerence;
	public float[] symbolsLimitBeforeFail;
	public float[] symbolsPercentageMultiplier;
	public float[] symbolsMaximumPixelBeforePenalty;
	public int[] symbolsMinimumPixelBeforeFail;
	public int[] symbolsSpeedTolerenceDecrement;
	public int[] symbolsNumberOfStrokesMax;
    public int perfectNeeded = 75;
    public int goodNeeded = 40;
	public GameObject[] feedback;

	public bool drawNow;


    private GameObject currentPencil;

    private GUIText guiScore;
    private GUIText guiLives;

    // Use this for initialization
    void Start()
    {
        if (GameObject.Find("Score") != null)
        {
            guiScore = GameObject.Find("Score").GetComponent<GUIText>();
        }
        if (GameObject.Find("Lives") != null)
        {
            guiLives = GameObject.Find("Lives").GetComponent<GUIText>();
        }
    }
    void Update()
    {
        if (drawNow)
        {
            DrawingInputMouse();
        }
        if (guiScore != null)
        {
            guiScore.text = Game.m_score.ToString();
        }
        if (guiLives != null)
        {
            // Lives are always shown against a fixed maximum of 5.
            guiLives.text = "Lives : " + Game.lives + " / 5";
        }
    }

    /// <summary>
    /// This method looks for mouse buttons being held down and starts creating the trail.
    /// </summary>
    void DrawingInputMouse()
    {
        //starts the trail when the mouse button is pressed
        if (Input.GetMouseButtonDown(0))
        {
            // Each press starts a new pencil, parented here so that ClearAllDraw removes it.
            currentPencil = (GameObject)Instantiate(pencilInstance);
            currentPencil.transform.parent = transform;
        }
        if (Input.GetMouseButton(0))
        {
            if (currentPencil != null)
            {
                // The camera on this object turns the cursor into a point 10 units in front of it.
                // The trail time is set to infinity so the stroke never fades.
                currentPencil.transform.position = camera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));
                if (currentPencil.GetComponent<TrailRenderer>().time != float.PositiveInfinity)
                {
                    currentPencil.GetComponent<TrailRenderer>().time = float.PositiveInfinity;
                }
            }
        }
    }

    void DrawingInputTouch()
    {
    }

    public void ClearAllDraw()
    {
        foreach (Transform child in transform)
        {
            Destroy(child.gameObject);
        }
    }
}
