/*
 * A logic node that scales a Vector3 by a float and writes the product to Result.
 */
using System;
using UnityEngine;

[NodePath(@"Actions/Math/Vectors")]
[NodeToolTip("Multiplies a Vector3 and Float variables together and returns the result.")]
[NodeAuthor("veldaNo LLC", "http://www.nodevendor.example")]
[NodeHelp("")]
[FriendlyName("Multiply Vector3 And Float*", "*Deprecated! Pleas use official uScript node 'Multiply Vector3 With Float' added Beta 18 (V0.9.1871) \n\nMultiplies a Vector3 and Float variables together and returns the result.")]
[NodeCopyright("Copyright 2012 by veldaNo LLC")]
public class veldaNo_MultiplyVector3AndFloat : uScriptLogic
{
    public bool Out
    {
        get {
            return true;
        }
    }

    public void In([FriendlyName("A", "The first Vector3 variable.")] Vector3 A, [FriendlyName("B", "The second Float variable.")] float B, [FriendlyName("Result", "The Vector3 result of the operation.")] out Vector3 Result)
    {
        // Each component is multiplied by B. For example, (1,2,3) times 2 gives (2,4,6). A B of 0
        // gives the zero vector, and a negative B reverses the direction.
        Result = A * B;
    }
}
