/*
 * Splits a Ray into its origin and direction vectors, returned through the two out parameters of
 * In. Out always returns true, so execution continues after every call.
 */
using UnityEngine;

[NodePath("Actions/Variables/Ray")]
[NodeCopyright("Copyright 2012 by veldaNo LLC")]
[NodeToolTip("Gets the components of a Ray as Vector3.")]
[NodeAuthor("veldaNo LLC", "http://www.veldano.example")]
[NodeHelp("")]
[FriendlyNameAttribute("Get Components Ray", "Gets the components of a Ray as Vector3.")]
public class veldaNo_GetComponentsRay : uScriptLogic
{

    public bool Out
    {
        get
        {
            // Constant true: copying two fields from a Ray struct cannot fail, so there is no
            // failure outcome.
            return true;
        }
    }

    public veldaNo_GetComponentsRay()
    {
    }
    
    public void In([FriendlyNameAttribute("Input Ray", "The input ray to get components of.")]Ray InputRay, [FriendlyNameAttribute("Origin", "The Origin value of the Input Ray.")]out Vector3 Origin, [FriendlyNameAttribute("Direction", "The Direction value of the Input Ray.")]out Vector3 Direction)
    {
        Origin = InputRay.origin;
        Direction = InputRay.direction;
    }

    

}
