/*
 * Persists menu selections, audio toggles and per-car skins in PlayerPrefs and loads them back
 * into GameManager.Instance. LoadMenuVariables handles three groups independently: if a group's
 * marker key exists its values are read, otherwise the current GameManager values are written as
 * the first save. SaveAll writes all three groups.
 */
using UnityEngine;

public class MenuSavedVariables
{
    public const string selectedTimeTrial = "stt";
    public const string selectedSingleRace = "ssr";
    public const string selectedCar = "sc";
    public const string music = "m";
    public const string soundEffects = "se";
    public const string skins = "sk";
    public const string selectedCarTimeTrial = "sctt";
    public const string selectedCarSingleRace = "scsr";


    /// <summary>
    /// Only the "stt" key is checked for the first group; the other four keys are read on the
    /// assumption they were saved with it.
    /// </summary>
    public static void LoadMenuVariables()
    {
        if (PlayerPrefs.HasKey(selectedTimeTrial))
        {
            GameManager.Instance.SelectedTimeTrial = PlayerPrefs.GetInt(selectedTimeTrial);
            GameManager.Instance.SelectedSingleRace = PlayerPrefs.GetInt(selectedSingleRace);
            GameManager.Instance.SelectedCar = PlayerPrefs.GetInt(selectedCar);
            // Booleans are stored as 0 or 1 and read back with Convert.ToBoolean, where any
            // nonzero value means true.
            GameManager.Instance.Music = System.Convert.ToBoolean(PlayerPrefs.GetInt(music));
            GameManager.Instance.SoundEffects = System.Convert.ToBoolean(PlayerPrefs.GetInt(soundEffects));
        }
        else
        {
            SaveMenuVariables();
        }

        if (PlayerPrefs.HasKey(selectedCarTimeTrial))
        {
            GameManager.Instance.SelectedCarTimeTrial = PlayerPrefs.GetInt(selectedCarTimeTrial);
            GameManager.Instance.SelectedCarSingleRace = PlayerPrefs.GetInt(selectedCarSingleRace);
        }
        else
        {
            OnePointOne();
        }

        if (PlayerPrefs.HasKey(skins))
        {
            LoadSkins();
        }
        else
        {
            SaveSkins();
        }
    }

    public static void SaveMenuVariables()
    {
        PlayerPrefs.SetInt(selectedTimeTrial, GameManager.Instance.SelectedTimeTrial);
        PlayerPrefs.SetInt(selectedSingleRace, GameManager.Instance.SelectedSingleRace);
        PlayerPrefs.SetInt(selectedCar, GameManager.Instance.SelectedCar);
        PlayerPrefs.SetInt(music, System.Convert.ToInt32(GameManager.Instance.Music));
        PlayerPrefs.SetInt(soundEffects, System.Convert.ToInt32(GameManager.Instance.SoundEffects));
    }

    public static void OnePointOne()
    {
        PlayerPrefs.SetInt(selectedCarTimeTrial, GameManager.Instance.SelectedCarTimeTrial);
        PlayerPrefs.SetInt(selectedCarSingleRace, GameManager.Instance.SelectedCarSingleRace);
    }

    /// <summary>
    /// Stores skins as one string holding one decimal digit per entry, so each skin value must stay
    /// between 0 and 9 to read back intact.
    /// </summary>
    public static void SaveSkins()
    {
        string skinString = "";
        for (int i = 0; i < GameManager.Instance.Skins.Length; i++)
        {
            skinString += GameManager.Instance.Skins[i].ToString();
        }
        PlayerPrefs.SetString(skins, skinString);
    }

    /// <summary>
    /// Each character becomes one entry of a six-entry array, so the stored string can hold at most
    /// six digits.
    /// </summary>
    public static void LoadSkins()
    {
        string skinString = PlayerPrefs.GetString(skins);
        int[] tempSKins = new int[6];
        for (int i = 0; i < skinString.Length; i++)
        {
            tempSKins[i] = System.Convert.ToInt32(skinString[i].ToString());
        }

        // A stored value below 99999, such as the five digits "12311", gets its sixth entry set to
        // 1 and is saved again as "123111"; six-digit strings are kept as read.
        if (System.Convert.ToInt32(skinString) < 99999)
        {
            tempSKins[tempSKins.Length - 1] = 1;
            GameManager.Instance.Skins = tempSKins;
            SaveSkins();
        }
        else
        {
            GameManager.Instance.Skins = tempSKins;
        }
    }

    public static void SaveAll()
    {
        SaveMenuVariables();
        OnePointOne();
        SaveSkins();
    }
}
