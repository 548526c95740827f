/*
 * Plays UI sound effects by list index and looks up localized strings from a Resources text asset
 * of semicolon-separated lines, key first. The language is static, and changing it raises
 * languageChanged for every subscriber.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance;
    public static string currentLanguage = "ENG";
    public static event Action languageChanged;

    public AudioSource sfxUISource;
    public List<AudioClip> listSFXUISound;

    private Dictionary<string, string[]> words;

    private void Awake()
    {
        Instance = this;
        // Keys each non-empty line by its first field; a duplicate key makes ToDictionary throw.
        words = Resources.Load<TextAsset>("Localization").text.Split('\n', StringSplitOptions.RemoveEmptyEntries)
                         .Select(line => line.Split(';'))
                         .ToDictionary(word => word[0]);
    }

    public void MakeSFXUISound(int index)
    {
        sfxUISource.PlayOneShot(listSFXUISound[index]);
    }

    public string GetString(string key)
    {
        // For a line "k;A;B", GetString("k") gives "B" when the language is VIE and "A" for any
        // other language.
        return words[key][currentLanguage == "VIE" ? 2 : 1];
    }

    public void ChangeLanguage(string language)
    {
        currentLanguage = language;
        languageChanged?.Invoke();
    }
}
