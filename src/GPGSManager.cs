/*
 * Signs in to Play Games and reads and writes one cloud saved game through
 * PlayGamesPlatform.Instance, after Initialize has activated the platform. A successful open in
 * ReadSaveData stores the game's metadata, and WriteSaveData commits to whatever metadata is
 * stored at that moment.
 */
using System;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;

/// <summary>
/// Play Games sign-in and one cloud saved game. The game that ReadSaveData opens is kept, and
/// WriteSaveData commits to it.
/// </summary>
public static class GPGSManager
{
    /// <summary>
    /// Replaced by the metadata each successful commit returns; a failed open or commit leaves it
    /// as it was.
    /// </summary>
    private static SavedGameMetadata saved_game;

    public static void Initialize(bool saved_games)
    {
        PlayGamesPlatform.Activate(saved_games);
    }

    public static void Auth(Action<bool> on_auth)
    {
        PlayGamesPlatform.Instance.Authenticate(on_auth);
    }

    public static void ReadSaveData(string file_name, Action<SavedGameRequestStatus, byte[]> on_read)
    {
        PlayGamesPlatform.Instance.SavedGame.Open(file_name, DataSource.ReadCacheOrNetwork, (SavedGameRequestStatus status, SavedGameMetadata game) =>
        {
            if (status == SavedGameRequestStatus.Success)
            {
                saved_game = game;
                PlayGamesPlatform.Instance.SavedGame.ReadBinaryData(game, on_read);
            }
            else
            {
                // A failed open still answers, with no bytes.
                on_read(status, null);
            }
        });
    }

    public static void WriteSaveData(byte[] data)
    {
        PlayGamesPlatform.Instance.SavedGame.CommitUpdate(saved_game, data, (SavedGameRequestStatus status, SavedGameMetadata game) =>
        {
            if (status == SavedGameRequestStatus.Success)
            {
                saved_game = game;
            }
        });
    }
}
