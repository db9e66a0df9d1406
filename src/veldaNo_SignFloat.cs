/*
 * A logic node that writes the sign of F to Result as a float, using Mathf.Sign.
 */
using System;
using UnityEngine;

[NodePath(@"Actions/Math/Float")]
[NodeToolTip("Returns the sign of F.")]
[NodeAuthor("veldaNo LLC", "http://www.nodevendor.example")]
[NodeHelp("")]
[FriendlyName("Sign Float*", "*Deprecated! Pleas use official uScript node 'Floating Point Functions' added Beta 7 (V0.9.1052) \n\nReturns the sign of F. Return value is 1 when F is positive or zero, -1 when F is negative.")]
[NodeCopyright("Copyright 2012 by veldaNo LLC")]
public class veldaNo_SignFloat : uScriptLogic
{
    public bool Out
    {
        get {
            return true;
        }
    }

    public void In([FriendlyName("F")] float F, [FriendlyName("Result")] out float Result)
    {
        // Mathf.Sign returns 1 for zero, not 0. For example, -0.01 gives -1, and both 0 and 5 give
        // 1.
        Result = Mathf.Sign(F);
    }
}
