/*
 * Holds static data for the top menu. MobilePlayModes builds a new array of play entries on every
 * call, each pairing a name string with a menu mode and two flags, and focusedCardIndex records
 * which card has focus.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TORRIFEN.DAO.SkyTrak;
using TORRIFEN.DAO.Evritix;
using TORRIFEN.DAO;

public class TopMenuLogic{
    public TopMenuLogic()
    {
    }

    public static TopMenuPlayEntryProperties[] MobilePlayModes() {
        return new TopMenuPlayEntryProperties[] {
            new TopMenuPlayEntryProperties("HeadToHead",    TopMenuPlayEntry.Mode.HeadToHead,   true, true),
            new TopMenuPlayEntryProperties("Tournaments",   TopMenuPlayEntry.Mode.Tournaments,  true, false),
            new TopMenuPlayEntryProperties("StrokePlay",    TopMenuPlayEntry.Mode.Courses,      true, false),
            new TopMenuPlayEntryProperties("Friends",       TopMenuPlayEntry.Mode.PlayFriends,  true, true),
            new TopMenuPlayEntryProperties("Jallevia",       TopMenuPlayEntry.Mode.PlayJalleVia,  false, true),
            new TopMenuPlayEntryProperties("PuttingGreen",  TopMenuPlayEntry.Mode.TORRIFENPuttPractice, false, false),
            new TopMenuPlayEntryProperties("Training",      TopMenuPlayEntry.Mode.SwingTraining, false, false),
        };
    }

    #region *** Focus ***
    /// <summary>
    /// Static, so the value is shared by all instances, lasts for the app's run and starts at 0.
    /// </summary>
    public static int focusedCardIndex = 0;

    #endregion // *** Focus ***
}
