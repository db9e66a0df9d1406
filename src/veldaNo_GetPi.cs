/*
 * A logic node that outputs pi as a float on each call to In.
 */
using System;
using UnityEngine;

[NodePath(@"Actions/Math/Float")]
[NodeToolTip("Gets Pi the infamous 3.14159265358979... value.")]
[NodeAuthor("veldaNo LLC", "http://www.nodevendor.example")]
[NodeHelp("")]
[FriendlyName("Get Pi*", "*Deprecated! Pleas use official uScript node 'Get Math Constants' added Beta 7 (V0.9.1052) \n\nGets Pi the infamous 3.14159265358979... value.")]
[NodeCopyright("Copyright 2012 by veldaNo LLC")]
public class veldaNo_GetPi : uScriptLogic
{
    public bool Out
    {
        get {
            return true;
        }
    }

    public void In([FriendlyName("Pi", "Outputs the value of Pi.")] out float Pi)
    {
        // System.Math.PI is a double, and the cast rounds it to float precision, about 3.1415927,
        // so the output matches Mathf.PI.
        Pi = (float)System.Math.PI;
    }
}
