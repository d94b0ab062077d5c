// Stand-in for the Play Games plugin: sign-in, and saved games kept as files under
// Application.persistentDataPath. Sign-in succeeds unless a test makes it fail.
using System;
using System.IO;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        /// <summary>Set by a test to make sign-in fail.</summary>
        internal static bool sign_in_fails;

        public static PlayGamesPlatform Instance { get; private set; }

        private bool is_signed_in;

        public SavedGameClient SavedGame { get; private set; }

        /// <summary>Without saved games, every saved-game call fails.</summary>
        public static void Activate(bool enable_saved_games)
        {
            Instance = new PlayGamesPlatform();
            Instance.SavedGame = new SavedGameClient(Instance, enable_saved_games);
        }

        public void Authenticate(Action<bool> callback)
        {
            is_signed_in = !sign_in_fails;
            callback(is_signed_in);
        }

        internal bool IsSignedIn()
        {
            return is_signed_in;
        }
    }
}

namespace GooglePlayGames.BasicApi.SavedGame
{
    public enum SavedGameRequestStatus
    {
        Success,
        AuthenticationError,
        InternalError,
    }

    public class SavedGameMetadata
    {
        public string Filename { get; internal set; }
    }

    public class SavedGameClient
    {
        private readonly PlayGamesPlatform platform;
        private readonly bool is_enabled;

        internal SavedGameClient(PlayGamesPlatform platform, bool is_enabled)
        {
            this.platform = platform;
            this.is_enabled = is_enabled;
        }

        private static string PathOf(SavedGameMetadata game)
        {
            return Path.Combine(Application.persistentDataPath, "savedgames", game.Filename);
        }

        private SavedGameRequestStatus Check()
        {
            return !platform.IsSignedIn() ? SavedGameRequestStatus.AuthenticationError
                : is_enabled ? SavedGameRequestStatus.Success : SavedGameRequestStatus.InternalError;
        }

        /// <summary>Opens the saved game of that name, new when there is none. source is the plugin's
        /// DataSource, declared with the game's files; every source reads the same files here.</summary>
        public void Open(string filename, Enum source, Action<SavedGameRequestStatus, SavedGameMetadata> callback)
        {
            SavedGameRequestStatus status = Check();
            callback(status, status == SavedGameRequestStatus.Success ? new SavedGameMetadata { Filename = filename } : null);
        }

        /// <summary>An opened game that was never written reads as no bytes.</summary>
        public void ReadBinaryData(SavedGameMetadata game, Action<SavedGameRequestStatus, byte[]> callback)
        {
            SavedGameRequestStatus status = Check();
            callback(status, status != SavedGameRequestStatus.Success ? null : File.Exists(PathOf(game)) ? File.ReadAllBytes(PathOf(game)) : new byte[0]);
        }

        public void CommitUpdate(SavedGameMetadata game, byte[] data, Action<SavedGameRequestStatus, SavedGameMetadata> callback)
        {
            SavedGameRequestStatus status = Check();
            if (status == SavedGameRequestStatus.Success)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(PathOf(game)));
                File.WriteAllBytes(PathOf(game), data);
            }
            callback(status, game);
        }
    }
}
