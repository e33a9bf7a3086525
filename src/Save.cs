/*
 * Static progress, prices, scores and flags shared across scenes by the game scripts.
 */
using UnityEngine;

public static class Save
{
    public static int coins;
    /// <summary>
    /// No initializer, so both arrays must be assigned before anything indexes them.
    /// </summary>
    public static int[] coinsPicked;
    public static int[] enteredLvls;
    public static int[] levelPrices = new[] { 0, 500, 1000, 1500, 2000, 2500, 3000, 3500, 4000, 4500, 5000 };
    public static int step = 0;
    public static bool mute = false;
    public static int[] carPrice = new[] { 2, 5, 7, 9, 10, 15 };
    public static int score = 0;
    public static int levelScore = 0;
    public static bool wasSound = false;
    public static bool inGame = false;
    public static bool gameStarted = true;
    /// <summary>
    /// Adds to the total; the two-argument overload overwrites one level's entry instead.
    /// </summary>
    public static void data(int score)
    {
        Save.score += score;
    }

    public static void data(int num, int i)
    {
        Save.enteredLvls[i] = num;
    }
}
