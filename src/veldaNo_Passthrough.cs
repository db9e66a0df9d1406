/*
 * A logic node that does no work. In has no body and Out is constant, so flow passes straight
 * through and the node only changes how a graph is laid out.
 */
using UnityEngine;

[NodePath(@"Actions/Utilities")]
[NodeToolTip("Passes events through.")]
[NodeAuthor("veldaNo LLC", "http://www.nodevendor.example")]
[NodeHelp("")]
[FriendlyName("Passthrough*", "*Deprecated! Pleas use official uScript node 'Passthrough' added Beta 17 (V0.9.1847) \n\nPasses events through. Can be used to organize graphs.")]
[NodeCopyright("Copyright 2012 by veldaNo LLC")]
public class veldaNo_Passthrough : uScriptLogic
{
    public bool Out
    {
        get {
            return true;
        }
    }

    /// <summary>
    /// There are no parameters and no body, so calling In has no side effects.
    /// </summary>
    public void In()
    {
    }
}
