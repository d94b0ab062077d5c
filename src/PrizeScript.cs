/*
 * Runs the prize screen: it may start the prize music on entry, and Back restores the shared
 * loading panel, common canvas and camera size before returning to the garage scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PrizeScript : MonoBehaviour
{
    /// <summary>
    /// The prize track plays only when variable_bouquet slots 123 and 124 are both 0; otherwise the
    /// current music continues.
    /// </summary>
    public void Start()
    {
        // --- Start ending motif ----
        if (SingletonScript.variable_bouquet[123] == 0 && SingletonScript.variable_bouquet[124] == 0)
        {
            UnderlyingScript.Instance.music_script.PrizeScene();
        }
    }
    /// <summary>
    /// Camera size 5.5 is put back here, since the garage scene is loaded with the same main camera
    /// settings.
    /// </summary>
    public void Back()
    {
        // --- Back loading panel ----
        UnderlyingScript.Instance.loading_panel.SetActive(true);

        // --- Back to submenu -------
        UnderlyingScript.Instance.common_canvas.SetActive(true);

        // --- Back to original size -
        Camera.main.orthographicSize = 5.5f;

        // --- LoadScene ------------------------
        SceneManager.LoadScene("SceneGarage");
    }
}
