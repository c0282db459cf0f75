/*
 * While enabled, saves each finished drawing as a PNG. It subscribes to
 * DrawingController.onDrawEnd in OnEnable and unsubscribes in OnDisable. The symbol's grid becomes
 * a size-by-size texture in fill and empty colors, written under the Symbols folder of
 * Application.dataPath with the first unused three-digit number.
 */
using System;
using System.IO;
using UnityEngine;

public class SymbolEditor : MonoBehaviour
{
    private const string DRAWING_PATH = @"\Symbols\Symbol ";

    private void onDrawEnd(Symbol symbol)
    {
        saveSymbol(symbol);
    }

    private void OnEnable()
    {
        DrawingController.onDrawEnd += onDrawEnd;
    }

    private void OnDisable()
    {
        DrawingController.onDrawEnd -= onDrawEnd;
    }

    private void saveSymbol(Symbol symbol)
    {
        // Tries Symbol 001, then 002, and so on, until no .png file with that name exists. The
        // path is joined with a backslash.
        var fileNumber = 1;
        string fileNameWithPath;
        do
        {
            fileNameWithPath = Application.dataPath + DRAWING_PATH + padWith0(fileNumber, 3);
            ++fileNumber;
        } while (File.Exists(fileNameWithPath + ".png"));


        saveTextureToPNG(symbolToTexture(symbol), fileNameWithPath);

    }

    private Texture2D symbolToTexture(Symbol symbol)
    {
        var newTex = new Texture2D(Symbol.size, Symbol.size, TextureFormat.ARGB32, false);
        var pixelArr = new Color[Symbol.size*Symbol.size];
        for (int pixelIndex = 0; pixelIndex < pixelArr.Length; ++pixelIndex)
        {
            // Only a cell value of exactly 1 becomes fillColor, so values that growLine raised
            // above 1 are saved as empty.
            pixelArr[pixelIndex] = symbol.pixelList[pixelIndex] == 1 ? Symbol.fillColor : Symbol.emptyColor;
        }
        newTex.SetPixels(pixelArr);
        newTex.Apply(false);
        return newTex;
    }

    private void saveTextureToPNG(Texture2D texture, String path)
    {
        var bytes = texture.EncodeToPNG();
        File.WriteAllBytes(path + ".png", bytes);
        // The texture was created only to be encoded, so it is destroyed once the bytes are
        // written.
        Destroy(texture);
    }

    private String padWith0(int number, int digitCount)
    {
        var rv = number.ToString();
        while (rv.Length < digitCount)
        {
            rv = "0" + rv;
        }
        return rv;
    }
}
