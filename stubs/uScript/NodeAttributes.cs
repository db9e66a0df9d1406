// Stand-in for uScript's node attributes (they only describe nodes to the uScript editor).
using System;

[AttributeUsage(AttributeTargets.Class)]
public class NodePath : Attribute
{
    public NodePath(string path) { }
}

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Event | AttributeTargets.Property | AttributeTargets.Method | AttributeTargets.Parameter | AttributeTargets.Field)]
public class FriendlyNameAttribute : Attribute
{
    public FriendlyNameAttribute(string name) { }
    public FriendlyNameAttribute(string name, string desc) { }
}

[AttributeUsage(AttributeTargets.Class)]
public class NodeToolTip : Attribute
{
    public NodeToolTip(string toolTip) { }
}

[AttributeUsage(AttributeTargets.Class)]
public class NodeAuthor : Attribute
{
    public NodeAuthor(string author, string url) { }
}

[AttributeUsage(AttributeTargets.Class)]
public class NodeHelp : Attribute
{
    public NodeHelp(string url) { }
}

[AttributeUsage(AttributeTargets.Class)]
public class NodeCopyright : Attribute
{
    public NodeCopyright(string copyright) { }
}

[AttributeUsage(AttributeTargets.Class)]
public class NodeDescription : Attribute
{
    public NodeDescription(string description) { }
}

[AttributeUsage(AttributeTargets.Class)]
public class NodeComponentType : Attribute
{
    public NodeComponentType(Type type) { }
}

[AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Property)]
public class SocketState : Attribute
{
    public SocketState(bool visible, bool locked) { }
}

[AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Property)]
public class DefaultValue : Attribute
{
    public DefaultValue(object value) { }
}
