/*
 * Lays out the store panel and forwards purchases and rewarded ads. When SingletonScript.CheckF
 * holds, the panel shrinks and hides full_square; otherwise it shows the number stored in wardrobe
 * slot 153.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoreScript : MonoBehaviour
{
    public static StoreScript Instance { get; private set; }

    public Text ad_text;
    public GameObject full_square;

    private void Awake()
    {
        Instance = this;

        Preparation();
    }
    public void Preparation()
    {
        // CheckF is true only when wardrobe slot 154 equals 17 times the multiplier in slot 156.
        if (SingletonScript.CheckF())
        {
            transform.GetComponent<RectTransform>().sizeDelta = new Vector2(430.0f, 426.0f);
            full_square.SetActive(false);
        }
        else
        {
            ad_text.text = SingletonScript.variable_wardrobe[153].ToString();
        }
    }
    public void ProductID(int product_index)
    {
        CompleteProject.IntercessorScript.Instance.BuyPriductIndex(product_index);
    }
    public void RewardedAd()
    {
        // --- Attempt video ad preparation ---
        if (AdScript.ShowRewardedAd() == false)
        {
            // A false result from ShowRewardedAd shows the shared connection warning instead.
            UnderlyingScript.Instance.warning_connect.SetActive(true);
        }
    }
}
