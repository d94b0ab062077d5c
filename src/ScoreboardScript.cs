/*
 * Shows cash, count and trust on the HUD by listening to SingletonScript's CashChange event. Cash
 * and count arrive already divided by the multiplier in wardrobe slot 156, and trust also picks
 * the icon and text color.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreboardScript : MonoBehaviour
{
    public Text cash_text;
    public Text count_text;
    public Text trust_text;

    public Sprite trust_high;
    public Sprite trust_medium;
    public Sprite trust_low;
    public Image trust_image;

    private void Awake()
    {
        // Subscribes in Awake and unsubscribes in OnDestroy, so a destroyed scoreboard leaves the
        // static event.
        SingletonScript.CashChange += CashChange;
        // Fires the event once straight away, so the texts show current values without waiting for
        // the next money change.
        SingletonScript.CashUpdate();
    }
    private void OnDestroy()
    {
        SingletonScript.CashChange -= CashChange;
    }
    private void CashChange(int cash, int count, int trust)
    {
        cash_text.text = cash.ToString();
        count_text.text = count.ToString();

        trust_text.text = trust.ToString();
        // Trust 60 and above is high (green), 30 to 59 is medium (amber), and 29 or below is low
        // (red). For example, 30 is medium and 29 is low.
        if (trust > 59)
        {
            trust_image.sprite = trust_high;
            trust_text.color = new Color32(100, 200, 100, 255);
        }
        else if (trust > 29)
        {
            trust_image.sprite = trust_medium;
            trust_text.color = new Color32(255, 200, 0, 255);
        }
        else
        {
            trust_image.sprite = trust_low;
            trust_text.color = new Color32(255, 100, 70, 255);
        }
    }
}
