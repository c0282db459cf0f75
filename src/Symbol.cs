/*
 * Holds a symbol as a size-by-size grid stored row by row in pixelList, where 1 marks a filled
 * cell. setTexture fills the grid from a texture's fillColor pixels. growLine spreads increasing
 * distance values outward from filled cells for comparison. FindSymbol and ToString turn the grid
 * into text for debugging.
 */
using UnityEngine;


public class Symbol
{

    public static Color fillColor = new Color(0,0,0,1);
    public static Color emptyColor = new Color(1,1,1,1);
    public static Color missingColor = new Color(1,0,0,1);
    public static Color overflowColor = new Color(0,0,1,1);

    /// <summary>
    /// size is static, so it is already 48 when these instance arrays are created, which gives 2304
    /// entries and a 48 by 48 grid.
    /// </summary>
    public int[] pixelList = new int[size * size]; // This is the flattened 2D path points
    public int[,] arrayToCompare = new int[size, size]; // This is the 2D path points
    public static int size = 48;

    public void filterForComparison(int inc)
    {
        growLine(inc);
    }

    public Symbol() {
			for (int i=0; i<size*size; i++)
				pixelList[i] = 0;
	}

    public Symbol(Texture2D texture)
    {
        setTexture(texture);
    }

    /// <summary>
    /// For every nonzero cell, walks straight up, left, down and right and writes the cell's value
    /// plus one, plus two, and so on. A cell is overwritten only when it is empty or holds a larger
    /// value. Each walk stops at the grid edge or when the step value reaches 48. Cells are visited
    /// in index order, so values written into later cells are spread again when the loop reaches
    /// them.
    /// </summary>
    public void growLine(int inc)
    {
        for (int z = 0; z < pixelList.Length; z++)
        {
            if (pixelList[z] > 0)
            {
                int index = 0;
                int valueInc = 0;

                //check above
                index = z - size;
                valueInc = pixelList[z] + 1;
                // Example with size 48: z = 100 writes index 52, then index 4; then index becomes
                // -44 and the walk stops.
                while (index >= 0 && valueInc < 48)
                {
                    if (pixelList[index] > valueInc || pixelList[index] == 0)
                    {
                        pixelList[index] = valueInc;
                    }
                    valueInc += 1;
                    index = index - size;
                }
                //check left
                index = z - 1;
                valueInc = pixelList[z] + 1;
                // Stops on wrapping into the previous row's last column.
                while (index % size != size - 1 && valueInc < 48)
                {
                    if (index >= 0)
                    {
                        if (pixelList[index] > valueInc || pixelList[index] == 0)
                        {
                            pixelList[index] = valueInc;
                        }
                    }
                    valueInc += 1;
                    index--;
                }
                //check underneath
                index = z + size;
                valueInc = pixelList[z] + 1;
                while (index < size * size && valueInc < 48)
                {
                    if (pixelList[index] > valueInc || pixelList[index] == 0)
                    {
                        pixelList[index] = valueInc;
                    }
                    valueInc += 1;
                    index = index + size;
                }
                //check right
                index = z + 1;
                valueInc = pixelList[z] + 1;
                // Example: at z = 95, the last column of row 1, index becomes 96, and 96 % 48 is
                // 0, so nothing on the right is written.
                while (index % size != 0 && valueInc < 48)
                {
                    if (pixelList[index] > valueInc || pixelList[index] == 0)
                    {
                        pixelList[index] = valueInc;
                    }
                    valueInc += 1;
                    index++;
                }
            }
        }
    }

    public void FindSymbol()
    {
        int i = 0;
        string debugTexture = string.Empty;

        string debugTextureBasic = string.Empty;
        int k = 0;

        // k is never reset, so each pass of the outer loop carries on from where the previous row
        // ended and covers the next row.
        while (i < size * size)
        {
            while (k < i + size)
            {
                if (pixelList[k] != 0 && pixelList[k] < 10)
                {
                    debugTextureBasic += "      " + pixelList[k];
                    debugTexture += pixelList[k] + " ";
                }
                else
                {
                    if (pixelList[k] >= 10)
                    {
                        debugTextureBasic += "      T";
                        debugTexture += "0 ";
                    }
                    else
                        debugTexture += "T ";
                }
                k++;
            }
            i += size;
            debugTexture += "\n";
            debugTextureBasic = string.Empty;
        }
        Debug.Log(debugTexture);
    }

    private void setPixelSafe(int index, Color color) {

    }




    public void setTexture(Texture2D texture) {
				if (texture == null)
					return;
				
        Color[] pixelColorArray = texture.GetPixels();
        for (int _index = 0; _index < pixelColorArray.Length; ++_index)
        {
            // Colors must match exactly, so only opaque black becomes 1. pixelList has size*size
            // entries, so the texture must not have more pixels than that.
            pixelList[_index] = (pixelColorArray[_index] == fillColor) ? 1 : 0;
        }
    }

    /// <summary>
    /// One line per grid row.
    /// </summary>
    public string ToString()
    {
        string debug = string.Empty;
        for (int i = 0; i < size * size; i++)
        {
            // Only the values 0 to 3 print anything. A cell with any other value adds nothing, so
            // its row's line comes out shorter.
            switch (pixelList[i])
            {
                case 0:
                    debug += "  ";
                    break;
                case 1:
                    debug += "O ";
                    break;
                case 2:
                    debug += "X ";
                    break;
                case 3:
                    debug += "H ";
                    break;
            }
            if (i % size == size - 1)
                debug += '\n';
        }

        return debug;
    }
}
