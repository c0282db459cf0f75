/*
 * Shows one frame of a sprite sheet on this object's material. Awake scales the texture to one
 * cell, and GoToFrame sets the texture offset to the chosen cell.
 */
using UnityEngine;

public class SymbolFramePicker : MonoBehaviour
{
    private int index = 2;
    public int colCount;
    public int rowCount;

    private float frameWidth;
    private float frameHeight;

    private float offsetX;
    private float offsetY;

    private GameObject childPlane;

    private void Awake()
    {
        childPlane = gameObject;
        frameWidth = 1f/colCount;
        frameHeight = 1f/rowCount;
        childPlane.renderer.material.mainTextureScale = new Vector2(frameWidth,
            frameHeight);
    }

    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }

    public void GoToFrameAndStop2(int frame)
    {
        GoToFrame(frame);
    }

    private void GoToFrame(int frame)
    {
        // Frames count from 1, left to right, top row first. Example with colCount 4 and rowCount
        // 2: frame 6 gives column 2, row (6 - 2) / 4 = 1, zero-based column 1, and texture row 2 -
        // 1 - 1 = 0, so the offset is (0.25, 0).
        var currentCol = frame%colCount;
        float currentRow = 0;
        if (currentCol == 0)
            currentCol = colCount;
        currentRow = (frame - currentCol)/colCount;
        currentCol = currentCol - 1;
        currentRow = (rowCount - currentRow) - 1;
        offsetX = currentCol*frameWidth;
        offsetY = currentRow*frameHeight;
        childPlane.renderer.material.mainTextureOffset = new Vector2(offsetX,
            offsetY);
    }
}
