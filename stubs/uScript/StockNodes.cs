// Stand-in for the uScript stock nodes that the TECH_WINDOW graph creates (only made, never run: the graph has no wiring).
public class uScriptAct_OnInputEventFilter : uScriptLogic { }
public class uScriptAct_RaycastFromCursor : uScriptLogic { }
public class uScriptCon_CompareGameObjects : uScriptLogic { }
public class uScriptAct_SetBool : uScriptLogic { }
public class uScriptAct_Toggle : uScriptLogic { }
public class uScriptAct_GetComponentsVector3 : uScriptLogic { }
public class uScriptAct_AddVector3 : uScriptLogic { }
public class uScriptAct_SubtractVector3 : uScriptLogic { }
public class uScriptAct_Concatenate : uScriptLogic { }
public class uScriptAct_LoadLevel : uScriptLogic { }
public class uScriptAct_SendSignal : uScriptLogic { }
public class uScriptAct_ForEachListGameObjectAuto : uScriptLogic { }
public class uScriptAct_SetGameTime : uScriptLogic { }
public class uScriptAct_SetGameObject : uScriptLogic { }

public class uScriptAct_GetChildrenByTag : uScriptLogic
{
    public enum SearchType { ShortSearch }
}
