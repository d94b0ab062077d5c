/// <summary>
/// Holds the achievement identifier string passed to the Google Play Games calls.
/// </summary>
public static class GPGSIds
{
	public const string achievement_achievement = "ACHIEVEMENT_ID_PLACEHOLDER";
}
