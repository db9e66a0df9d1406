using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using IniZone;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;

/// <summary>
/// The player's key/value store: the file zanachka.ini in Application.persistentDataPath. Every
/// write merges into the keys already stored, so GameEnvironment.Save, the energy timer (which
/// also stores ENERGY and DATA_EXIT between saves) and the mailbox (MailBox) keep each other's
/// keys. While the player is signed in to Play Games, the whole store is also written as the
/// player's saved game, and LoadCloudGame brings that saved game back into the file.
/// </summary>
public static class SKConst
{
    public const string FileName = "zanachka.ini";
    const string CloudName = "zanachka";    //Имя сохранения игрока в Play Games
    public const string PayKey = "PAY_DATA";      //1 = игрок платил, рекламу не показываем

    /// <summary>
    /// Crystals-for-coins offers, in the order of the shop's buttons (UI_Btn_IAP_Cr2Co.Idx).
    /// </summary>
    public static List<K2MObj> k2m_list = new List<K2MObj>()
    {
        new K2MObj { coins = 1000,  crystals = 10 },
        new K2MObj { coins = 2200,  crystals = 20 },
        new K2MObj { coins = 6000,  crystals = 50 },
        new K2MObj { coins = 13000, crystals = 100 },
    };

    static IniFile Open()
    {
        return new IniFile(Path.Combine(Application.persistentDataPath, FileName));
    }

    /// <summary>
    /// Every stored key and value; empty when nothing has been saved yet.
    /// </summary>
    public static Dictionary<string, string> LoadCript()
    {
        return Open().GetAll();
    }

    /// <summary>
    /// Writes the given keys over the stored ones; keys not given stay as they were.
    /// </summary>
    public static void SaveCript(Dictionary<string, string> par)
    {
        IniFile ini = Open();
        foreach (var item in par)
        {
            ini.SetValue(item.Key, item.Value);
        }
        ini.Save();
        SaveCloudGame(ini.ToString());
    }

    /// <summary>
    /// One int key; 0 when it is missing or not a number.
    /// </summary>
    public static int loadSomeICript(string key)
    {
        int res;
        if (int.TryParse(Open().GetValue(key, "0"), out res))
        {
            return res;
        }
        return 0;
    }

    public static void saveSomeICript(string key, int val)
    {
        SaveCript(new Dictionary<string, string>() { { key, val.ToString() } });
    }

    /// <summary>
    /// Marks the player as a paying one (the server's sync says so): no more interstitials or
    /// banners (AdsFinalCheck, AdsBanner).
    /// </summary>
    public static void savePayData()
    {
        saveSomeICript(PayKey, 1);
    }

    /// <summary>
    /// Takes the signed-in player's saved game into the local store; its keys win over the local
    /// ones. Without sign-in or a saved game the store stays as it is.
    /// </summary>
    public static void LoadCloudGame()
    {
        ISavedGameClient client = CloudClient();
        if (client == null)
        {
            return;
        }
        client.OpenWithAutomaticConflictResolution(CloudName, DataSource.ReadCacheOrNetwork,
            ConflictResolutionStrategy.UseLongestPlaytime, (status, game) =>
        {
            if (status != SavedGameRequestStatus.Success)
            {
                return;
            }
            client.ReadBinaryData(game, (readStatus, data) =>
            {
                if (readStatus != SavedGameRequestStatus.Success || data == null || data.Length == 0)
                {
                    return;
                }
                IniFile cloud = new IniFile(string.Empty);
                cloud.Parse(Encoding.UTF8.GetString(data));
                IniFile ini = Open();
                foreach (var item in cloud.GetAll())
                {
                    ini.SetValue(item.Key, item.Value);
                }
                ini.Save();
            });
        });
    }

    static void SaveCloudGame(string text)
    {
        ISavedGameClient client = CloudClient();
        if (client == null)
        {
            return;
        }
        byte[] data = Encoding.UTF8.GetBytes(text);
        client.OpenWithAutomaticConflictResolution(CloudName, DataSource.ReadCacheOrNetwork,
            ConflictResolutionStrategy.UseLongestPlaytime, (status, game) =>
        {
            if (status != SavedGameRequestStatus.Success)
            {
                Debug.Log("Cloud save open failed: " + status);
                return;
            }
            SavedGameMetadataUpdate update = new SavedGameMetadataUpdate.Builder().Build();
            client.CommitUpdate(game, update, data, (commitStatus, meta) =>
            {
                if (commitStatus != SavedGameRequestStatus.Success)
                {
                    Debug.Log("Cloud save failed: " + commitStatus);
                }
            });
        });
    }

    /// <summary>
    /// The saved-games client of Play Games, or null while the player is not signed in.
    /// </summary>
    static ISavedGameClient CloudClient()
    {
        if (!Social.localUser.authenticated)
        {
            return null;
        }
        PlayGamesPlatform platform = Social.Active as PlayGamesPlatform;
        if (platform == null)
        {
            return null;
        }
        return platform.SavedGame;
    }
}
