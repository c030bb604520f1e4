/*
 * Keeps the player's tutorial progress as an enum stored as an int in PlayerPrefs. Only
 * FinishedCurrentTutorial changes it: it moves to the next enum value until Finished is reached
 * and reports each step to FlurryManager.
 */
using UnityEngine;

public class PlayerTutorialData
{
    public static PlayerTutorialState TutorialState
    {
        get
        {
            return (PlayerTutorialState)PlayerPrefs.GetInt("PlayerTutorialState", 0);
        }

        private set
        {
            PlayerPrefs.SetInt("PlayerTutorialState", (int)value);
        }
    }

    public static void FinishedCurrentTutorial()
    {
        if (TutorialState != PlayerTutorialState.Finished)
        {
            MyDebug.Log(TutorialState.ToString() + " finished!");
            // Reads, increments and writes back through the private setter, moving to the next
            // numeric enum value.
            TutorialState++;
            // Reports the new state's value plus one.
            FlurryManager.TutorialPass((int)TutorialState + 1);
        }
    }

    public static bool HasFinishedTutorial()
    {
        return TutorialState == PlayerTutorialState.Finished;
    }
}
