/*
 * A logic node that measures the angle in degrees between two 3D vectors with Vector3.Angle and
 * writes it to Result.
 */
using System;
using UnityEngine;

[NodePath(@"Actions/Math/Angles")]
[NodeToolTip("Returns the angle in degrees between From and To.")]
[NodeAuthor("veldaNo LLC", "http://www.nodevendor.example")]
[NodeHelp("")]
[FriendlyName("Angle Vector3*", "*Deprecated! Pleas use official uScript node 'Get Angle (Vector3)' added Beta 17 (V0.9.1847) \n\nReturns the angle in degrees between From and To.")]
[NodeCopyright("Copyright 2012 by veldaNo LLC")]
public class veldaNo_AngleVector3 : uScriptLogic
{
    public bool Out
    {
        get {
            return true;
        }
    }

    public void In([FriendlyName("From")] Vector3 From, [FriendlyName("To")] Vector3 To, [FriendlyName("Result")] out float Result)
    {
        // The result is always between 0 and 180. For example, (1,0,0) and (-1,0,0) give 180, and
        // two parallel vectors give 0.
        Result = Vector3.Angle(From, To);
    }
}
