/*
 * Plays one background track at a time from Resources clips named Music_0 to Music_6. The track is
 * picked at random without repeating the previous one, and the prize screen can force track 6.
 */
using UnityEngine;

public class MusicScript : MonoBehaviour
{
    private AudioSource audio_source;
    /// <summary>
    /// Number of the last track started. It starts at 0, so the first random pick can never be
    /// Music_0.
    /// </summary>
    private int late_unit;

    private void OnEnable()
    {
        audio_source = GetComponent<AudioSource>();

        Preparation();
    }
    /// <summary>
    /// Does nothing while a clip is still playing. Otherwise Random.Range with int bounds gives 0
    /// to 6, because the upper bound is exclusive.
    /// </summary>
    public void Preparation()
    {
        // --- Music playing ---------------
        if (!audio_source.isPlaying)
        {
            // --- Available music -------------
            int unit = Random.Range(0, 7);

            // --- Prevent repetition -------
            if (unit == late_unit)
            {
                // A draw equal to the previous track is thrown away and redrawn by recursion, so
                // two picks in a row always differ.
                Preparation();
            }
            else
            {
                // Stored so the next call excludes it; for example a draw of 3 loads "Music_3".
                late_unit = unit;

                // --- Load audio clip ---------
                AudioClip audio_clip = Resources.Load<AudioClip>("Music_" + late_unit);

                // --- Starting play -----------
                audio_source.clip = audio_clip;
                audio_source.Play();
            }
        }
    }
    public void PrizeScene()
    {
        // Recording 6 keeps the next random pick from replaying the prize track. Unlike
        // Preparation, this replaces whatever clip is currently playing.
        late_unit = 6;

        // --- Load audio clip ---------
        AudioClip audio_clip = Resources.Load<AudioClip>("Music_6");

        // --- Starting play -----------
        audio_source.clip = audio_clip;
        audio_source.Play();
    }
}
