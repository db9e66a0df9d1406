/*
 * Writes one float to a named shader property on every material in an array. Any exception is
 * caught and logged as an error rather than rethrown, so Out still returns true.
 */
using System;
using UnityEngine;

[NodePath("Actions/Variables/Material")]
[NodeCopyright("Copyright 2012 by veldaNo LLC")]
[NodeToolTip("Set a Material(s) named float value.")]
[NodeAuthor("veldaNo LLC", "http://www.veldano.example")]
[NodeHelp("")]
[FriendlyNameAttribute("Set Float (Material)", "Set a Material(s) named float value.")]
public class veldaNo_SetFloatMaterial : uScriptLogic
{

    [FriendlyNameAttribute("Out")]
    public bool Out
    {
        get
        {
            return true;
        }
    }


    public veldaNo_SetFloatMaterial()
    {
    }

    /// <summary>
    /// The array is passed by ref, but the method never reassigns it. Only the state of each
    /// material changes.
    /// </summary>
    [FriendlyNameAttribute("In")]
    public void In([FriendlyNameAttribute("Material", "The Material(s) to assign the Float to.")]ref Material[] materials, [FriendlyNameAttribute("Property Name", "The shader Property Name used to set the Material(s) Float value.")]string propertyName, [FriendlyNameAttribute("Float", "The Float used to replace the Material(s) shader float Property Name.")]float Float)
    {
        // A null array or a null element throws inside the try. Materials updated before the
        // failure keep the new value, and later ones are skipped.
        try
        {
            foreach (var mat in materials)
            {
                mat.SetFloat(propertyName, Float);
            }
        }
        catch (Exception ex)
        {
            uScriptDebug.Log("Set Float (Material) node Error output: " + ex.ToString(), uScriptDebug.Type.Error);
        }


    }

}
