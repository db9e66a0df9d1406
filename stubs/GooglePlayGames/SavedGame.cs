// Stand-in for Google Play Games' saved games (BasicApi.SavedGame): each named game's bytes are kept in a file under Application.persistentDataPath.
using System;
using System.IO;
using UnityEngine;

namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// Each saved game is one file. Open checks only sign-in and a non-empty name, Read returns the
    /// file's bytes, and Commit writes them and closes the game. The requested DataSource and
    /// ConflictResolutionStrategy are ignored, unlike in the real client.
    /// </summary>
    public enum ConflictResolutionStrategy { UseLongestPlaytime, UseOriginal, UseUnmerged, UseManual, UseLastKnownGood, UseMostRecentlySaved }

    public enum SavedGameRequestStatus { Success = 1, TimeoutError = -1, InternalError = -2, AuthenticationError = -3, BadInputError = -4 }

    public interface ISavedGameMetadata
    {
        bool IsOpen { get; }
        string Filename { get; }
    }

    public interface ISavedGameClient
    {
        void OpenWithAutomaticConflictResolution(string filename, DataSource source,
            ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
        void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback);
        void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
    }

    public struct SavedGameMetadataUpdate
    {
        public struct Builder
        {
            /// <summary>
            /// Always builds an empty update, so no description, played time or cover image is
            /// kept, unlike the real builder.
            /// </summary>
            public SavedGameMetadataUpdate Build()
            {
                return new SavedGameMetadataUpdate();
            }
        }
    }

    internal class SavedGameMetadata : ISavedGameMetadata
    {
        public bool IsOpen { get; internal set; }
        public string Filename { get; internal set; }
    }

    internal class SavedGameClient : ISavedGameClient
    {
        private readonly PlayGamesPlatform platform;

        internal SavedGameClient(PlayGamesPlatform platform) { this.platform = platform; }

        private static string PathOf(string filename)
        {
            return Path.Combine(Application.persistentDataPath, "PlayGamesSave_" + filename + ".bin");
        }

        public void OpenWithAutomaticConflictResolution(string filename, DataSource source,
            ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            if (!platform.SavedGamesReady) { callback(SavedGameRequestStatus.AuthenticationError, null); return; }
            if (string.IsNullOrEmpty(filename)) { callback(SavedGameRequestStatus.BadInputError, null); return; }
            callback(SavedGameRequestStatus.Success, new SavedGameMetadata { IsOpen = true, Filename = filename });
        }

        // A game never committed reads as no bytes.
        public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
        {
            if (!platform.SavedGamesReady) { completedCallback(SavedGameRequestStatus.AuthenticationError, null); return; }
            if (metadata == null || !metadata.IsOpen) { completedCallback(SavedGameRequestStatus.BadInputError, null); return; }
            string path = PathOf(metadata.Filename);
            completedCallback(SavedGameRequestStatus.Success, File.Exists(path) ? File.ReadAllBytes(path) : new byte[0]);
        }

        // Writes the bytes and closes the opened game; the callback gets the closed game's metadata.
        public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            if (!platform.SavedGamesReady) { callback(SavedGameRequestStatus.AuthenticationError, null); return; }
            var open = metadata as SavedGameMetadata;
            if (open == null || !open.IsOpen || updatedBinaryData == null) { callback(SavedGameRequestStatus.BadInputError, null); return; }
            string path = PathOf(open.Filename);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, updatedBinaryData);
            open.IsOpen = false;
            callback(SavedGameRequestStatus.Success, new SavedGameMetadata { Filename = open.Filename });
        }
    }
}
