/*
 * Asset storing the current language code, "JPN" unless changed.
 */
using UnityEngine;

public class localizeSetting : ScriptableObject
{
    public string currentLanguage = "JPN";
}
