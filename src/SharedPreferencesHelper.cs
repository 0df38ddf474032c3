/*
 * Keeps the game's saved state in PlayerPrefs: a resume flag stored as 1 or 0, the chosen portrait
 * ID, and one integer per score counter.
 */
using UnityEngine;

public class SharedPreferencesHelper : Singleton<SharedPreferencesHelper>
{
    private static readonly string RESUME_GAME = "RESUME_GAME";
    private static readonly string SCORE_CONTAINER_VALUE = "SCORE_CONTAINER_VALUE";
    private static readonly string PORTRAIT_AVATAR_ID = "PORTRAIT_AVATAR_ID";

    internal bool GetResumeGame()
    {
        // Any stored number other than 1 reads as false, including the default 0 when the key was
        // never written.
        return PlayerPrefs.GetInt(RESUME_GAME, 0) == 1;
    }

    internal int GetAvatarPortraitID()
    {
        return PlayerPrefs.GetInt(PORTRAIT_AVATAR_ID, 0);
    }

    internal void SetAvatarPortraitID(int portraitID)
    {
        PlayerPrefs.SetInt(PORTRAIT_AVATAR_ID, portraitID);
    }

    internal void SetResumeGame()
    {
        // Only ever writes 1; nothing here sets the flag back to false.
        PlayerPrefs.SetInt(RESUME_GAME, 1);
    }

    internal void SetScoreContainer(int id, int value)
    {
        // The counter id is appended to the prefix, so id 3 uses the key "SCORE_CONTAINER_VALUE3"
        // and each counter keeps its own entry.
        PlayerPrefs.SetInt(SCORE_CONTAINER_VALUE + id, value);
    }

    internal int GetScoreContainerValue(int id, int defaultValue)
    {
        return PlayerPrefs.GetInt(SCORE_CONTAINER_VALUE + id, defaultValue);
    }
}
