// Stand-in for the uScript runtime: the graph and node base classes, its GUI listener and debug log (the visual-script editor is not part of the game).
using UnityEngine;

public class uScriptLogic
{
}

public class uScriptEvent : MonoBehaviour
{
}

public class uScript_GUI : MonoBehaviour
{
}

public static class uScriptDebug
{
    public enum Type { Message, Warning, Error }

    public static void Log(string message, Type type)
    {
        if (type == Type.Error) Debug.LogError(message);
        else if (type == Type.Warning) Debug.LogWarning(message);
        else Debug.Log(message);
    }
}

namespace uScript
{
    internal static class Namespace { }
}
