/*
 * A logic node that writes the unsigned angle between two 2D vectors, in degrees, to Result.
 * Swapping From and To gives the same value.
 */
using System;
using UnityEngine;

[NodePath(@"Actions/Math/Angles")]
[NodeToolTip("Returns the angle in degrees between From and To.")]
[NodeAuthor("veldaNo LLC", "http://www.nodevendor.example")]
[NodeHelp("")]
[FriendlyName("Angle Vector2*", "*Deprecated! Pleas use official uScript node 'Get Angle (Vector2)' added Beta 17 (V0.9.1847) \n\nReturns the angle in degrees between From and To.")]
[NodeCopyright("Copyright 2012 by veldaNo LLC")]
public class veldaNo_AngleVector2 : uScriptLogic
{
    public bool Out
    {
        get {
            return true;
        }
    }

    public void In([FriendlyName("From")] Vector2 From, [FriendlyName("To")] Vector2 To, [FriendlyName("Result")] out float Result)
    {
        // Vector2.Angle returns a value from 0 to 180. For example, (1,0) and (0,1) give 90, and
        // the sign of the turn is lost.
        Result = Vector2.Angle(From, To);
    }
}
