/*
 * A logic node that outputs the radians-to-degrees factor, Mathf.Rad2Deg, for use in
 * multiplications elsewhere in a graph.
 */
using System;
using UnityEngine;

[NodePath(@"Actions/Math/Float")]
[NodeToolTip("Gets Radians-to-degrees conversion constant. This is equal to 360 / (PI * 2).")]
[NodeAuthor("veldaNo LLC", "http://www.nodevendor.example")]
[NodeHelp("")]
[FriendlyName("Get Rad2Deg*", "*Deprecated! Pleas use official uScript node 'Get Math Constants' added Beta 7 (V0.9.1052) \n\nGets Radians-to-degrees conversion constant. This is equal to 360 / (PI * 2).")]
[NodeCopyright("Copyright 2012 by veldaNo LLC")]
public class veldaNo_GetRad2Deg : uScriptLogic
{
    public bool Out
    {
        get {
            return true;
        }
    }

    public void In([FriendlyName("Rad2Deg", "Outputs the value of Rad2Deg.")] out float Rad2Deg)
    {
        // The factor is about 57.29578, so multiplying an angle of PI radians by it gives about
        // 180 degrees.
        Rad2Deg = Mathf.Rad2Deg;
    }
}
