/*
 * Fills its UI Text with the localized value for key on Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextScript : MonoBehaviour
{
    public string key;

    private void Start()
    {
        GetComponent<Text>().text = TextManager.Instance.GetLocalizedValue(key);
    }
}
