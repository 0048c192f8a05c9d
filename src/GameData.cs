/*
 * Serializable record of saved player settings and progress: language, coins, music, sound and
 * graphics toggles, selected car and level, car colors and unlocks, and level unlocks and best
 * scores. The constructor copies each argument into its matching field; the arrays are kept by
 * reference, so later changes to the caller's arrays also show up here.
 */
using UnityEngine;

[System.Serializable]
public class GameData
{
    public int GDcurLanguage;
    public int GDtotalCoins;
    public bool GDmusicOn;
    public bool GDsoundOn;
    public bool GDgraphicsOn;
    public int GDcar;
    public int GDlevel;
    public int[] GDcarBodyColor;
    public int[] GDcarWheelColor;
    public bool[] GDcarUnlocked;
    public bool[] GDlevelUnlocked;
    public int[] GDlevelBestScore;

    public GameData(int curLanguageTEMP, int totalCoinsTEMP, bool musicOnTEMP, bool soundOnTEMP, bool graphicsOnTEMP, int carTEMP, int levelTEMP,
                    int[] carBodyColorTEMP, int[] carWheelColorTEMP, bool[] carUnlockedTEMP, bool[] levelUnlockedTEMP, int[] levelBestScoreTEMP)
    {
        GDcurLanguage       = curLanguageTEMP;
        GDtotalCoins        = totalCoinsTEMP;
        GDmusicOn           = musicOnTEMP;
        GDsoundOn           = soundOnTEMP;
        GDgraphicsOn        = graphicsOnTEMP;
        GDcar               = carTEMP;
        GDlevel             = levelTEMP;
        GDcarBodyColor      = carBodyColorTEMP;
        GDcarWheelColor     = carWheelColorTEMP;
        GDcarUnlocked       = carUnlockedTEMP;
        GDlevelUnlocked     = levelUnlockedTEMP;
        GDlevelBestScore    = levelBestScoreTEMP;
    }
}
