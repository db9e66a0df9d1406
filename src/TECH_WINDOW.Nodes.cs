/*
 * Holds the whole starting state of a TECH_WINDOW object as instance fields: node objects for
 * input filtering, cursor raycasts, game-object comparison, toggling, Vector3 addition,
 * subtraction and splitting, string concatenation, tag searches, list loops, signal sending, level
 * loading and game-time setting. Each node field is followed by fields that share its numeric
 * suffix and hold that node's settings and boolean results. Every array starts empty rather than
 * null, every Vector3 except SCALE_STEP starts at (0,0,0), and every boolean starts true. The
 * declarations contain no statements, so each value here is only the value a new instance begins
 * with.
 */
using System;
using UnityEngine;
public partial class TECH_WINDOW : uScriptLogic
{
   /// <summary>
   /// Holds the text "GET READY". This is one of the few strings here with fixed content; the
   /// others are the tag "gun", the level name "1" and the "SCALE " prefixes. It is a plain private
   /// field, so a value written at run time replaces this text for the rest of the instance's life.
   /// </summary>
   private string local_GET_READY_System_String = "GET READY";
   /// <summary>
   /// Starts as an empty array rather than null, so reading its Length or looping over it before
   /// anything fills it gives zero elements and does not throw a NullReferenceException.
   /// </summary>
   private GameObject[] local_PLAYER_MAIN_GUNS_UnityEngine_GameObjectArray = new GameObject[]{};
   /// <summary>
   /// This is the only public field here and the only Vector3 that does not start at (0,0,0); its
   /// value is 0.1 on each axis. For example, one step from a scale of (1,1,1) gives (1.1,1.1,1.1)
   /// when added and (0.9,0.9,0.9) when subtracted, and ten steps down from (1,1,1) reach (0,0,0).
   /// </summary>
   public Vector3 SCALE_STEP = new Vector3( 0.1f,0.1f,0.1f);
   /// <summary>
   /// Input-filter node object. It is created once with the instance and kept in this field, so any
   /// state it holds between uses carries over from one use to the next.
   /// </summary>
   private uScriptAct_OnInputEventFilter logic_uScriptAct_OnInputEventFilter_uScriptAct_OnInputEventFilter_1 = new uScriptAct_OnInputEventFilter( );
   /// <summary>
   /// The key is stored as the integer 323 cast to KeyCode, so the enum member is fixed by its
   /// number and not by a name. The second input filter further down uses the same 323, so both
   /// filters are set to the same key, and a key change has to be made in both places.
   /// </summary>
   private KeyCode logic_uScriptAct_OnInputEventFilter_KeyCode_1 = (KeyCode)323;
   /// <summary>
   /// KeyDown, KeyHeld and KeyUp all start true. As plain fields they keep the last value written
   /// to them, so reading them before the node has run returns true for all three, not false.
   /// </summary>
   private bool logic_uScriptAct_OnInputEventFilter_KeyDown_1 = (bool)true;
   private bool logic_uScriptAct_OnInputEventFilter_KeyHeld_1 = (bool)true;
   private bool logic_uScriptAct_OnInputEventFilter_KeyUp_1 = (bool)true;
   /// <summary>
   /// First of the two cursor-raycast node objects. Its distance, mask and outcome fields follow
   /// it, and the second raycast further down starts with the same distance and mask.
   /// </summary>
   private uScriptAct_RaycastFromCursor logic_uScriptAct_RaycastFromCursor_uScriptAct_RaycastFromCursor_3 = new uScriptAct_RaycastFromCursor( );
   /// <summary>
   /// The ray length is 100, stored as a float. Making the reach longer or shorter means changing
   /// this value here and the matching value on the second raycast.
   /// </summary>
   private System.Single logic_uScriptAct_RaycastFromCursor_Distance_3 = (float)100;
   /// <summary>
   /// The mask is the integer 32 cast to LayerMask. Because 32 is 2 to the power 5, only bit 5 is
   /// set, so the mask covers layer index 5 and no other. Adding layer 0 as well would give 33, and
   /// adding layer 1 instead would give 34.
   /// </summary>
   private UnityEngine.LayerMask logic_uScriptAct_RaycastFromCursor_layerMask_3 = (LayerMask)32;
   private System.Boolean logic_uScriptAct_RaycastFromCursor_include_3 = (bool)true;
   /// <summary>
   /// NotObstructed and Obstructed both start true. Until something writes them, these two outcome
   /// flags are both set together rather than excluding each other.
   /// </summary>
   private bool logic_uScriptAct_RaycastFromCursor_NotObstructed_3 = (bool)true;
   private bool logic_uScriptAct_RaycastFromCursor_Obstructed_3 = (bool)true;
   /// <summary>
   /// First of seventeen game-object comparison node objects. Each comparison has its own
   /// ReportNull, Same and Different fields under its own suffix, so editing one comparison's
   /// fields leaves the other sixteen unchanged.
   /// </summary>
   private uScriptCon_CompareGameObjects logic_uScriptCon_CompareGameObjects_uScriptCon_CompareGameObjects_5 = new uScriptCon_CompareGameObjects( );
   /// <summary>
   /// ReportNull starts true, as it does on all seventeen comparisons.
   /// </summary>
   private bool logic_uScriptCon_CompareGameObjects_ReportNull_5 = (bool)true;
   /// <summary>
   /// Same and Different both start true, so before a comparison writes them both results read as
   /// set at once. They can only disagree after they have been written.
   /// </summary>
   private bool logic_uScriptCon_CompareGameObjects_Same_5 = (bool)true;
   private bool logic_uScriptCon_CompareGameObjects_Different_5 = (bool)true;
   private uScriptCon_CompareGameObjects logic_uScriptCon_CompareGameObjects_uScriptCon_CompareGameObjects_9 = new uScriptCon_CompareGameObjects( );
   private bool logic_uScriptCon_CompareGameObjects_ReportNull_9 = (bool)true;
   private bool logic_uScriptCon_CompareGameObjects_Same_9 = (bool)true;
   private bool logic_uScriptCon_CompareGameObjects_Different_9 = (bool)true;
   /// <summary>
   /// Bool-setting node object. Its Out field and its SetTrue and SetFalse fields all start true,
   /// so before any of them is written neither setting is the only one that is set.
   /// </summary>
   private uScriptAct_SetBool logic_uScriptAct_SetBool_uScriptAct_SetBool_10 = new uScriptAct_SetBool( );
   private bool logic_uScriptAct_SetBool_Out_10 = (bool)true;
   private System.Boolean logic_uScriptAct_SetBool_SetTrue_10 = (bool)true;
   private System.Boolean logic_uScriptAct_SetBool_SetFalse_10 = (bool)true;
   /// <summary>
   /// First of eleven toggle node objects. Its target list starts as an empty array, so until the
   /// list is filled it holds zero GameObjects for the toggle to act on.
   /// </summary>
   private uScriptAct_Toggle logic_uScriptAct_Toggle_uScriptAct_Toggle_11 = new uScriptAct_Toggle( );
   private GameObject[] logic_uScriptAct_Toggle_Target_11 = new GameObject[] {};
   /// <summary>
   /// IgnoreChildren starts true on this toggle and on each of the other ten toggles.
   /// </summary>
   private bool logic_uScriptAct_Toggle_IgnoreChildren_11 = (bool)true;
   private bool logic_uScriptAct_Toggle_Out_11 = (bool)true;
   private uScriptCon_CompareGameObjects logic_uScriptCon_CompareGameObjects_uScriptCon_CompareGameObjects_17 = new uScriptCon_CompareGameObjects( );
   private bool logic_uScriptCon_CompareGameObjects_ReportNull_17 = (bool)true;
   private bool logic_uScriptCon_CompareGameObjects_Same_17 = (bool)true;
   private bool logic_uScriptCon_CompareGameObjects_Different_17 = (bool)true;
   private uScriptCon_CompareGameObjects logic_uScriptCon_CompareGameObjects_uScriptCon_CompareGameObjects_20 = new uScriptCon_CompareGameObjects( );
   private bool logic_uScriptCon_CompareGameObjects_ReportNull_20 = (bool)true;
   private bool logic_uScriptCon_CompareGameObjects_Same_20 = (bool)true;
   private bool logic_uScriptCon_CompareGameObjects_Different_20 = (bool)true;
   private uScriptCon_CompareGameObjects logic_uScriptCon_CompareGameObjects_uScriptCon_CompareGameObjects_21 = new uScriptCon_CompareGameObjects( );
   private bool logic_uScriptCon_CompareGameObjects_ReportNull_21 = (bool)true;
   private bool logic_uScriptCon_CompareGameObjects_Same_21 = (bool)true;
   private bool logic_uScriptCon_CompareGameObjects_Different_21 = (bool)true;
   /// <summary>
   /// First of ten Vector3-splitting node objects. Its input starts as new Vector3(), which is
   /// (0,0,0), so any x, y or z read from it before it is set is 0.
   /// </summary>
   private uScriptAct_GetComponentsVector3 logic_uScriptAct_GetComponentsVector3_uScriptAct_GetComponentsVector3_24 = new uScriptAct_GetComponentsVector3( );
   private UnityEngine.Vector3 logic_uScriptAct_GetComponentsVector3_InputVector3_24 = new Vector3( );
   private bool logic_uScriptAct_GetComponentsVector3_Out_24 = (bool)true;
   private uScriptAct_GetComponentsVector3 logic_uScriptAct_GetComponentsVector3_uScriptAct_GetComponentsVector3_27 = new uScriptAct_GetComponentsVector3( );
   private UnityEngine.Vector3 logic_uScriptAct_GetComponentsVector3_InputVector3_27 = new Vector3( );
   private bool logic_uScriptAct_GetComponentsVector3_Out_27 = (bool)true;
   private uScriptAct_Toggle logic_uScriptAct_Toggle_uScriptAct_Toggle_34 = new uScriptAct_Toggle( );
   private GameObject[] logic_uScriptAct_Toggle_Target_34 = new GameObject[] {};
   private bool logic_uScriptAct_Toggle_IgnoreChildren_34 = (bool)true;
   private bool logic_uScriptAct_Toggle_Out_34 = (bool)true;
   /// <summary>
   /// First of five Vector3-addition node objects. A and B are arrays and both start empty. An
   /// empty array holds no vectors at all, which differs from an array that holds the single vector
   /// (0,0,0).
   /// </summary>
   private uScriptAct_AddVector3 logic_uScriptAct_AddVector3_uScriptAct_AddVector3_37 = new uScriptAct_AddVector3( );
   private UnityEngine.Vector3[] logic_uScriptAct_AddVector3_A_37 = new Vector3[] { };
   private UnityEngine.Vector3[] logic_uScriptAct_AddVector3_B_37 = new Vector3[] { };
   private bool logic_uScriptAct_AddVector3_Out_37 = (bool)true;
   /// <summary>
   /// First of five Vector3-subtraction node objects. A and B both start at (0,0,0), and 0 minus 0
   /// is 0 on each axis. For example, with A set to (1,1,1) and B set to SCALE_STEP, A minus B is
   /// (0.9,0.9,0.9).
   /// </summary>
   private uScriptAct_SubtractVector3 logic_uScriptAct_SubtractVector3_uScriptAct_SubtractVector3_38 = new uScriptAct_SubtractVector3( );
   private UnityEngine.Vector3 logic_uScriptAct_SubtractVector3_A_38 = new Vector3( );
   private UnityEngine.Vector3 logic_uScriptAct_SubtractVector3_B_38 = new Vector3( );
   private bool logic_uScriptAct_SubtractVector3_Out_38 = (bool)true;
   private uScriptAct_GetComponentsVector3 logic_uScriptAct_GetComponentsVector3_uScriptAct_GetComponentsVector3_40 = new uScriptAct_GetComponentsVector3( );
   private UnityEngine.Vector3 logic_uScriptAct_GetComponentsVector3_InputVector3_40 = new Vector3( );
   private bool logic_uScriptAct_GetComponentsVector3_Out_40 = (bool)true;
   /// <summary>
   /// First of ten concatenation node objects. All ten start with the same A, a one-item array
   /// holding "SCALE ", an empty B array and string.Empty as the separator. Changing the label
   /// therefore means editing ten separate literals.
   /// </summary>
   private uScriptAct_Concatenate logic_uScriptAct_Concatenate_uScriptAct_Concatenate_44 = new uScriptAct_Concatenate( );
   /// <summary>
   /// The trailing space is part of the literal. Because the separator is empty, this space is the
   /// only gap between the label and anything placed after it, so "SCALE " followed by 1.1 reads
   /// "SCALE 1.1", while "SCALE" without the space would read "SCALE1.1".
   /// </summary>
   private System.Object[] logic_uScriptAct_Concatenate_A_44 = new System.Object[]{"SCALE "};
   /// <summary>
   /// B starts empty, unlike A, so the value placed after the label is not set in this declaration.
   /// </summary>
   private System.Object[] logic_uScriptAct_Concatenate_B_44 = new System.Object[] { };
   private System.String logic_uScriptAct_Concatenate_Separator_44 = string.Empty;
   private bool logic_uScriptAct_Concatenate_Out_44 = (bool)true;
   private uScriptAct_Concatenate logic_uScriptAct_Concatenate_uScriptAct_Concatenate_45 = new uScriptAct_Concatenate( );
   private System.Object[] logic_uScriptAct_Concatenate_A_45 = new System.Object[]{"SCALE "};
   private System.Object[] logic_uScriptAct_Concatenate_B_45 = new System.Object[] { };
   private System.String logic_uScriptAct_Concatenate_Separator_45 = string.Empty;
   private bool logic_uScriptAct_Concatenate_Out_45 = (bool)true;
   private uScriptAct_Concatenate logic_uScriptAct_Concatenate_uScriptAct_Concatenate_46 = new uScriptAct_Concatenate( );
   private System.Object[] logic_uScriptAct_Concatenate_A_46 = new System.Object[]{"SCALE "};
   private System.Object[] logic_uScriptAct_Concatenate_B_46 = new System.Object[] { };
   private System.String logic_uScriptAct_Concatenate_Separator_46 = string.Empty;
   private bool logic_uScriptAct_Concatenate_Out_46 = (bool)true;
   private uScriptAct_Toggle logic_uScriptAct_Toggle_uScriptAct_Toggle_47 = new uScriptAct_Toggle( );
   private GameObject[] logic_uScriptAct_Toggle_Target_47 = new GameObject[] {};
   private bool logic_uScriptAct_Toggle_IgnoreChildren_47 = (bool)true;
   private bool logic_uScriptAct_Toggle_Out_47 = (bool)true;
   private uScriptAct_GetComponentsVector3 logic_uScriptAct_GetComponentsVector3_uScriptAct_GetComponentsVector3_48 = new uScriptAct_GetComponentsVector3( );
   private UnityEngine.Vector3 logic_uScriptAct_GetComponentsVector3_InputVector3_48 = new Vector3( );
   private bool logic_uScriptAct_GetComponentsVector3_Out_48 = (bool)true;
   private uScriptCon_CompareGameObjects logic_uScriptCon_CompareGameObjects_uScriptCon_CompareGameObjects_49 = new uScriptCon_CompareGameObjects( );
   private bool logic_uScriptCon_CompareGameObjects_ReportNull_49 = (bool)true;
   private bool logic_uScriptCon_CompareGameObjects_Same_49 = (bool)true;
   private bool logic_uScriptCon_CompareGameObjects_Different_49 = (bool)true;
   private uScriptAct_Toggle logic_uScriptAct_Toggle_uScriptAct_Toggle_54 = new uScriptAct_Toggle( );
   private GameObject[] logic_uScriptAct_Toggle_Target_54 = new GameObject[] {};
   private bool logic_uScriptAct_Toggle_IgnoreChildren_54 = (bool)true;
   private bool logic_uScriptAct_Toggle_Out_54 = (bool)true;
   private uScriptCon_CompareGameObjects logic_uScriptCon_CompareGameObjects_uScriptCon_CompareGameObjects_56 = new uScriptCon_CompareGameObjects( );
   private bool logic_uScriptCon_CompareGameObjects_ReportNull_56 = (bool)true;
   private bool logic_uScriptCon_CompareGameObjects_Same_56 = (bool)true;
   private bool logic_uScriptCon_CompareGameObjects_Different_56 = (bool)true;
   private uScriptAct_AddVector3 logic_uScriptAct_AddVector3_uScriptAct_AddVector3_57 = new uScriptAct_AddVector3( );
   private UnityEngine.Vector3[] logic_uScriptAct_AddVector3_A_57 = new Vector3[] { };
   private UnityEngine.Vector3[] logic_uScriptAct_AddVector3_B_57 = new Vector3[] { };
   private bool logic_uScriptAct_AddVector3_Out_57 = (bool)true;
   private uScriptAct_SubtractVector3 logic_uScriptAct_SubtractVector3_uScriptAct_SubtractVector3_59 = new uScriptAct_SubtractVector3( );
   private UnityEngine.Vector3 logic_uScriptAct_SubtractVector3_A_59 = new Vector3( );
   private UnityEngine.Vector3 logic_uScriptAct_SubtractVector3_B_59 = new Vector3( );
   private bool logic_uScriptAct_SubtractVector3_Out_59 = (bool)true;
   private uScriptCon_CompareGameObjects logic_uScriptCon_CompareGameObjects_uScriptCon_CompareGameObjects_61 = new uScriptCon_CompareGameObjects( );
   private bool logic_uScriptCon_CompareGameObjects_ReportNull_61 = (bool)true;
   private bool logic_uScriptCon_CompareGameObjects_Same_61 = (bool)true;
   private bool logic_uScriptCon_CompareGameObjects_Different_61 = (bool)true;
   private uScriptAct_Toggle logic_uScriptAct_Toggle_uScriptAct_Toggle_64 = new uScriptAct_Toggle( );
   private GameObject[] logic_uScriptAct_Toggle_Target_64 = new GameObject[] {};
   private bool logic_uScriptAct_Toggle_IgnoreChildren_64 = (bool)true;
   private bool logic_uScriptAct_Toggle_Out_64 = (bool)true;
   private uScriptAct_Concatenate logic_uScriptAct_Concatenate_uScriptAct_Concatenate_66 = new uScriptAct_Concatenate( );
   private System.Object[] logic_uScriptAct_Concatenate_A_66 = new System.Object[]{"SCALE "};
   private System.Object[] logic_uScriptAct_Concatenate_B_66 = new System.Object[] { };
   private System.String logic_uScriptAct_Concatenate_Separator_66 = string.Empty;
   private bool logic_uScriptAct_Concatenate_Out_66 = (bool)true;
   /// <summary>
   /// Level-loading node object. The level name is a string field, so its value is the
   /// one-character text "1" and not the number 1.
   /// </summary>
   private uScriptAct_LoadLevel logic_uScriptAct_LoadLevel_uScriptAct_LoadLevel_67 = new uScriptAct_LoadLevel( );
   private System.String logic_uScriptAct_LoadLevel_name_67 = "1";
   /// <summary>
   /// destroyOtherObjects starts true and stays true until something writes it.
   /// </summary>
   private System.Boolean logic_uScriptAct_LoadLevel_destroyOtherObjects_67 = (bool)true;
   private bool logic_uScriptAct_LoadLevel_Out_67 = (bool)true;
   /// <summary>
   /// First of five signal-sending node objects. Every signal-name field among the five starts as
   /// string.Empty, so none of the five names is set in these declarations.
   /// </summary>
   private uScriptAct_SendSignal logic_uScriptAct_SendSignal_uScriptAct_SendSignal_70 = new uScriptAct_SendSignal( );
   private System.String logic_uScriptAct_SendSignal_signalName_70 = string.Empty;
   private bool logic_uScriptAct_SendSignal_Out_70 = (bool)true;
   /// <summary>
   /// Tag-search node object using the tag "gun". All five tag-search node objects hold the same
   /// literal "gun" and the same recursive value, and the five are not tied to each other, so
   /// changing the tag means editing five strings.
   /// </summary>
   private uScriptAct_GetChildrenByTag logic_uScriptAct_GetChildrenByTag_uScriptAct_GetChildrenByTag_71 = new uScriptAct_GetChildrenByTag( );
   private System.String logic_uScriptAct_GetChildrenByTag_Tag_71 = "gun";
   private System.Boolean logic_uScriptAct_GetChildrenByTag_recursive_71 = (bool)true;
   private bool logic_uScriptAct_GetChildrenByTag_Out_71 = (bool)true;
   /// <summary>
   /// ChildrenFound and ChildrenNotFound both start true, so before a search has run the two
   /// outcomes read as set together.
   /// </summary>
   private bool logic_uScriptAct_GetChildrenByTag_ChildrenFound_71 = (bool)true;
   private bool logic_uScriptAct_GetChildrenByTag_ChildrenNotFound_71 = (bool)true;
   /// <summary>
   /// First of five list-loop node objects. Its list starts as an empty array, so a loop over it
   /// before it is filled covers zero GameObjects.
   /// </summary>
   private uScriptAct_ForEachListGameObjectAuto logic_uScriptAct_ForEachListGameObjectAuto_uScriptAct_ForEachListGameObjectAuto_73 = new uScriptAct_ForEachListGameObjectAuto( );
   private UnityEngine.GameObject[] logic_uScriptAct_ForEachListGameObjectAuto_GameObjectList_73 = new GameObject[] {};
   /// <summary>
   /// Immediate starts true here and on each of the other four list-loop nodes, and Done and
   /// Iteration also start true.
   /// </summary>
   private System.Boolean logic_uScriptAct_ForEachListGameObjectAuto_Immediate_73 = (bool)true;
   private bool logic_uScriptAct_ForEachListGameObjectAuto_Done_73 = (bool)true;
   private bool logic_uScriptAct_ForEachListGameObjectAuto_Iteration_73 = (bool)true;
   /// <summary>
   /// Second list-loop node object. It has its own list field, so filling the first loop's list
   /// leaves this one empty.
   /// </summary>
   private uScriptAct_ForEachListGameObjectAuto logic_uScriptAct_ForEachListGameObjectAuto_uScriptAct_ForEachListGameObjectAuto_75 = new uScriptAct_ForEachListGameObjectAuto( );
   private UnityEngine.GameObject[] logic_uScriptAct_ForEachListGameObjectAuto_GameObjectList_75 = new GameObject[] {};
   private System.Boolean logic_uScriptAct_ForEachListGameObjectAuto_Immediate_75 = (bool)true;
   private bool logic_uScriptAct_ForEachListGameObjectAuto_Done_75 = (bool)true;
   private bool logic_uScriptAct_ForEachListGameObjectAuto_Iteration_75 = (bool)true;
   private uScriptAct_GetChildrenByTag logic_uScriptAct_GetChildrenByTag_uScriptAct_GetChildrenByTag_77 = new uScriptAct_GetChildrenByTag( );
   private System.String logic_uScriptAct_GetChildrenByTag_Tag_77 = "gun";
   private System.Boolean logic_uScriptAct_GetChildrenByTag_recursive_77 = (bool)true;
   private bool logic_uScriptAct_GetChildrenByTag_Out_77 = (bool)true;
   private bool logic_uScriptAct_GetChildrenByTag_ChildrenFound_77 = (bool)true;
   private bool logic_uScriptAct_GetChildrenByTag_ChildrenNotFound_77 = (bool)true;
   private uScriptAct_SendSignal logic_uScriptAct_SendSignal_uScriptAct_SendSignal_78 = new uScriptAct_SendSignal( );
   private System.String logic_uScriptAct_SendSignal_signalName_78 = string.Empty;
   private bool logic_uScriptAct_SendSignal_Out_78 = (bool)true;
   /// <summary>
   /// Second cursor-raycast node object, with the same distance of 100 and mask of 32 as the first.
   /// Its fields are separate from the first raycast's, so changing one set leaves the other as it
   /// was.
   /// </summary>
   private uScriptAct_RaycastFromCursor logic_uScriptAct_RaycastFromCursor_uScriptAct_RaycastFromCursor_81 = new uScriptAct_RaycastFromCursor( );
   private System.Single logic_uScriptAct_RaycastFromCursor_Distance_81 = (float)100;
   private UnityEngine.LayerMask logic_uScriptAct_RaycastFromCursor_layerMask_81 = (LayerMask)32;
   private System.Boolean logic_uScriptAct_RaycastFromCursor_include_81 = (bool)true;
   private bool logic_uScriptAct_RaycastFromCursor_NotObstructed_81 = (bool)true;
   private bool logic_uScriptAct_RaycastFromCursor_Obstructed_81 = (bool)true;
   /// <summary>
   /// Second input-filter node object, set to the same key value 323 as the first. Its KeyDown,
   /// KeyHeld and KeyUp flags belong to it alone and start true.
   /// </summary>
   private uScriptAct_OnInputEventFilter logic_uScriptAct_OnInputEventFilter_uScriptAct_OnInputEventFilter_84 = new uScriptAct_OnInputEventFilter( );
   private KeyCode logic_uScriptAct_OnInputEventFilter_KeyCode_84 = (KeyCode)323;
   private bool logic_uScriptAct_OnInputEventFilter_KeyDown_84 = (bool)true;
   private bool logic_uScriptAct_OnInputEventFilter_KeyHeld_84 = (bool)true;
   private bool logic_uScriptAct_OnInputEventFilter_KeyUp_84 = (bool)true;
   /// <summary>
   /// First of the two game-time node objects, and both start with the same three values. Because
   /// they are separate fields, keeping the two in step means editing each one.
   /// </summary>
   private uScriptAct_SetGameTime logic_uScriptAct_SetGameTime_uScriptAct_SetGameTime_86 = new uScriptAct_SetGameTime( );
   private System.Single logic_uScriptAct_SetGameTime_TimeScale_86 = (float)1;
   /// <summary>
   /// 0.02 is one fiftieth, so fifty steps of 0.02 add up to 1.0. The cap of 0.3333333 divided by
   /// 0.02 is about 16.7, so the largest allowed step spans just under seventeen of these fixed
   /// steps.
   /// </summary>
   private System.Single logic_uScriptAct_SetGameTime_FixedTimestep_86 = (float)0.02;
   /// <summary>
   /// 0.3333333 is one third rounded to seven decimal places, stored as a float.
   /// </summary>
   private System.Single logic_uScriptAct_SetGameTime_MaxAllowedTimestep_86 = (float)0.3333333;
   private bool logic_uScriptAct_SetGameTime_Out_86 = (bool)true;
   /// <summary>
   /// Second game-time node object with the same TimeScale of 1, fixed step of 0.02 and cap of
   /// 0.3333333 as the first.
   /// </summary>
   private uScriptAct_SetGameTime logic_uScriptAct_SetGameTime_uScriptAct_SetGameTime_89 = new uScriptAct_SetGameTime( );
   private System.Single logic_uScriptAct_SetGameTime_TimeScale_89 = (float)1;
   private System.Single logic_uScriptAct_SetGameTime_FixedTimestep_89 = (float)0.02;
   private System.Single logic_uScriptAct_SetGameTime_MaxAllowedTimestep_89 = (float)0.3333333;
   private bool logic_uScriptAct_SetGameTime_Out_89 = (bool)true;
   private uScriptAct_GetComponentsVector3 logic_uScriptAct_GetComponentsVector3_uScriptAct_GetComponentsVector3_91 = new uScriptAct_GetComponentsVector3( );
   private UnityEngine.Vector3 logic_uScriptAct_GetComponentsVector3_InputVector3_91 = new Vector3( );
   private bool logic_uScriptAct_GetComponentsVector3_Out_91 = (bool)true;
   /// <summary>
   /// Third subtraction node object. Its A and B start at (0,0,0), like those of the other four
   /// subtraction nodes.
   /// </summary>
   private uScriptAct_SubtractVector3 logic_uScriptAct_SubtractVector3_uScriptAct_SubtractVector3_92 = new uScriptAct_SubtractVector3( );
   private UnityEngine.Vector3 logic_uScriptAct_SubtractVector3_A_92 = new Vector3( );
   private UnityEngine.Vector3 logic_uScriptAct_SubtractVector3_B_92 = new Vector3( );
   private bool logic_uScriptAct_SubtractVector3_Out_92 = (bool)true;
   private uScriptAct_Concatenate logic_uScriptAct_Concatenate_uScriptAct_Concatenate_94 = new uScriptAct_Concatenate( );
   private System.Object[] logic_uScriptAct_Concatenate_A_94 = new System.Object[]{"SCALE "};
   private System.Object[] logic_uScriptAct_Concatenate_B_94 = new System.Object[] { };
   private System.String logic_uScriptAct_Concatenate_Separator_94 = string.Empty;
   private bool logic_uScriptAct_Concatenate_Out_94 = (bool)true;
   /// <summary>
   /// Third tag-search node object, with the same "gun" tag and recursive value as the other four.
   /// </summary>
   private uScriptAct_GetChildrenByTag logic_uScriptAct_GetChildrenByTag_uScriptAct_GetChildrenByTag_95 = new uScriptAct_GetChildrenByTag( );
   private System.String logic_uScriptAct_GetChildrenByTag_Tag_95 = "gun";
   private System.Boolean logic_uScriptAct_GetChildrenByTag_recursive_95 = (bool)true;
   private bool logic_uScriptAct_GetChildrenByTag_Out_95 = (bool)true;
   private bool logic_uScriptAct_GetChildrenByTag_ChildrenFound_95 = (bool)true;
   private bool logic_uScriptAct_GetChildrenByTag_ChildrenNotFound_95 = (bool)true;
   private uScriptCon_CompareGameObjects logic_uScriptCon_CompareGameObjects_uScriptCon_CompareGameObjects_101 = new uScriptCon_CompareGameObjects( );
   private bool logic_uScriptCon_CompareGameObjects_ReportNull_101 = (bool)true;
   private bool logic_uScriptCon_CompareGameObjects_Same_101 = (bool)true;
   private bool logic_uScriptCon_CompareGameObjects_Different_101 = (bool)true;
   private uScriptCon_CompareGameObjects logic_uScriptCon_CompareGameObjects_uScriptCon_CompareGameObjects_103 = new uScriptCon_CompareGameObjects( );
   private bool logic_uScriptCon_CompareGameObjects_ReportNull_103 = (bool)true;
   private bool logic_uScriptCon_CompareGameObjects_Same_103 = (bool)true;
   private bool logic_uScriptCon_CompareGameObjects_Different_103 = (bool)true;
   private uScriptAct_SendSignal logic_uScriptAct_SendSignal_uScriptAct_SendSignal_104 = new uScriptAct_SendSignal( );
   private System.String logic_uScriptAct_SendSignal_signalName_104 = string.Empty;
   private bool logic_uScriptAct_SendSignal_Out_104 = (bool)true;
   private uScriptAct_Toggle logic_uScriptAct_Toggle_uScriptAct_Toggle_105 = new uScriptAct_Toggle( );
   private GameObject[] logic_uScriptAct_Toggle_Target_105 = new GameObject[] {};
   private bool logic_uScriptAct_Toggle_IgnoreChildren_105 = (bool)true;
   private bool logic_uScriptAct_Toggle_Out_105 = (bool)true;
   private uScriptCon_CompareGameObjects logic_uScriptCon_CompareGameObjects_uScriptCon_CompareGameObjects_106 = new uScriptCon_CompareGameObjects( );
   private bool logic_uScriptCon_CompareGameObjects_ReportNull_106 = (bool)true;
   private bool logic_uScriptCon_CompareGameObjects_Same_106 = (bool)true;
   private bool logic_uScriptCon_CompareGameObjects_Different_106 = (bool)true;
   private uScriptAct_Toggle logic_uScriptAct_Toggle_uScriptAct_Toggle_108 = new uScriptAct_Toggle( );
   private GameObject[] logic_uScriptAct_Toggle_Target_108 = new GameObject[] {};
   private bool logic_uScriptAct_Toggle_IgnoreChildren_108 = (bool)true;
   private bool logic_uScriptAct_Toggle_Out_108 = (bool)true;
   /// <summary>
   /// Third addition node object. Both of its operand arrays start empty.
   /// </summary>
   private uScriptAct_AddVector3 logic_uScriptAct_AddVector3_uScriptAct_AddVector3_112 = new uScriptAct_AddVector3( );
   private UnityEngine.Vector3[] logic_uScriptAct_AddVector3_A_112 = new Vector3[] { };
   private UnityEngine.Vector3[] logic_uScriptAct_AddVector3_B_112 = new Vector3[] { };
   private bool logic_uScriptAct_AddVector3_Out_112 = (bool)true;
   /// <summary>
   /// Third list-loop node object. Its list starts empty and belongs to it alone.
   /// </summary>
   private uScriptAct_ForEachListGameObjectAuto logic_uScriptAct_ForEachListGameObjectAuto_uScriptAct_ForEachListGameObjectAuto_114 = new uScriptAct_ForEachListGameObjectAuto( );
   private UnityEngine.GameObject[] logic_uScriptAct_ForEachListGameObjectAuto_GameObjectList_114 = new GameObject[] {};
   private System.Boolean logic_uScriptAct_ForEachListGameObjectAuto_Immediate_114 = (bool)true;
   private bool logic_uScriptAct_ForEachListGameObjectAuto_Done_114 = (bool)true;
   private bool logic_uScriptAct_ForEachListGameObjectAuto_Iteration_114 = (bool)true;
   private uScriptCon_CompareGameObjects logic_uScriptCon_CompareGameObjects_uScriptCon_CompareGameObjects_116 = new uScriptCon_CompareGameObjects( );
   private bool logic_uScriptCon_CompareGameObjects_ReportNull_116 = (bool)true;
   private bool logic_uScriptCon_CompareGameObjects_Same_116 = (bool)true;
   private bool logic_uScriptCon_CompareGameObjects_Different_116 = (bool)true;
   private uScriptCon_CompareGameObjects logic_uScriptCon_CompareGameObjects_uScriptCon_CompareGameObjects_117 = new uScriptCon_CompareGameObjects( );
   private bool logic_uScriptCon_CompareGameObjects_ReportNull_117 = (bool)true;
   private bool logic_uScriptCon_CompareGameObjects_Same_117 = (bool)true;
   private bool logic_uScriptCon_CompareGameObjects_Different_117 = (bool)true;
   private uScriptAct_AddVector3 logic_uScriptAct_AddVector3_uScriptAct_AddVector3_120 = new uScriptAct_AddVector3( );
   private UnityEngine.Vector3[] logic_uScriptAct_AddVector3_A_120 = new Vector3[] { };
   private UnityEngine.Vector3[] logic_uScriptAct_AddVector3_B_120 = new Vector3[] { };
   private bool logic_uScriptAct_AddVector3_Out_120 = (bool)true;
   private uScriptAct_Toggle logic_uScriptAct_Toggle_uScriptAct_Toggle_121 = new uScriptAct_Toggle( );
   private GameObject[] logic_uScriptAct_Toggle_Target_121 = new GameObject[] {};
   private bool logic_uScriptAct_Toggle_IgnoreChildren_121 = (bool)true;
   private bool logic_uScriptAct_Toggle_Out_121 = (bool)true;
   private uScriptAct_SubtractVector3 logic_uScriptAct_SubtractVector3_uScriptAct_SubtractVector3_123 = new uScriptAct_SubtractVector3( );
   private UnityEngine.Vector3 logic_uScriptAct_SubtractVector3_A_123 = new Vector3( );
   private UnityEngine.Vector3 logic_uScriptAct_SubtractVector3_B_123 = new Vector3( );
   private bool logic_uScriptAct_SubtractVector3_Out_123 = (bool)true;
   private uScriptAct_Concatenate logic_uScriptAct_Concatenate_uScriptAct_Concatenate_124 = new uScriptAct_Concatenate( );
   private System.Object[] logic_uScriptAct_Concatenate_A_124 = new System.Object[]{"SCALE "};
   private System.Object[] logic_uScriptAct_Concatenate_B_124 = new System.Object[] { };
   private System.String logic_uScriptAct_Concatenate_Separator_124 = string.Empty;
   private bool logic_uScriptAct_Concatenate_Out_124 = (bool)true;
   private uScriptAct_GetChildrenByTag logic_uScriptAct_GetChildrenByTag_uScriptAct_GetChildrenByTag_130 = new uScriptAct_GetChildrenByTag( );
   private System.String logic_uScriptAct_GetChildrenByTag_Tag_130 = "gun";
   private System.Boolean logic_uScriptAct_GetChildrenByTag_recursive_130 = (bool)true;
   private bool logic_uScriptAct_GetChildrenByTag_Out_130 = (bool)true;
   private bool logic_uScriptAct_GetChildrenByTag_ChildrenFound_130 = (bool)true;
   private bool logic_uScriptAct_GetChildrenByTag_ChildrenNotFound_130 = (bool)true;
   private uScriptAct_ForEachListGameObjectAuto logic_uScriptAct_ForEachListGameObjectAuto_uScriptAct_ForEachListGameObjectAuto_132 = new uScriptAct_ForEachListGameObjectAuto( );
   private UnityEngine.GameObject[] logic_uScriptAct_ForEachListGameObjectAuto_GameObjectList_132 = new GameObject[] {};
   private System.Boolean logic_uScriptAct_ForEachListGameObjectAuto_Immediate_132 = (bool)true;
   private bool logic_uScriptAct_ForEachListGameObjectAuto_Done_132 = (bool)true;
   private bool logic_uScriptAct_ForEachListGameObjectAuto_Iteration_132 = (bool)true;
   private uScriptCon_CompareGameObjects logic_uScriptCon_CompareGameObjects_uScriptCon_CompareGameObjects_134 = new uScriptCon_CompareGameObjects( );
   private bool logic_uScriptCon_CompareGameObjects_ReportNull_134 = (bool)true;
   private bool logic_uScriptCon_CompareGameObjects_Same_134 = (bool)true;
   private bool logic_uScriptCon_CompareGameObjects_Different_134 = (bool)true;
   private uScriptAct_SendSignal logic_uScriptAct_SendSignal_uScriptAct_SendSignal_135 = new uScriptAct_SendSignal( );
   private System.String logic_uScriptAct_SendSignal_signalName_135 = string.Empty;
   private bool logic_uScriptAct_SendSignal_Out_135 = (bool)true;
   private uScriptAct_Toggle logic_uScriptAct_Toggle_uScriptAct_Toggle_138 = new uScriptAct_Toggle( );
   private GameObject[] logic_uScriptAct_Toggle_Target_138 = new GameObject[] {};
   private bool logic_uScriptAct_Toggle_IgnoreChildren_138 = (bool)true;
   private bool logic_uScriptAct_Toggle_Out_138 = (bool)true;
   private uScriptAct_GetComponentsVector3 logic_uScriptAct_GetComponentsVector3_uScriptAct_GetComponentsVector3_141 = new uScriptAct_GetComponentsVector3( );
   private UnityEngine.Vector3 logic_uScriptAct_GetComponentsVector3_InputVector3_141 = new Vector3( );
   private bool logic_uScriptAct_GetComponentsVector3_Out_141 = (bool)true;
   private uScriptAct_Concatenate logic_uScriptAct_Concatenate_uScriptAct_Concatenate_145 = new uScriptAct_Concatenate( );
   private System.Object[] logic_uScriptAct_Concatenate_A_145 = new System.Object[]{"SCALE "};
   private System.Object[] logic_uScriptAct_Concatenate_B_145 = new System.Object[] { };
   private System.String logic_uScriptAct_Concatenate_Separator_145 = string.Empty;
   private bool logic_uScriptAct_Concatenate_Out_145 = (bool)true;
   private uScriptAct_GetComponentsVector3 logic_uScriptAct_GetComponentsVector3_uScriptAct_GetComponentsVector3_147 = new uScriptAct_GetComponentsVector3( );
   private UnityEngine.Vector3 logic_uScriptAct_GetComponentsVector3_InputVector3_147 = new Vector3( );
   private bool logic_uScriptAct_GetComponentsVector3_Out_147 = (bool)true;
   /// <summary>
   /// First of five game-object setting node objects. Each of the five has only an Out field here,
   /// with no stored input or target value, unlike the other nodes.
   /// </summary>
   private uScriptAct_SetGameObject logic_uScriptAct_SetGameObject_uScriptAct_SetGameObject_149 = new uScriptAct_SetGameObject( );
   private bool logic_uScriptAct_SetGameObject_Out_149 = (bool)true;
   private uScriptAct_SetGameObject logic_uScriptAct_SetGameObject_uScriptAct_SetGameObject_151 = new uScriptAct_SetGameObject( );
   private bool logic_uScriptAct_SetGameObject_Out_151 = (bool)true;
   private uScriptAct_SetGameObject logic_uScriptAct_SetGameObject_uScriptAct_SetGameObject_154 = new uScriptAct_SetGameObject( );
   private bool logic_uScriptAct_SetGameObject_Out_154 = (bool)true;
   private uScriptAct_Concatenate logic_uScriptAct_Concatenate_uScriptAct_Concatenate_158 = new uScriptAct_Concatenate( );
   private System.Object[] logic_uScriptAct_Concatenate_A_158 = new System.Object[]{"SCALE "};
   private System.Object[] logic_uScriptAct_Concatenate_B_158 = new System.Object[] { };
   private System.String logic_uScriptAct_Concatenate_Separator_158 = string.Empty;
   private bool logic_uScriptAct_Concatenate_Out_158 = (bool)true;
   private uScriptAct_GetComponentsVector3 logic_uScriptAct_GetComponentsVector3_uScriptAct_GetComponentsVector3_159 = new uScriptAct_GetComponentsVector3( );
   private UnityEngine.Vector3 logic_uScriptAct_GetComponentsVector3_InputVector3_159 = new Vector3( );
   private bool logic_uScriptAct_GetComponentsVector3_Out_159 = (bool)true;
   private uScriptAct_SetGameObject logic_uScriptAct_SetGameObject_uScriptAct_SetGameObject_162 = new uScriptAct_SetGameObject( );
   private bool logic_uScriptAct_SetGameObject_Out_162 = (bool)true;
   /// <summary>
   /// Last of the five subtraction node objects. Its A and B start at (0,0,0).
   /// </summary>
   private uScriptAct_SubtractVector3 logic_uScriptAct_SubtractVector3_uScriptAct_SubtractVector3_387 = new uScriptAct_SubtractVector3( );
   private UnityEngine.Vector3 logic_uScriptAct_SubtractVector3_A_387 = new Vector3( );
   private UnityEngine.Vector3 logic_uScriptAct_SubtractVector3_B_387 = new Vector3( );
   private bool logic_uScriptAct_SubtractVector3_Out_387 = (bool)true;
   /// <summary>
   /// Last of the five tag-search node objects, still using "gun" with recursive true.
   /// </summary>
   private uScriptAct_GetChildrenByTag logic_uScriptAct_GetChildrenByTag_uScriptAct_GetChildrenByTag_390 = new uScriptAct_GetChildrenByTag( );
   private System.String logic_uScriptAct_GetChildrenByTag_Tag_390 = "gun";
   private System.Boolean logic_uScriptAct_GetChildrenByTag_recursive_390 = (bool)true;
   private bool logic_uScriptAct_GetChildrenByTag_Out_390 = (bool)true;
   private bool logic_uScriptAct_GetChildrenByTag_ChildrenFound_390 = (bool)true;
   private bool logic_uScriptAct_GetChildrenByTag_ChildrenNotFound_390 = (bool)true;
   private uScriptAct_Concatenate logic_uScriptAct_Concatenate_uScriptAct_Concatenate_392 = new uScriptAct_Concatenate( );
   private System.Object[] logic_uScriptAct_Concatenate_A_392 = new System.Object[]{"SCALE "};
   private System.Object[] logic_uScriptAct_Concatenate_B_392 = new System.Object[] { };
   private System.String logic_uScriptAct_Concatenate_Separator_392 = string.Empty;
   private bool logic_uScriptAct_Concatenate_Out_392 = (bool)true;
   /// <summary>
   /// Last of the five list-loop node objects, with an empty starting list and Immediate true.
   /// </summary>
   private uScriptAct_ForEachListGameObjectAuto logic_uScriptAct_ForEachListGameObjectAuto_uScriptAct_ForEachListGameObjectAuto_396 = new uScriptAct_ForEachListGameObjectAuto( );
   private UnityEngine.GameObject[] logic_uScriptAct_ForEachListGameObjectAuto_GameObjectList_396 = new GameObject[] {};
   private System.Boolean logic_uScriptAct_ForEachListGameObjectAuto_Immediate_396 = (bool)true;
   private bool logic_uScriptAct_ForEachListGameObjectAuto_Done_396 = (bool)true;
   private bool logic_uScriptAct_ForEachListGameObjectAuto_Iteration_396 = (bool)true;
   private uScriptAct_AddVector3 logic_uScriptAct_AddVector3_uScriptAct_AddVector3_397 = new uScriptAct_AddVector3( );
   private UnityEngine.Vector3[] logic_uScriptAct_AddVector3_A_397 = new Vector3[] { };
   private UnityEngine.Vector3[] logic_uScriptAct_AddVector3_B_397 = new Vector3[] { };
   private bool logic_uScriptAct_AddVector3_Out_397 = (bool)true;
   private uScriptAct_SendSignal logic_uScriptAct_SendSignal_uScriptAct_SendSignal_398 = new uScriptAct_SendSignal( );
   private System.String logic_uScriptAct_SendSignal_signalName_398 = string.Empty;
   private bool logic_uScriptAct_SendSignal_Out_398 = (bool)true;
   /// <summary>
   /// Two of the eleven toggles sit here with a game-object setter between them. Each has its own
   /// empty target array and its own IgnoreChildren flag set to true.
   /// </summary>
   private uScriptAct_Toggle logic_uScriptAct_Toggle_uScriptAct_Toggle_403 = new uScriptAct_Toggle( );
   private GameObject[] logic_uScriptAct_Toggle_Target_403 = new GameObject[] {};
   private bool logic_uScriptAct_Toggle_IgnoreChildren_403 = (bool)true;
   private bool logic_uScriptAct_Toggle_Out_403 = (bool)true;
   private uScriptAct_SetGameObject logic_uScriptAct_SetGameObject_uScriptAct_SetGameObject_404 = new uScriptAct_SetGameObject( );
   private bool logic_uScriptAct_SetGameObject_Out_404 = (bool)true;
   private uScriptAct_Toggle logic_uScriptAct_Toggle_uScriptAct_Toggle_405 = new uScriptAct_Toggle( );
   private GameObject[] logic_uScriptAct_Toggle_Target_405 = new GameObject[] {};
   private bool logic_uScriptAct_Toggle_IgnoreChildren_405 = (bool)true;
   private bool logic_uScriptAct_Toggle_Out_405 = (bool)true;
   /// <summary>
   /// Ninth of the ten splitting node objects. Its input starts at (0,0,0), so every component read
   /// from it before it is set is 0.
   /// </summary>
   private uScriptAct_GetComponentsVector3 logic_uScriptAct_GetComponentsVector3_uScriptAct_GetComponentsVector3_410 = new uScriptAct_GetComponentsVector3( );
   private UnityEngine.Vector3 logic_uScriptAct_GetComponentsVector3_InputVector3_410 = new Vector3( );
   private bool logic_uScriptAct_GetComponentsVector3_Out_410 = (bool)true;
   /// <summary>
   /// Three comparison node objects in a row, each with its own ReportNull, Same and Different
   /// fields. All nine of these flags start true.
   /// </summary>
   private uScriptCon_CompareGameObjects logic_uScriptCon_CompareGameObjects_uScriptCon_CompareGameObjects_411 = new uScriptCon_CompareGameObjects( );
   private bool logic_uScriptCon_CompareGameObjects_ReportNull_411 = (bool)true;
   private bool logic_uScriptCon_CompareGameObjects_Same_411 = (bool)true;
   private bool logic_uScriptCon_CompareGameObjects_Different_411 = (bool)true;
   private uScriptCon_CompareGameObjects logic_uScriptCon_CompareGameObjects_uScriptCon_CompareGameObjects_412 = new uScriptCon_CompareGameObjects( );
   private bool logic_uScriptCon_CompareGameObjects_ReportNull_412 = (bool)true;
   private bool logic_uScriptCon_CompareGameObjects_Same_412 = (bool)true;
   private bool logic_uScriptCon_CompareGameObjects_Different_412 = (bool)true;
   private uScriptCon_CompareGameObjects logic_uScriptCon_CompareGameObjects_uScriptCon_CompareGameObjects_413 = new uScriptCon_CompareGameObjects( );
   private bool logic_uScriptCon_CompareGameObjects_ReportNull_413 = (bool)true;
   private bool logic_uScriptCon_CompareGameObjects_Same_413 = (bool)true;
   private bool logic_uScriptCon_CompareGameObjects_Different_413 = (bool)true;
   /// <summary>
   /// Last of the ten concatenation node objects, again holding "SCALE " in A with an empty B and
   /// an empty separator.
   /// </summary>
   private uScriptAct_Concatenate logic_uScriptAct_Concatenate_uScriptAct_Concatenate_457 = new uScriptAct_Concatenate( );
   private System.Object[] logic_uScriptAct_Concatenate_A_457 = new System.Object[]{"SCALE "};
   private System.Object[] logic_uScriptAct_Concatenate_B_457 = new System.Object[] { };
   private System.String logic_uScriptAct_Concatenate_Separator_457 = string.Empty;
   private bool logic_uScriptAct_Concatenate_Out_457 = (bool)true;
   /// <summary>
   /// Last of the ten splitting node objects, starting at (0,0,0).
   /// </summary>
   private uScriptAct_GetComponentsVector3 logic_uScriptAct_GetComponentsVector3_uScriptAct_GetComponentsVector3_460 = new uScriptAct_GetComponentsVector3( );
   private UnityEngine.Vector3 logic_uScriptAct_GetComponentsVector3_InputVector3_460 = new Vector3( );
   private bool logic_uScriptAct_GetComponentsVector3_Out_460 = (bool)true;
   //Property Types - internal variables to maintain state for properties a node might have (set in the editor, constant)
   private System.String property_text_Detox_ScriptEditor_Parameter_text_26 = string.Empty;
   /// <summary>
   /// There are ten text property fields and ten localScale property fields. Every text field
   /// starts as string.Empty and every localScale field starts at (0,0,0).
   /// </summary>
   private System.String property_text_Detox_ScriptEditor_Parameter_text_30 = string.Empty;
   /// <summary>
   /// Left at its starting value, this holds (0,0,0). Used as a Transform.localScale, that value
   /// would give zero size on every axis, while (1,1,1) is the unscaled size.
   /// </summary>
   private UnityEngine.Vector3 property_localScale_Detox_ScriptEditor_Parameter_localScale_32 = new Vector3( );
   private UnityEngine.Vector3 property_localScale_Detox_ScriptEditor_Parameter_localScale_33 = new Vector3( );
   private UnityEngine.Vector3 property_localScale_Detox_ScriptEditor_Parameter_localScale_36 = new Vector3( );
   private System.String property_text_Detox_ScriptEditor_Parameter_text_42 = string.Empty;
   private UnityEngine.Vector3 property_localScale_Detox_ScriptEditor_Parameter_localScale_51 = new Vector3( );
   private System.String property_text_Detox_ScriptEditor_Parameter_text_53 = string.Empty;
   private System.String property_text_Detox_ScriptEditor_Parameter_text_97 = string.Empty;
   /// <summary>
   /// Like every localScale property here, this starts at (0,0,0). For example, adding SCALE_STEP
   /// once to (1,1,1) would give (1.1,1.1,1.1) to store in a field like this.
   /// </summary>
   private UnityEngine.Vector3 property_localScale_Detox_ScriptEditor_Parameter_localScale_113 = new Vector3( );
   private System.String property_text_Detox_ScriptEditor_Parameter_text_126 = string.Empty;
   private UnityEngine.Vector3 property_localScale_Detox_ScriptEditor_Parameter_localScale_128 = new Vector3( );
   private System.String property_text_Detox_ScriptEditor_Parameter_text_146 = string.Empty;
   private UnityEngine.Vector3 property_localScale_Detox_ScriptEditor_Parameter_localScale_148 = new Vector3( );
   /// <summary>
   /// Starts as string.Empty. Like the other nine text properties, it has no text until something
   /// writes to it.
   /// </summary>
   private System.String property_text_Detox_ScriptEditor_Parameter_text_157 = string.Empty;
   private UnityEngine.Vector3 property_localScale_Detox_ScriptEditor_Parameter_localScale_161 = new Vector3( );
   private System.String property_text_Detox_ScriptEditor_Parameter_text_406 = string.Empty;
   private UnityEngine.Vector3 property_localScale_Detox_ScriptEditor_Parameter_localScale_409 = new Vector3( );
   /// <summary>
   /// This is the last of the ten localScale properties, and it also starts at (0,0,0).
   /// </summary>
   private UnityEngine.Vector3 property_localScale_Detox_ScriptEditor_Parameter_localScale_458 = new Vector3( );
   /// <summary>
   /// This is the last of the ten text properties, and it also starts as string.Empty.
   /// </summary>
   private System.String property_text_Detox_ScriptEditor_Parameter_text_459 = string.Empty;

}
