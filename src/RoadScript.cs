/*
 * Sets up a road scene on load by publishing its transform and indices to SingletonScript,
 * mirroring it to the current direction and showing the road guide at most once.
 */
using UnityEngine;

public class RoadScript : MonoBehaviour
{
    public int landscape_index;
    public int crossway_index;

    private void Awake()
    {
        // --- Permission to update ---------
        SingletonScript.scene_transform = transform;

        // --- Updating area ----------------
        SingletonScript.load_area = false;
        SingletonScript.particles_index = landscape_index;
        SingletonScript.crossway_index = crossway_index;

        // direction_index defaults to 1; a value of -1 mirrors the whole road horizontally.
        transform.localScale = new Vector3(SingletonScript.direction_index, 1.0f, 1.0f);

        if (SingletonScript.guide_value[3] == 1)
        {
            GuideScript.Instance.Guide("guide_road");
            // Clearing the flag after the first Guide call keeps the road guide from appearing on
            // later loads.
            SingletonScript.guide_value[3] = 0;
        }
    }
}
