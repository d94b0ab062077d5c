using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Map panel naming the factory and the cargo of the current crossway.
/// </summary>
public class MapScript : MonoBehaviour
{
    public Text factory_text;
    public Text cargo_text;

    public void PreparationCrossway()
    {
        factory_text.text = TextManager.Instance.GetLocalizedFactory(SingletonScript.crossway_index);
        cargo_text.text = TextManager.Instance.GetLocalizedCargo(SingletonScript.crossway_index);
    }
}
