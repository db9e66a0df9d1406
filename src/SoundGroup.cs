using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A named volume shared by sounds ("Music", "SFX", "sSFX"). Setting Volume tells every
/// subscribed sound through VolumeChange.
/// </summary>
public class SoundGroup : UnityEngine.Object
{
    private static Dictionary<string, SoundGroup> Groups = new Dictionary<string, SoundGroup>();

    public Action<float> VolumeChange;     //Подписчики на смену громкости группы

    private float volume = 1f;

    public float Volume
    {
        get { return volume; }
        set
        {
            volume = value;
            if (VolumeChange != null)
            {
                VolumeChange(value);
            }
        }
    }

    /// <summary>
    /// The group of that name; made on first request, so every caller of one name shares it.
    /// </summary>
    public static SoundGroup GetGroup(string groupName)
    {
        SoundGroup group;
        if (!Groups.TryGetValue(groupName, out group) || !group)
        {
            group = new SoundGroup();
            Groups[groupName] = group;
        }
        return group;
    }
}
