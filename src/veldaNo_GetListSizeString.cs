/*
 * A logic node that reports how many entries a string array holds by reading its Length.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[NodePath(@"Actions/Variables/Lists/String")]
[NodeToolTip("Gets the number of items in the list.")]
[NodeAuthor("veldaNo LLC", "http://www.nodevendor.example")]
[NodeHelp("")]
[FriendlyName("Get List Size (String)*", "*Deprecated! Pleas use official uScript node 'Get List Size (String)' added Beta 17 (V0.9.1847) \n\nGets the number of items in the list.")]
[NodeCopyright("Copyright 2012 by veldaNo LLC")]
public class veldaNo_GetListSizeString : uScriptLogic
{
    public bool Out
    {
        get {
            return true;
        }
    }

    public void In([FriendlyName("List", "The list to operate on.")] string[] StringList, [FriendlyName("List Size", "The number of items in the list.")] out int ListCount)
    {
        // An empty array yields 0. A null StringList throws a NullReferenceException here, before
        // ListCount is set.
        ListCount = StringList.Length;
    }
}
