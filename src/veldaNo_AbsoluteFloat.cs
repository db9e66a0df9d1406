/*
 * A logic node that writes the magnitude of F to Result using Mathf.Abs. For example, -2.5 gives
 * 2.5, and 0 stays 0.
 */
using System;
using UnityEngine;

[NodePath(@"Actions/Math/Float")]
[NodeToolTip("Returns the absolute value of F.")]
[NodeAuthor("veldaNo LLC", "http://www.nodevendor.example")]
[NodeHelp("")]
[FriendlyName("Absolute Float*", "*Deprecated! Pleas use official uScript node 'Floating Point Functions' added Beta 7 (V0.9.1052) \n\nReturns the absolute value of F.")]
[NodeCopyright("Copyright 2012 by veldaNo LLC")]
public class veldaNo_AbsoluteFloat : uScriptLogic
{
    /// <summary>
    /// This is a constant true, so the outgoing signal never depends on F.
    /// </summary>
    public bool Out
    {
        get {
            return true;
        }
    }

    public void In([FriendlyName("F")] float F, [FriendlyName("Result")] out float Result)
    {
        Result = Mathf.Abs(F);
    }
}
