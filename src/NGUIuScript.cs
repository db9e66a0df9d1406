/*
 * A component that turns incoming UI interaction messages into public events that graph nodes can
 * subscribe to. Each private handler takes one message and its argument, wraps the argument in the
 * matching EventArgs subclass, and raises the event with this component as sender. The component
 * keeps no state of its own beyond the event subscriber lists.
 */
using System;
using UnityEngine;

[NodePath(@"Events/NGUI")]
[NodeToolTip("NGUI Event receiver")]
[NodeDescription("NGUI Event receiver node")]
[FriendlyName("NGUI Event")]
[NodeComponentType(typeof(Collider))]
public class NGUIuScript : uScriptEvent
{
    public NGUIuScript()
    {
    }

    /// <summary>
    /// Subscribers attach to these events, and only the private handlers below raise them; the
    /// handlers for hover, press, select and tooltip all share the bool-carrying delegate.
    /// </summary>
    [FriendlyName("On Click")]
    public event uScriptEventHandlerVoid onClick;

    [FriendlyName("On Hover")]
    public event uScriptEventHandlerBool onHover;

    [FriendlyName("On Press")]
    public event uScriptEventHandlerBool onPress;

    [FriendlyName("On Select")]
    public event uScriptEventHandlerBool onSelect;

    [FriendlyName("On Drag")]
    public event uScriptEventHandlerVector2 onDrag;

    [FriendlyName("On Drop")]
    public event uScriptEventHandlerGameObject onDrop;

    [FriendlyName("On Tooltip")]
    public event uScriptEventHandlerBool onTooltip;

    private void OnClick()
    {
        // An event with no subscribers is null, so invoking it without this check would throw a
        // NullReferenceException; each handler below repeats the same guard.
        if (onClick != null)
        {
            onClick(this, new EventArgs());
        }
    }

    private void OnHover(bool isOver)
    {
        if (onHover != null)
        {
            // For example, OnHover(true) raises onHover with a BoolEventArgs whose state reads
            // true, and OnHover(false) delivers false.
            onHover(this, new BoolEventArgs(value: isOver));
        }
    }

    private void OnPress(bool pressed)
    {
        if (onPress != null)
        {
            onPress(this, new BoolEventArgs(value: pressed));
        }
    }

    private void OnSelect(bool selected)
    {
        if (onSelect != null)
        {
            onSelect(this, new BoolEventArgs(value: selected));
        }
    }

    private void OnDrag(Vector2 delta)
    {
        if (onDrag != null)
        {
            // The delta is passed on unchanged, so subscribers see exactly the movement given to
            // OnDrag.
            onDrag(this, new Vector2EventArgs(value: delta));
        }
    }

    private void OnDrop(GameObject go)
    {
        if (onDrop != null)
        {
            // The GameObject is wrapped as given, so a null go reaches subscribers as a null
            // draggedObject.
            onDrop(this, new GameObjectEventArgs(value: go));
        }
    }

    private void OnTooltip(bool show)
    {
        if (onTooltip != null)
        {
            onTooltip(this, new BoolEventArgs(value: show));
        }
    }

    /// <summary>
    /// Holds one bool, set once in the constructor and exposed only through the read-only state
    /// property.
    /// </summary>
    public class BoolEventArgs : EventArgs
    {
        private bool mVal;

        public BoolEventArgs(bool value)
        {
            this.mVal = value;
        }

        public bool state
        {
            get
            {
                return this.mVal;
            }
        }
    }

    /// <summary>
    /// Carries the drag movement for onDrag; the value cannot change after construction.
    /// </summary>
    public class Vector2EventArgs : EventArgs
    {
        private Vector2 mVal;

        public Vector2EventArgs(Vector2 value)
        {
            this.mVal = value;
        }

        public Vector2 delta
        {
            get
            {
                return this.mVal;
            }
        }
    }

    /// <summary>
    /// Carries the object handed to OnDrop; the property name draggedObject is the only accessor.
    /// </summary>
    public class GameObjectEventArgs : EventArgs
    {
        private GameObject mVal;

        public GameObjectEventArgs(GameObject value)
        {
            this.mVal = value;
        }

        public GameObject draggedObject
        {
            get
            {
                return this.mVal;
            }
        }
    }

    /// <summary>
    /// Every delegate takes the raising component as sender plus one args object, so a handler can
    /// tell which component fired.
    /// </summary>
    public delegate void uScriptEventHandlerVoid(object sender, EventArgs args);

    public delegate void uScriptEventHandlerBool(object sender, BoolEventArgs args);

    public delegate void uScriptEventHandlerVector2(object sender, Vector2EventArgs args);

    public delegate void uScriptEventHandlerGameObject(object sender, GameObjectEventArgs args);
}
