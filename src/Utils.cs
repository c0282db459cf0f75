using UnityEngine;

public class Utils : MonoBehaviour {

    /// <summary>
    /// Draws a line with a arrow head at the far end (end).
    /// Style can be adjusted with the size of rotated "-" characters.
    /// </summary>
    public static void drawLineArrow(Vector3 start, Vector3 end)
    {
        drawLineArrow(start, end, 0.5f);
    }


    /// <summary>
    /// Draws a line with a arrow head at the far end (end).
    /// Arrow style can be adjusted with the given size.
    /// </summary>
    public static void drawLineArrow(Vector3 start, Vector3 end, float size)
    {
        Vector3 direction = (end - start).normalized;
        // The cross with up gives a horizontal side vector; for a vertical segment it is zero and
        // the side strokes collapse.
        Vector3 crossDirection = Vector3.Cross(Vector3.up, direction).normalized;

        // Midpoint of the segment; the arrow head is drawn here, not at end.
        Vector3 halfStart = start + direction * Vector3.Distance(end, start) * 0.5f;

        Gizmos.DrawLine(start, end);
        // Each stroke goes size back and size sideways: size 0.5 gives strokes about 0.71 long at
        // 45°.
        Gizmos.DrawLine(halfStart, halfStart + crossDirection * size - direction * size);
        Gizmos.DrawLine(halfStart, halfStart + crossDirection * -size - direction * size);
    }


    /// <summary>
    /// Draws a line with a number of lines around that crosses it at half its length (end).
    /// Style can be adjusted with the number of half-circle sides and their size.
    /// </summary>
    public static void drawLineNumber(Vector3 start, Vector3 end, int number)
    {
        drawLineNumber(start, end, number, 0.375f);
    }


    /// <summary>
    /// Draws a line with a number of lines around that crosses it at half its length.
    /// The last drawn of these lines defines circle-like shape at the far end (end).
    /// Number parameter defines the number of lines in addition to the main one.
    /// Style can be adjusted with the size of the drawn lines.
    /// </summary>
    public static void drawLineNumber(Vector3 start, Vector3 end, int number, float size)
    {
        Vector3 direction = (end - start).normalized;
        Vector3 crossDirection = Vector3.Cross(Vector3.up, direction).normalized;

        float halfSize = size / 2;
        Vector3 halfStart = start + direction * Vector3.Distance(end, start) * 0.5f;

        Gizmos.DrawLine(start, end);

        // Odd counts put one cross line at the midpoint.
        if (number % 2 == 1)
        {
            Gizmos.DrawLine(halfStart + crossDirection * size, halfStart - crossDirection * size);
        }

        // Draws number/2 pairs mirrored about the midpoint: number 3 gives the middle line plus
        // one pair. Zero or negative numbers draw only the main line.
        for (int i = 1; i < number / 2 + 1; i++)
        {
            float multi = 0;

            // For even counts the spacing shrinks. With size 0.375, halfSize is 0.1875: the first
            // pair sits 0.141 out, and pair i from 2 on sits i × 0.164.
            if (number % 2 == 0)
            {
                if (i == 1)
                {
                    multi = halfSize * 0.5f;
                }
                else
                {
                    multi = halfSize * 0.25f;
                }
            }

            // Odd counts space pairs at i × halfSize.
            Vector3 dir = direction * i * (halfSize - multi);

            Gizmos.DrawLine(halfStart + dir + crossDirection * size, halfStart + dir - crossDirection * size);
            Gizmos.DrawLine(halfStart - dir + crossDirection * size, halfStart - dir - crossDirection * size);
        }
    }
}
