// The eight per-symbol drawing tolerances of VisualDraw, one entry per atlas cell (Enemy.PickSymbols
// minus one), tuned so that a drawing of the shape scores over 50 against its cell and other shapes stay under.
public static class SymbolTables
{
    public static void Apply(VisualDraw draw)
    {
        //                                          -  |  /  \  +  X  <  >  V Tri Sq Dia O  N  Z  M
        draw.symbolsOverflowBorne = new float[] { 5, 5, 6, 8, 5, 8, 7, 8, 6, 7, 5, 5, 5, 5, 7, 5 };
        draw.symbolsLimitBeforeFail = new float[] { 20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20 };
        draw.symbolsSpeedTolerenceDecrement = new int[] { 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 };
        draw.symbolsPercentageMultiplier = new float[] { 1.98f, 1.98f, 1.98f, 1.98f, 1, 1, 1.06f, 1.06f, 1.01f, 0.74f, 0.74f, 0.74f, 0.76f, 0.74f, 0.74f, 0.74f };
        draw.symbolsMaximumPixelBeforePenalty = new float[] { 2304, 2304, 2304, 2304, 137, 165, 2304, 2304, 2304, 2304, 2304, 2304, 2304, 2304, 158, 2304 };
        draw.symbolsMinimumPixelBeforeFail = new int[] { 0, 0, 0, 0, 61, 85, 0, 0, 0, 0, 0, 0, 0, 0, 92, 0 };
        draw.symbolsMissRatioTolerence = new float[] { 30, 30, 40, 39, 34, 41, 34, 36, 36, 15, 10, 36, 63, 4, 128, 6 };
        draw.symbolsNumberOfStrokesMax = new int[] { 1, 1, 1, 1, 2, 2, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 };
    }
}
