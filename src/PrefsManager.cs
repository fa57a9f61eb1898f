/*
 * Wraps PlayerPrefs keys in typed static properties, so settings, currency and scores are read and
 * written in one place; each getter supplies the default that is used when the key was never set.
 */
using UnityEngine;

public static class PrefsManager
{
    public static int zTagsAmount
    {
        get => PlayerPrefs.GetInt("ZTagsAmount", 0);
        set => PlayerPrefs.SetInt("ZTagsAmount", value);
    }

    public static float musicVolume
    {
        get => PlayerPrefs.GetFloat("MusicVolume", 1);
        set => PlayerPrefs.SetFloat("MusicVolume", value);
    }

    public static float soundVolume
    {
        get => PlayerPrefs.GetFloat("SoundVolume", 1);
        set => PlayerPrefs.SetFloat("SoundVolume", value);
    }

    public static string shootMode
    {
        get => PlayerPrefs.GetString("ShootMode", "Tap");
        set => PlayerPrefs.SetString("ShootMode", value);
    }

    public static bool languageMode
    {
        // Booleans are stored as ints, 1 for true and 0 for false; any other stored int reads as
        // false.
        get => PlayerPrefs.GetInt("LanguageMode", 0) == 1;
        set => PlayerPrefs.SetInt("LanguageMode", value ? 1 : 0);
    }

    //the Menu's first hand gun and first rifle
    public static string selectedGunsIndex
    {
        // The default "0/2/" holds two indexes, each followed by a slash.
        get => PlayerPrefs.GetString("SelectedGunsIndex", "0/2/");
        set => PlayerPrefs.SetString("SelectedGunsIndex", value);
    }

    /// <summary>
    /// There is no setter: this class only reads the scores, and each reads 0 before it is stored.
    /// </summary>
    public static int distanceCoveredScore => PlayerPrefs.GetInt("DistanceCoveredScore", 0);

    public static int zombiesKilledScore => PlayerPrefs.GetInt("ZombiesKilledScore", 0);

    public static bool removeAds
    {
        get => PlayerPrefs.GetInt("RemoveAds", 0) == 1;
        set => PlayerPrefs.SetInt("RemoveAds", value ? 1 : 0);
    }
}
