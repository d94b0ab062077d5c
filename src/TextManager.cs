/*
 * Loads a language file from Resources by name, such as "en_EN", parses its JSON with JsonUtility,
 * and serves key lookups plus factory and cargo names by index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TextManager : MonoBehaviour
{
    private Dictionary<string, string> localizedText;
    public static TextManager Instance { get; private set; }

    private LocalizationData loadedData;

    private void Awake()
    {
        Instance = this;
    }
    public void SelectLanguage(string language)
    {
        StartCoroutine(LoadLocalizedText(language));
    }
    public IEnumerator LoadLocalizedText(string fileName)
    {
        // A new dictionary is made first, so entries from a previously loaded language never carry
        // over.
        localizedText = new Dictionary<string, string>();

        // Resources.Load is synchronous, so when the asset exists this coroutine runs to the end
        // inside the StartCoroutine call.
        TextAsset jsonTextFile = Resources.Load<TextAsset>(fileName);

        while (jsonTextFile == null)
        {
            yield return null;
        }

        string dataAsJson = jsonTextFile.ToString();
        loadedData = JsonUtility.FromJson<LocalizationData>(dataAsJson);

        for (int unit_unit = 0; unit_unit < loadedData.items.Length; unit_unit++)
        {
            // Dictionary.Add throws on a repeated key, which stops the remaining items from
            // loading.
            localizedText.Add(loadedData.items[unit_unit].key, loadedData.items[unit_unit].value);
        }
    }
    public string GetLocalizedValue(string key)
    {
        if (localizedText.ContainsKey(key))
        {
            return localizedText[key];
        }
        // A missing key returns the literal text "null" rather than a null reference.
        return "null";
    }
    public string GetLocalizedFactory(int factory_num)
    {
        // The array is indexed directly, so a number outside the loaded factory list throws.
        return loadedData.factory[factory_num];
    }
    public string GetLocalizedCargo(int cargo_num)
    {
        return loadedData.cargo[cargo_num];
    }
}

/// <summary>
/// JsonUtility needs these to be serializable: the file holds an "items" array of key/value objects
/// plus "factory" and "cargo" string arrays.
/// </summary>
[System.Serializable]
public class LocalizationData
{
    public LocalizationItem[] items;
    public string[] factory;
    public string[] cargo;
}

[System.Serializable]
public class LocalizationItem
{
    public string key;
    public string value;
}
