/*
 * A logic node that creates a new named GameObject at a given world position and returns it
 * through NewGameObject. The new object has only a Transform until other components are added.
 */
using UnityEngine;

[NodePath(@"Actions/GameObjects")]
[NodeToolTip("Creates a new game object.")]
[NodeAuthor("veldaNo LLC", "http://www.nodevendor.example")]
[NodeHelp("")]
[FriendlyName("Create Empty GameObject*", "*Deprecated! Pleas use official uScript node 'Create GameObject' added Beta 10 (V0.9.1556) \n\nCreates a new game object. A Transform is always added to a game object, you’ll have to add other components like 'Rigidbody' and 'BoxCollider' if needed.")]
[NodeCopyright("Copyright 2012 by veldaNo LLC")]
public class veldaNo_CreateEmptyGameObject : uScriptLogic
{
    public bool Out
    {
        get
        {
            return true;
        }
    }

    public void In([FriendlyName("Name", "The name of the new GameObject.")] string Name, [FriendlyName("Location", "The location to place the new GameObject.")] Vector3 Location, [FriendlyName("GameObject", "The newly created GameObject")] out GameObject NewGameObject)
    {
        // Each call creates a separate object in the scene. Nothing here removes it, and calling
        // the node twice gives two objects even if Name is the same.
        NewGameObject = new GameObject(Name);
        // A new GameObject starts at the origin, so this assignment moves it to Location in world
        // space right after creation.
        NewGameObject.transform.position = Location;
    }
}
