/*
 * A logic node that looks up a named texture property on a Material and returns it only when it is
 * a Texture2D. The property name defaults to "_MainTex" through its DefaultValue attribute.
 */
using UnityEngine;

[NodePath(@"Actions/Rendering")]
[NodeToolTip("Get a Material's texture.")]
[NodeAuthor("veldaNo LLC", "http://www.nodevendor.example")]
[NodeHelp("http://www.nodevendor.example")]
[FriendlyName("Material Get Texture2D*", "*Deprecated! Pleas use Necronodicon node 'Get Texture (Material)' added V1.0.1 \n\nGet a Material's named texture property. \n\nMany shaders use more than one texture. Use Material Get Texture to get the Property Name texture. \n\nCommon texture names used by Unity's builtin shaders: \n'_MainTex' is the main diffuse texture. \n'_BumpMap' is the normal map. \n'_Cube' is the reflection cubemap.")]
[NodeCopyright("Copyright 2012 by veldaNo LLC")]
public class veldaNo_MaterialGetTexture2D : uScriptLogic
{
    public veldaNo_MaterialGetTexture2D()
    {
    }

    [FriendlyName("Out")]
    public bool Out
    {
        get {
            return true;
        }
    }

    [FriendlyName("In")]
    public void In([FriendlyName("Material", "The Material to get the Texture2D property from.")] Material material, [FriendlyName("Property Name", "The texture Property Name used to Get the Material Texture2D.")] [DefaultValue("_MainTex")] [SocketState(false, false)] string propertyName, [FriendlyName("Texture2D", "The Texture2D component from the target Material.")] out Texture2D texture2D)
    {
        // GetTexture returns the base Texture type, and the "as" cast yields null instead of
        // throwing when the property holds another kind, such as a cubemap under "_Cube". The
        // result is also null when nothing is assigned, so callers must check texture2D. A null
        // material throws a NullReferenceException.
        texture2D = material.GetTexture(propertyName) as Texture2D;
    }
}
