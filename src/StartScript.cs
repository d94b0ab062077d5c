/*
 * Drives the startup screen: a developer logo, then the game logo, then language selection. If no
 * data shows in wardrobe slot 150, the privacy panel appears before moving on. Each path ends in
 * NextScene, which waits for UnitScript to report completion before loading SceneUnderlying.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class StartScript : MonoBehaviour
{
    public GameObject developer_logo;
    public GameObject game_logo;
    public GameObject panel_language;
    public GameObject panel_gdpr;
    public GameObject panel_loading;

    private void Start()
    {
        StartCoroutine(Language());
    }
    /// <summary>
    /// The two logos show for 5 seconds each. The game language is then chosen from the device
    /// language, and unsupported languages show panel_language so the player can pick one.
    /// </summary>
    private IEnumerator Language()
    {
        // --- Waiting 5 second ----------
        yield return new WaitForSeconds(5.0f);
        // --- Switch off developer logo -
        developer_logo.SetActive(false);
        // --- Switch on game logo -------
        game_logo.SetActive(true);

        // --- Waiting 5 second ----------
        yield return new WaitForSeconds(5.0f);
        // --- Auto select game language -
        if (Application.systemLanguage == SystemLanguage.English)
        {
            SelectLanguage("en_EN");
        }
        else if (Application.systemLanguage == SystemLanguage.Spanish)
        {
            SelectLanguage("es_ES");
        }
        else if (Application.systemLanguage == SystemLanguage.German)
        {
            SelectLanguage("de_DE");
        }
        else if (Application.systemLanguage == SystemLanguage.French)
        {
            SelectLanguage("fr_FR");
        }
        else if (Application.systemLanguage == SystemLanguage.Russian || Application.systemLanguage == SystemLanguage.Belarusian)
        {
            // Belarusian devices also receive the Russian text.
            SelectLanguage("ru_RU");
        }
        else if (Application.systemLanguage == SystemLanguage.Italian)
        {
            SelectLanguage("it_IT");
        }
        else if (Application.systemLanguage == SystemLanguage.Portuguese)
        {
            SelectLanguage("pt_PT");
        }
        else if (Application.systemLanguage == SystemLanguage.Turkish)
        {
            SelectLanguage("tr_TR");
        }
        else
        {
            // --- Show language panel -------
            panel_language.SetActive(true);
        }
    }
    public void SelectLanguage(string lng_str)
    {
        TextManager.Instance.SelectLanguage(lng_str);
        // Slot 150 at 0 stops here on the privacy panel until Next is called; any other value goes
        // straight to loading.
        if (SingletonScript.variable_wardrobe[150] == 0)
        {
            game_logo.SetActive(false);
            panel_language.SetActive(false);
            panel_gdpr.SetActive(true);
        }
        else
        {
            StartCoroutine(NextScene());
        }
    }
    public void Privacy()
    {
        Application.OpenURL("https://studio.example/privacy");
    }
    public void Next()
    {
        StartCoroutine(NextScene());
    }
    private IEnumerator NextScene()
    {
        panel_loading.SetActive(true);

        // Polls every half second, so the scene switch can come up to 0.5 s after UnitScript
        // finishes.
        while (UnitScript.Instance.is_completed == false)
        {
            yield return new WaitForSeconds(0.5f);
        }
        SceneManager.LoadScene("SceneUnderlying");
    }
    public void Quit()
    {
        Application.Quit();
    }
}
