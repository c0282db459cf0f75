using UnityEngine;
using System.Collections.Generic;



/// <summary>
/// Static helpers that turn a drawn point list into a Symbol.size square grid; the static point
/// lists carry state from one Normalize call into the next.
/// </summary>
public class Path : MonoBehaviour {
	

    private static int RESAMPLE_POINT_COUNT = 128;
    public static bool usePreviousNormalizationParameters = false;
    private static float scalePreviousNormalizationParamters;
    private static Rect translatePreviousNormalizationParamters;

    public static List<Vector2> allPoints = new List<Vector2>();
    public static List<Vector2> allPointsScaled = new List<Vector2>();

    /// <summary>
    /// Adds new point to the given path. Probably shouldn't be used.
    /// </summary>
    /// <param name="path">The path to add to </param>
    /// <param name="point">The point to add</param>
    public static void addPoint(List<Vector2> path, Vector2 point)
    {
        path.Add(new Vector2(point.x, point.y));
    }


    /// <summary>
    /// Normalizes the given path's points to have the same scale and offset as the previously normalized path.
    /// </summary>
    /// <param name="path">The path to normalize.</param>
    /// <returns>The normalized path, whose points are now its normal.</returns>
    public static List<Vector2> NormalizeWithPreviousParameters(List<Vector2> path)
    {
        usePreviousNormalizationParameters = true;
        return Normalize(path);
    }



    /// <summary>
    /// Normalizes the given path's points to be uniform and of constant scale and offset.
    /// </summary>
    /// <param name="path">The path to normalize.</param>
    /// <returns>The normalized path, whose points are now its normal.</returns>
    public static List<Vector2> Normalize(List<Vector2> path)
    {

        //Create a working copy of the given list
        List<Vector2> rv = new List<Vector2>(path);


        //Normalize the path
        rv = Resample(rv);
        debugPrintPath(rv, Color.red);
        rv = Scale(rv, Symbol.size);
        debugPrintPath(rv, Color.green);
        rv = Translate(rv);
        debugPrintPath(rv, Color.blue);


		for (int pointIndex = 0; pointIndex < rv.Count; pointIndex++)
			rv[pointIndex] = new Vector2(Mathf.RoundToInt(rv[pointIndex].x), Mathf.RoundToInt(rv[pointIndex].y));





        return rv;
    }



    public static void debugPrintPath(List<Vector2> path, Color color)
    {
        string debug = string.Empty;
        for (int pointIndex = 1; pointIndex < path.Count; pointIndex++)
        {
            Debug.DrawLine(path[pointIndex - 1], path[pointIndex], color, 99);
            debug += (int) path[pointIndex].x + ", " + (int) path[pointIndex].y + "\n";
        }
    }
    /// <summary>
    /// Returns a uniformly resampled path, in terms of points.
    /// </summary>
    /// <param name="path">The path to resample.</param>
    /// <returns>The resampled path.</returns>
    public static List<Vector2> Resample(List<Vector2> path)
    {

        // The interval spreads RESAMPLE_POINT_COUNT points over the whole length, for example a
        // 254 unit stroke gives 2 units between points; a path of one point gives zero length and
        // a zero interval.
        float interval = getLength(path) / (RESAMPLE_POINT_COUNT - 1);
        float dist = 0;
        List<Vector2> rv = new List<Vector2>();

        //always include the first point
        rv.Add(path[0]);
        // Every resampled point is also appended to allPoints, which is never cleared here, so
        // Scale and Translate see the points of all strokes resampled so far.
        allPoints.Add(path[0]);


        for (int currentPointIndex = 1; currentPointIndex < path.Count; ++currentPointIndex)
        {

            Vector2 current = path[currentPointIndex];
            Vector2 prev = path[currentPointIndex - 1];
            float d = Vector2.Distance(prev, current);

            // Both sides of this test are distances, so an interpolated point always lies on the
            // segment from prev to current.
            if (dist + d >= interval)
            {
                /////////////////////////////////////////////////////////////////////////////////////////
                /// Create a new point along the line ////////
                /////////////////////////////////////////////////////////////////////////////////////////

                float x = prev.x + ((interval - dist) / d) * (current.x - prev.x);
                float y = prev.y + ((interval - dist) / d) * (current.y - prev.y);
                Vector2 interpolatedPoint = new Vector2(x, y);

                //add to path
                rv.Add(interpolatedPoint);
                allPoints.Add(interpolatedPoint);
                // Inserting the new point into the caller's list makes it the prev of the next
                // pass, so long segments are cut several times; the caller's path grows as a side
                // effect.
                path.Insert(currentPointIndex, interpolatedPoint);


                dist = 0;
            }
            else dist += d;
        }

        // Float rounding can leave the last sample short, so the final input point is added only
        // when exactly one point is missing.
        if (rv.Count == RESAMPLE_POINT_COUNT - 1)
        {
            Vector2 p = path[path.Count - 1];
            rv.Add(new Vector2(p.x, p.y));
            allPoints.Add(new Vector2(p.x, p.y));
        }
        return rv;
    }

    /// <summary>
    /// Returns a path scaled to the given size.
    /// </summary>
    /// <param name="path">The path to scale.</param>
    /// <param name="size">The size setting for the scale method</param>
    /// <returns>The scaled path.</returns>
    public static List<Vector2> Scale(List<Vector2> path, int size)
    {

        float max;
        List<Vector2> rv = new List<Vector2>();

        //Set max and get the bounding box, then uniformly scale it using the max dimension
        Rect boundingBox = getBounds(allPoints);
        max = Mathf.Max(boundingBox.width, boundingBox.height);
        // Stored for NormalizeWithPreviousParameters, but Scale always recomputes max.
        scalePreviousNormalizationParamters = max;



        allPointsScaled.Clear();
        for (int pointIndex = 0; pointIndex < allPoints.Count; ++pointIndex)
        {
            // Maps the shared square box width onto 0 to size-1, for example a width of 94 with
            // size 48 multiplies by 0.5; a single point gives max 0 and a division by zero.
            allPointsScaled.Add(new Vector2((allPoints[pointIndex].x * (size - 1)) / max, (allPoints[pointIndex].y * (size - 1)) / max));
        }



        //Create various values, then scale the path
        for (int pointIndex = 0; pointIndex < path.Count; ++pointIndex)
        {

            Vector2 point = path[pointIndex];
            float newY = ((point.y * (size - 1)) / max);
            float newX = ((point.x * (size - 1)) / max);
            rv.Add(new Vector2(newX, newY));
        }
        return rv;
    }

    /// <summary>
    /// Translates the scaled points so that their bounding box starts at (0,0).
    /// </summary>
    /// <param name="path">The path to center.</param>
    /// <returns>The translated points.</returns>
    public static List<Vector2> Translate(List<Vector2> path)
    {

        //Calculate the distance to translate to (0,0), and translate
        Rect box;
        // The translation uses allPointsScaled, so the returned list holds the points of every
        // stroke and not only the path given.
        box = getBounds(allPointsScaled);
        translatePreviousNormalizationParamters = box;


        List<Vector2> rv = new List<Vector2>();


        for (int pointIndex = 0; pointIndex < allPointsScaled.Count; ++pointIndex)
        {
            // Subtracting the center and adding half the width moves the square box's minimum
            // corner to 0.
            float newX = allPointsScaled[pointIndex].x - box.center.x + box.width / 2;
            float newY = allPointsScaled[pointIndex].y - box.center.y + box.height / 2;
            rv.Add(new Vector2(newX, newY));
        }


        return rv;
    }

    /// <summary>
    /// Returns the square bounding box of the given path.
    /// </summary>
    /// <param name="path">The path to compute the bounds of.</param>
    /// <returns>The square bounding box of the path.</returns>
    public static Rect getBounds(List<Vector2> path)
    {

		//Get all points
        float minX = Mathf.Infinity;
        // Starting at infinity lets the first point set all four limits; an empty list leaves them
        // infinite.
        float maxX = -Mathf.Infinity;
        float minY = Mathf.Infinity;
        float maxY = -Mathf.Infinity;

        for (int pointIndex = 0; pointIndex < path.Count; ++pointIndex)
        {

            Vector2 point = path[pointIndex];

            if (point.x < minX)
                minX = point.x;
            if (point.x > maxX)
                maxX = point.x;
            if (point.y < minY)
                minY = point.y;
            if (point.y > maxY)
                maxY = point.y;
        }

        drawRectangle(new Vector2(minX, minY), new Vector2(maxX, maxY), Color.white);

        //Force the rect to be square
        if (maxX - minX > maxY - minY)
        {
            float padding = ((maxX - minX) - (maxY - minY)) / 2;
            maxY += padding;
            minY -= padding;
        }
        else
        {
            float padding = ((maxY - minY) - (maxX - minX)) / 2;
            maxX += padding;
            minX -= padding;
        }



        Rect rv = new Rect(minX, minY, maxX - minX, maxY - minY);
        return rv;
    }


    public static void drawRectangle(Vector2 topLeft, Vector2 bottomRight, Color color)
    {
        Debug.DrawLine(new Vector2(topLeft.x, topLeft.y), new Vector2(bottomRight.x, topLeft.y), color, 20);
        Debug.DrawLine(new Vector2(bottomRight.x, topLeft.y), new Vector2(bottomRight.x, bottomRight.y), color, 20);
        Debug.DrawLine(new Vector2(bottomRight.x, bottomRight.y), new Vector2(topLeft.x, bottomRight.y), color, 20);
        Debug.DrawLine(new Vector2(topLeft.x, bottomRight.y), new Vector2(topLeft.x, topLeft.y), color, 20);
    }

    /// <summary>
    /// Returns the length of the given path.
    /// </summary>
    /// <param name="path">The path to compute the length of.</param>
    /// <returns>The length of the path.</returns>
    public static float getLength(List<Vector2> path)
    {

        float rv = 0;

        for (int i = 1; i < path.Count; ++i)
            rv += Vector2.Distance(path[i - 1], path[i]);

        return rv;
    }

    // This is an array containing the points of the path in a 2D array.
    private static int[,] array;

    /// <summary>
    /// Returns the array translation of the given path.
    /// </summary>
    /// <param name="path">The path to fill in the grid with.</param>
    /// <returns>A reference to the array.</returns>
    public static int[,] pathToArray(List<Vector2> path)
    {

        array = new int[Symbol.size, Symbol.size];

        for (int pointIndex = 0; pointIndex < path.Count; ++pointIndex)
        {

            int x = (int)path[pointIndex].x;
            int y = (int)path[pointIndex].y;

            // Points outside the grid are dropped rather than clamped.
            if (x >= 0 && x < Symbol.size && y >= 0 && y < Symbol.size)
                array[x, y] = 1;
        }

        return array;
    }

    /// <summary>
    /// Returns the list form of the grid.
    /// </summary>
    /// <param name="array">A values for the grid square</param>
    /// <returns>Returns a flattened list of the array.</returns>
    public static int[] arrayToList(int[,] array)
    {

        // Row-major layout with y selecting the row, which lines up with the row-by-row order of
        // Texture2D.GetPixels in setTexture.
        int[] rv = new int[Symbol.size * Symbol.size];

        for (int yIndex = 0; yIndex < Symbol.size; ++yIndex)
            for (int xIndex = 0; xIndex < Symbol.size; ++xIndex)
                rv[yIndex * Symbol.size + xIndex] = array[xIndex, yIndex];

        return rv;
    }

    /// <summary>
    /// Returns the list form of the path.
    /// </summary>
    /// <param name="path">The path to fill in the grid with.</param>
    /// <returns>Returns a flattened list of the path's 2D array translation.</returns>
    public static int[] pathToList(List<Vector2> path)
    {
        return arrayToList(pathToArray(path));
    }
}
