using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a localized hint in the guide panel. It sits on an always-active object, so Instance is
/// set before any scene asks for it.
/// </summary>
public class GuideScript : MonoBehaviour
{
    public static GuideScript Instance { get; private set; }

    public GameObject guide_panel;
    public Text guide_text;

    private void Awake()
    {
        Instance = this;
    }

    public void Guide(string key)
    {
        guide_text.text = TextManager.Instance.GetLocalizedValue(key);
        guide_panel.SetActive(true);
    }
}
