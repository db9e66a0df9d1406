/*
 * A logic node that reads one named input axis twice per call: once smoothed into axis and once
 * unsmoothed into axisRaw. Both values come from the same axisName, so they describe the same
 * frame's input.
 */
using UnityEngine;

[NodePath(@"Actions/Input")]
[NodeToolTip("Returns the value of the virtual axis identified by Axis Name.")]
[NodeAuthor("veldaNo LLC", "http://www.nodevendor.example")]
[NodeHelp("")]
[FriendlyName("Input Get Axis*", "*Deprecated! Pleas use official uScript node 'Get Axis' added Beta 17 (V0.9.1847) \n\nReturns the value of the virtual Axis identified by Axis Name, and the Axis Raw with no smoothing filtering applied. \n\nThe value will be in the range -1...1 for keyboard and joystick input.")]
[NodeCopyright("Copyright 2012 by veldaNo LLC")]
public class veldaNo_InputGetAxis : uScriptLogic
{
    public bool Out
    {
        get {
            return true;
        }
    }

    public void In([FriendlyName("Axis Name", "")] string axisName, [FriendlyName("Axis", "If the axis is setup to be delta mouse movement, the mouse delta is multiplied by the axis sensitivity and the range is not -1...1.")] out float axis, [FriendlyName("Axis Raw", "Since input is not smoothed, keyboard input will always be either -1, 0 or 1. This is useful if you want to do all smoothing of keyboard input processing yourself.")] [SocketState(false, false)] out float axisRaw)
    {
        // GetAxis applies the axis smoothing, so a held key ramps through values such as 0.3
        // before reaching 1. An axis name that is not configured in the input settings makes Unity
        // throw an ArgumentException.
        axis = Input.GetAxis(axisName);
        // GetAxisRaw skips the smoothing, so keyboard input jumps straight between -1, 0 and 1 in
        // the same frame that the key changes.
        axisRaw = Input.GetAxisRaw(axisName);
    }
}
