/*
 * Declares the state of a serializable uScriptLogic subclass and no behaviour: scene object slots,
 * a few private control values, and groups of input and output fields that share a numeric suffix.
 * The public GameObject fields are the ones Unity serializes for this class, and each of them has
 * a private companion with the same name plus a _previous suffix. Fields sharing a suffix belong
 * together, so the camera, hit object, distance, location and normal ending in _3 form one raycast
 * group. Comparison, vector, concatenation, child lookup, loop, signal and object-setting fields
 * are grouped the same way. Every field starts at a zero, false, empty or null value except the
 * WaitOneFrame setting, the 1000 constant, the ShortSearch modes, the by-name comparison flags and
 * five fields that construct new GameObjects.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[System.Serializable]
[NodePath("Graphs")]
[FriendlyName("Untitled", "")]
public partial class TECH_WINDOW : uScriptLogic
{
   /// <summary>
   /// The host object and GUI listener references start null and the registration flag below starts
   /// false, so a new instance holds no link to a scene object or GUI listener until these are
   /// assigned.
   /// </summary>
   private GameObject parentGameObject = null;
   private uScript_GUI thisScriptsOnGuiListener = null;
   private bool m_RegisteredForEvents = false;
   /// <summary>
   /// The enum declares a single member, so this field starts at WaitOneFrame and that is the only
   /// named value it can be given.
   /// </summary>
   private TECH_WINDOW.ContinueExecution m_ContinueExecution = TECH_WINDOW.ContinueExecution.WaitOneFrame;
   private enum ContinueExecution { WaitOneFrame }
   /// <summary>
   /// Starts false, so a freshly constructed instance does not begin in the breakpoint state.
   /// </summary>
   private bool m_Breakpoint = false;
   /// <summary>
   /// A const is fixed when the code is built and shared by every instance, unlike relayCallCount
   /// beside it, which is an ordinary per-instance counter starting at 0.
   /// </summary>
   private const int MaxRelayCallCount = 1000;
   private int relayCallCount = 0;

   #region Variables
   /// <summary>
   /// Public, so Unity serializes and shows it; cont_previous below has no initializer and so
   /// starts null, like every reference field left without one.
   /// </summary>
   public GameObject cont;
   /// <summary>
   /// Fields declared without an access modifier are private in a C# class, so this and the other
   /// unmarked fields are exactly as private as the ones marked private.
   /// </summary>
   GameObject cont_previous;
   /// <summary>
   /// The (float) 0 cast turns the integer literal 0 into 0f; each numbered local float starts at
   /// zero on its own and shares no storage with the others.
   /// </summary>
   float local_109_System_Single = (float) 0;
   /// <summary>
   /// default(GameObject) is null for a reference type, so this and the fields written with an
   /// explicit null start out the same.
   /// </summary>
   GameObject local_115_UnityEngine_GameObject = default(GameObject);
   GameObject local_115_UnityEngine_GameObject_previous = null;
   float local_122_System_Single = (float) 0;
   GameObject local_129_UnityEngine_GameObject = default(GameObject);
   GameObject local_129_UnityEngine_GameObject_previous = null;
   float local_142_System_Single = (float) 0;
   float local_156_System_Single = (float) 0;
   float local_25_System_Single = (float) 0;
   float local_31_System_Single = (float) 0;
   float local_401_System_Single = (float) 0;
   GameObject local_408_UnityEngine_GameObject = default(GameObject);
   GameObject local_408_UnityEngine_GameObject_previous = null;
   float local_43_System_Single = (float) 0;
   float local_455_System_Single = (float) 0;
   float local_58_System_Single = (float) 0;
   GameObject local_6_UnityEngine_GameObject = default(GameObject);
   GameObject local_6_UnityEngine_GameObject_previous = null;
   GameObject local_74_UnityEngine_GameObject = default(GameObject);
   GameObject local_74_UnityEngine_GameObject_previous = null;
   GameObject local_79_UnityEngine_GameObject = default(GameObject);
   GameObject local_79_UnityEngine_GameObject_previous = null;
   GameObject local_85_UnityEngine_GameObject = default(GameObject);
   GameObject local_85_UnityEngine_GameObject_previous = null;
   /// <summary>
   /// Camera slot starting null; nothing in these declarations assigns it a camera.
   /// </summary>
   UnityEngine.Camera local_GUI_CAMERA_UnityEngine_Camera = default(UnityEngine.Camera);
   /// <summary>
   /// Public slot with its private _previous companion, following the same pairing as cont.
   /// </summary>
   public GameObject restart;
   GameObject restart_previous;
   /// <summary>
   /// Public slot for the selected ship, paired with selected_ship_previous, which starts null.
   /// </summary>
   public GameObject selected_ship;
   GameObject selected_ship_previous;
   /// <summary>
   /// Five ship entries each declare five public slots, the object itself plus MESH, SIZE_MINUS,
   /// SIZE_PLUS and SIZE_TEXT, giving 25 public fields; with cont, restart and selected_ship that
   /// makes 28 serialized GameObject slots, each with a _previous companion.
   /// </summary>
   public GameObject ship1;
   GameObject ship1_previous;
   public GameObject ship1_MESH;
   GameObject ship1_MESH_previous;
   public GameObject ship1_SIZE_MINUS;
   GameObject ship1_SIZE_MINUS_previous;
   public GameObject ship1_SIZE_PLUS;
   GameObject ship1_SIZE_PLUS_previous;
   public GameObject ship1_SIZE_TEXT;
   GameObject ship1_SIZE_TEXT_previous;
   public GameObject ship2;
   GameObject ship2_previous;
   public GameObject ship2_MESH;
   GameObject ship2_MESH_previous;
   public GameObject ship2_SIZE_MINUS;
   GameObject ship2_SIZE_MINUS_previous;
   public GameObject ship2_SIZE_PLUS;
   GameObject ship2_SIZE_PLUS_previous;
   public GameObject ship2_SIZE_TEXT;
   GameObject ship2_SIZE_TEXT_previous;
   public GameObject ship3;
   GameObject ship3_previous;
   public GameObject ship3_MESH;
   GameObject ship3_MESH_previous;
   public GameObject ship3_SIZE_MINUS;
   GameObject ship3_SIZE_MINUS_previous;
   public GameObject ship3_SIZE_PLUS;
   GameObject ship3_SIZE_PLUS_previous;
   public GameObject ship3_SIZE_TEXT;
   GameObject ship3_SIZE_TEXT_previous;
   public GameObject ship4;
   GameObject ship4_previous;
   public GameObject ship4_MESH;
   GameObject ship4_MESH_previous;
   public GameObject ship4_SIZE_MINUS;
   GameObject ship4_SIZE_MINUS_previous;
   public GameObject ship4_SIZE_PLUS;
   GameObject ship4_SIZE_PLUS_previous;
   public GameObject ship4_SIZE_TEXT;
   GameObject ship4_SIZE_TEXT_previous;
   public GameObject ship5;
   GameObject ship5_previous;
   public GameObject ship5_MESH;
   GameObject ship5_MESH_previous;
   public GameObject ship5_SIZE_MINUS;
   GameObject ship5_SIZE_MINUS_previous;
   public GameObject ship5_SIZE_PLUS;
   GameObject ship5_SIZE_PLUS_previous;
   public GameObject ship5_SIZE_TEXT;
   GameObject ship5_SIZE_TEXT_previous;
   /// <summary>
   /// Both connection fields start null and are separate slots, one per suffix, 12 and 23.
   /// </summary>
   GameObject owner_Connection_12 = null;
   GameObject owner_Connection_23 = null;
   /// <summary>
   /// Raycast group 3: the camera starts null and showRay false, while the hit object, distance,
   /// location and normal start at null, 0 and the zero vector, because new Vector3() on a struct
   /// yields (0, 0, 0).
   /// </summary>
   UnityEngine.Camera logic_uScriptAct_RaycastFromCursor_Camera_3 = default(UnityEngine.Camera);
   private System.Boolean logic_uScriptAct_RaycastFromCursor_showRay_3 = (bool) false;
   GameObject logic_uScriptAct_RaycastFromCursor_HitObject_3 = null;
   float logic_uScriptAct_RaycastFromCursor_HitDistance_3 = (float) 0;
   UnityEngine.Vector3 logic_uScriptAct_RaycastFromCursor_HitLocation_3 = new Vector3();
   UnityEngine.Vector3 logic_uScriptAct_RaycastFromCursor_HitNormal_3 = new Vector3();
   /// <summary>
   /// Comparison group 5: both objects start null and the flags are set to compare by name, not by
   /// tag; every comparison group declared below is initialised with this same flag pair.
   /// </summary>
   GameObject logic_uScriptCon_CompareGameObjects_A_5 = default(GameObject);
   GameObject logic_uScriptCon_CompareGameObjects_B_5 = null;
   private System.Boolean logic_uScriptCon_CompareGameObjects_CompareByTag_5 = (bool) false;
   private System.Boolean logic_uScriptCon_CompareGameObjects_CompareByName_5 = (bool) true;
   GameObject logic_uScriptCon_CompareGameObjects_A_9 = default(GameObject);
   GameObject logic_uScriptCon_CompareGameObjects_B_9 = null;
   private System.Boolean logic_uScriptCon_CompareGameObjects_CompareByTag_9 = (bool) false;
   private System.Boolean logic_uScriptCon_CompareGameObjects_CompareByName_9 = (bool) true;
   /// <summary>
   /// Boolean target that starts false.
   /// </summary>
   private System.Boolean logic_uScriptAct_SetBool_Target_10 = (bool) false;
   GameObject logic_uScriptCon_CompareGameObjects_A_17 = default(GameObject);
   GameObject logic_uScriptCon_CompareGameObjects_B_17 = null;
   private System.Boolean logic_uScriptCon_CompareGameObjects_CompareByTag_17 = (bool) false;
   private System.Boolean logic_uScriptCon_CompareGameObjects_CompareByName_17 = (bool) true;
   GameObject logic_uScriptCon_CompareGameObjects_A_20 = default(GameObject);
   GameObject logic_uScriptCon_CompareGameObjects_B_20 = null;
   private System.Boolean logic_uScriptCon_CompareGameObjects_CompareByTag_20 = (bool) false;
   private System.Boolean logic_uScriptCon_CompareGameObjects_CompareByName_20 = (bool) true;
   GameObject logic_uScriptCon_CompareGameObjects_A_21 = default(GameObject);
   GameObject logic_uScriptCon_CompareGameObjects_B_21 = default(GameObject);
   private System.Boolean logic_uScriptCon_CompareGameObjects_CompareByTag_21 = (bool) false;
   private System.Boolean logic_uScriptCon_CompareGameObjects_CompareByName_21 = (bool) true;
   /// <summary>
   /// Vector component outputs for group 24; X, Y and Z each start at 0f, as do the component
   /// groups with suffixes 27, 40 and 48.
   /// </summary>
   float logic_uScriptAct_GetComponentsVector3_X_24 = (float) 0;
   float logic_uScriptAct_GetComponentsVector3_Y_24 = (float) 0;
   float logic_uScriptAct_GetComponentsVector3_Z_24 = (float) 0;
   float logic_uScriptAct_GetComponentsVector3_X_27 = (float) 0;
   float logic_uScriptAct_GetComponentsVector3_Y_27 = (float) 0;
   float logic_uScriptAct_GetComponentsVector3_Z_27 = (float) 0;
   /// <summary>
   /// Add and subtract results start as the zero vector, so a result read before any assignment is
   /// (0, 0, 0).
   /// </summary>
   UnityEngine.Vector3 logic_uScriptAct_AddVector3_Result_37 = new Vector3();
   UnityEngine.Vector3 logic_uScriptAct_SubtractVector3_Result_38 = new Vector3();
   float logic_uScriptAct_GetComponentsVector3_X_40 = (float) 0;
   float logic_uScriptAct_GetComponentsVector3_Y_40 = (float) 0;
   float logic_uScriptAct_GetComponentsVector3_Z_40 = (float) 0;
   /// <summary>
   /// Concatenation results start as empty strings and each suffix keeps its own string.
   /// </summary>
   System.String logic_uScriptAct_Concatenate_Result_44 = "";
   System.String logic_uScriptAct_Concatenate_Result_45 = "";
   System.String logic_uScriptAct_Concatenate_Result_46 = "";
   float logic_uScriptAct_GetComponentsVector3_X_48 = (float) 0;
   float logic_uScriptAct_GetComponentsVector3_Y_48 = (float) 0;
   float logic_uScriptAct_GetComponentsVector3_Z_48 = (float) 0;
   /// <summary>
   /// Comparison group 49 uses default(GameObject) for both sides, which is the same null start as
   /// the explicit null used in groups 5 to 20.
   /// </summary>
   GameObject logic_uScriptCon_CompareGameObjects_A_49 = default(GameObject);
   GameObject logic_uScriptCon_CompareGameObjects_B_49 = default(GameObject);
   private System.Boolean logic_uScriptCon_CompareGameObjects_CompareByTag_49 = (bool) false;
   private System.Boolean logic_uScriptCon_CompareGameObjects_CompareByName_49 = (bool) true;
   GameObject logic_uScriptCon_CompareGameObjects_A_56 = default(GameObject);
   GameObject logic_uScriptCon_CompareGameObjects_B_56 = default(GameObject);
   private System.Boolean logic_uScriptCon_CompareGameObjects_CompareByTag_56 = (bool) false;
   private System.Boolean logic_uScriptCon_CompareGameObjects_CompareByName_56 = (bool) true;
   UnityEngine.Vector3 logic_uScriptAct_AddVector3_Result_57 = new Vector3();
   UnityEngine.Vector3 logic_uScriptAct_SubtractVector3_Result_59 = new Vector3();
   GameObject logic_uScriptCon_CompareGameObjects_A_61 = default(GameObject);
   GameObject logic_uScriptCon_CompareGameObjects_B_61 = default(GameObject);
   private System.Boolean logic_uScriptCon_CompareGameObjects_CompareByTag_61 = (bool) false;
   private System.Boolean logic_uScriptCon_CompareGameObjects_CompareByName_61 = (bool) true;
   System.String logic_uScriptAct_Concatenate_Result_66 = "";
   /// <summary>
   /// The blockUntilLoaded flag for level loading starts false.
   /// </summary>
   private System.Boolean logic_uScriptAct_LoadLevel_blockUntilLoaded_67 = (bool) false;
   /// <summary>
   /// Signal target for group 70 starts null; groups 78, 104, 135 and 398 hold their own separate
   /// targets.
   /// </summary>
   GameObject logic_uScriptAct_SendSignal_objectToSignal_70 = null;
   /// <summary>
   /// Child lookup group 71: the target starts null and the search mode ShortSearch. FirstChild,
   /// Children and ChildrenCount have no initializer, so they start null, null and 0, and reading
   /// Children before it is assigned gives null, not an empty array.
   /// </summary>
   private UnityEngine.GameObject logic_uScriptAct_GetChildrenByTag_Target_71 = null;
   private uScriptAct_GetChildrenByTag.SearchType logic_uScriptAct_GetChildrenByTag_SearchMethod_71 = uScriptAct_GetChildrenByTag.SearchType.ShortSearch;
   private UnityEngine.GameObject logic_uScriptAct_GetChildrenByTag_FirstChild_71;
   private UnityEngine.GameObject[] logic_uScriptAct_GetChildrenByTag_Children_71;
   private System.Int32 logic_uScriptAct_GetChildrenByTag_ChildrenCount_71;
   /// <summary>
   /// Loop group 73: the current object starts null, the index at 0 and Driven false; groups 75,
   /// 114, 132 and 396 repeat this layout with their own state.
   /// </summary>
   GameObject logic_uScriptAct_ForEachListGameObjectAuto_go_73 = null;
   int logic_uScriptAct_ForEachListGameObjectAuto_currentIndex_73 = 0;
   bool logic_uScriptAct_ForEachListGameObjectAuto_Driven_73 = false;
   GameObject logic_uScriptAct_ForEachListGameObjectAuto_go_75 = null;
   int logic_uScriptAct_ForEachListGameObjectAuto_currentIndex_75 = 0;
   bool logic_uScriptAct_ForEachListGameObjectAuto_Driven_75 = false;
   private UnityEngine.GameObject logic_uScriptAct_GetChildrenByTag_Target_77 = null;
   private uScriptAct_GetChildrenByTag.SearchType logic_uScriptAct_GetChildrenByTag_SearchMethod_77 = uScriptAct_GetChildrenByTag.SearchType.ShortSearch;
   private UnityEngine.GameObject logic_uScriptAct_GetChildrenByTag_FirstChild_77;
   private UnityEngine.GameObject[] logic_uScriptAct_GetChildrenByTag_Children_77;
   private System.Int32 logic_uScriptAct_GetChildrenByTag_ChildrenCount_77;
   GameObject logic_uScriptAct_SendSignal_objectToSignal_78 = default(GameObject);
   /// <summary>
   /// Second raycast group with suffix 81, holding its own camera and hit results apart from group
   /// 3, with the same null, false, 0 and zero vector starting values.
   /// </summary>
   UnityEngine.Camera logic_uScriptAct_RaycastFromCursor_Camera_81 = default(UnityEngine.Camera);
   private System.Boolean logic_uScriptAct_RaycastFromCursor_showRay_81 = (bool) false;
   GameObject logic_uScriptAct_RaycastFromCursor_HitObject_81 = null;
   float logic_uScriptAct_RaycastFromCursor_HitDistance_81 = (float) 0;
   UnityEngine.Vector3 logic_uScriptAct_RaycastFromCursor_HitLocation_81 = new Vector3();
   UnityEngine.Vector3 logic_uScriptAct_RaycastFromCursor_HitNormal_81 = new Vector3();
   /// <summary>
   /// Vector component outputs for group 91, each starting at 0f.
   /// </summary>
   float logic_uScriptAct_GetComponentsVector3_X_91 = (float) 0;
   float logic_uScriptAct_GetComponentsVector3_Y_91 = (float) 0;
   float logic_uScriptAct_GetComponentsVector3_Z_91 = (float) 0;
   UnityEngine.Vector3 logic_uScriptAct_SubtractVector3_Result_92 = new Vector3();
   System.String logic_uScriptAct_Concatenate_Result_94 = "";
   /// <summary>
   /// Child lookup group 95 repeats the layout of group 71: null target, ShortSearch mode, and
   /// unset first child, array and count.
   /// </summary>
   private UnityEngine.GameObject logic_uScriptAct_GetChildrenByTag_Target_95 = null;
   private uScriptAct_GetChildrenByTag.SearchType logic_uScriptAct_GetChildrenByTag_SearchMethod_95 = uScriptAct_GetChildrenByTag.SearchType.ShortSearch;
   private UnityEngine.GameObject logic_uScriptAct_GetChildrenByTag_FirstChild_95;
   private UnityEngine.GameObject[] logic_uScriptAct_GetChildrenByTag_Children_95;
   private System.Int32 logic_uScriptAct_GetChildrenByTag_ChildrenCount_95;
   /// <summary>
   /// Comparison groups 101, 103 and 106 each keep their own pair of objects and the same by-name
   /// setting.
   /// </summary>
   GameObject logic_uScriptCon_CompareGameObjects_A_101 = default(GameObject);
   GameObject logic_uScriptCon_CompareGameObjects_B_101 = default(GameObject);
   private System.Boolean logic_uScriptCon_CompareGameObjects_CompareByTag_101 = (bool) false;
   private System.Boolean logic_uScriptCon_CompareGameObjects_CompareByName_101 = (bool) true;
   GameObject logic_uScriptCon_CompareGameObjects_A_103 = default(GameObject);
   GameObject logic_uScriptCon_CompareGameObjects_B_103 = default(GameObject);
   private System.Boolean logic_uScriptCon_CompareGameObjects_CompareByTag_103 = (bool) false;
   private System.Boolean logic_uScriptCon_CompareGameObjects_CompareByName_103 = (bool) true;
   GameObject logic_uScriptAct_SendSignal_objectToSignal_104 = default(GameObject);
   GameObject logic_uScriptCon_CompareGameObjects_A_106 = default(GameObject);
   GameObject logic_uScriptCon_CompareGameObjects_B_106 = default(GameObject);
   private System.Boolean logic_uScriptCon_CompareGameObjects_CompareByTag_106 = (bool) false;
   private System.Boolean logic_uScriptCon_CompareGameObjects_CompareByName_106 = (bool) true;
   UnityEngine.Vector3 logic_uScriptAct_AddVector3_Result_112 = new Vector3();
   /// <summary>
   /// Loop group 114 keeps its own index, so advancing one loop's index leaves the other loop
   /// groups' indexes unchanged.
   /// </summary>
   GameObject logic_uScriptAct_ForEachListGameObjectAuto_go_114 = null;
   int logic_uScriptAct_ForEachListGameObjectAuto_currentIndex_114 = 0;
   bool logic_uScriptAct_ForEachListGameObjectAuto_Driven_114 = false;
   GameObject logic_uScriptCon_CompareGameObjects_A_116 = default(GameObject);
   GameObject logic_uScriptCon_CompareGameObjects_B_116 = default(GameObject);
   private System.Boolean logic_uScriptCon_CompareGameObjects_CompareByTag_116 = (bool) false;
   private System.Boolean logic_uScriptCon_CompareGameObjects_CompareByName_116 = (bool) true;
   GameObject logic_uScriptCon_CompareGameObjects_A_117 = default(GameObject);
   GameObject logic_uScriptCon_CompareGameObjects_B_117 = default(GameObject);
   private System.Boolean logic_uScriptCon_CompareGameObjects_CompareByTag_117 = (bool) false;
   private System.Boolean logic_uScriptCon_CompareGameObjects_CompareByName_117 = (bool) true;
   UnityEngine.Vector3 logic_uScriptAct_AddVector3_Result_120 = new Vector3();
   UnityEngine.Vector3 logic_uScriptAct_SubtractVector3_Result_123 = new Vector3();
   System.String logic_uScriptAct_Concatenate_Result_124 = "";
   /// <summary>
   /// Child lookup group 130, with its own target, search mode and result fields.
   /// </summary>
   private UnityEngine.GameObject logic_uScriptAct_GetChildrenByTag_Target_130 = null;
   private uScriptAct_GetChildrenByTag.SearchType logic_uScriptAct_GetChildrenByTag_SearchMethod_130 = uScriptAct_GetChildrenByTag.SearchType.ShortSearch;
   private UnityEngine.GameObject logic_uScriptAct_GetChildrenByTag_FirstChild_130;
   private UnityEngine.GameObject[] logic_uScriptAct_GetChildrenByTag_Children_130;
   private System.Int32 logic_uScriptAct_GetChildrenByTag_ChildrenCount_130;
   GameObject logic_uScriptAct_ForEachListGameObjectAuto_go_132 = null;
   int logic_uScriptAct_ForEachListGameObjectAuto_currentIndex_132 = 0;
   bool logic_uScriptAct_ForEachListGameObjectAuto_Driven_132 = false;
   GameObject logic_uScriptCon_CompareGameObjects_A_134 = default(GameObject);
   GameObject logic_uScriptCon_CompareGameObjects_B_134 = default(GameObject);
   private System.Boolean logic_uScriptCon_CompareGameObjects_CompareByTag_134 = (bool) false;
   private System.Boolean logic_uScriptCon_CompareGameObjects_CompareByName_134 = (bool) true;
   GameObject logic_uScriptAct_SendSignal_objectToSignal_135 = default(GameObject);
   /// <summary>
   /// Vector component groups 141 and 147 each start with X, Y and Z at 0f.
   /// </summary>
   float logic_uScriptAct_GetComponentsVector3_X_141 = (float) 0;
   float logic_uScriptAct_GetComponentsVector3_Y_141 = (float) 0;
   float logic_uScriptAct_GetComponentsVector3_Z_141 = (float) 0;
   System.String logic_uScriptAct_Concatenate_Result_145 = "";
   float logic_uScriptAct_GetComponentsVector3_X_147 = (float) 0;
   float logic_uScriptAct_GetComponentsVector3_Y_147 = (float) 0;
   float logic_uScriptAct_GetComponentsVector3_Z_147 = (float) 0;
   /// <summary>
   /// Object-setting group 149: Value starts null, but TargetGameObject is initialised with new
   /// GameObject(), so constructing this class creates a new empty GameObject for this field.
   /// Groups 151, 154, 162 and 404 do the same, giving five such objects for each constructed
   /// instance.
   /// </summary>
   GameObject logic_uScriptAct_SetGameObject_Value_149 = null;
   GameObject logic_uScriptAct_SetGameObject_TargetGameObject_149 = new GameObject();
   GameObject logic_uScriptAct_SetGameObject_Value_151 = null;
   GameObject logic_uScriptAct_SetGameObject_TargetGameObject_151 = new GameObject();
   GameObject logic_uScriptAct_SetGameObject_Value_154 = null;
   GameObject logic_uScriptAct_SetGameObject_TargetGameObject_154 = new GameObject();
   System.String logic_uScriptAct_Concatenate_Result_158 = "";
   float logic_uScriptAct_GetComponentsVector3_X_159 = (float) 0;
   float logic_uScriptAct_GetComponentsVector3_Y_159 = (float) 0;
   float logic_uScriptAct_GetComponentsVector3_Z_159 = (float) 0;
   GameObject logic_uScriptAct_SetGameObject_Value_162 = null;
   GameObject logic_uScriptAct_SetGameObject_TargetGameObject_162 = new GameObject();
   /// <summary>
   /// Subtraction result for group 387, starting at (0, 0, 0).
   /// </summary>
   UnityEngine.Vector3 logic_uScriptAct_SubtractVector3_Result_387 = new Vector3();
   /// <summary>
   /// Child lookup group 390, laid out like group 71, with the result array and count left unset
   /// until assigned.
   /// </summary>
   private UnityEngine.GameObject logic_uScriptAct_GetChildrenByTag_Target_390 = null;
   private uScriptAct_GetChildrenByTag.SearchType logic_uScriptAct_GetChildrenByTag_SearchMethod_390 = uScriptAct_GetChildrenByTag.SearchType.ShortSearch;
   private UnityEngine.GameObject logic_uScriptAct_GetChildrenByTag_FirstChild_390;
   private UnityEngine.GameObject[] logic_uScriptAct_GetChildrenByTag_Children_390;
   private System.Int32 logic_uScriptAct_GetChildrenByTag_ChildrenCount_390;
   System.String logic_uScriptAct_Concatenate_Result_392 = "";
   /// <summary>
   /// Loop group 396 with its own object, index and Driven flag, starting at null, 0 and false.
   /// </summary>
   GameObject logic_uScriptAct_ForEachListGameObjectAuto_go_396 = null;
   int logic_uScriptAct_ForEachListGameObjectAuto_currentIndex_396 = 0;
   bool logic_uScriptAct_ForEachListGameObjectAuto_Driven_396 = false;
   UnityEngine.Vector3 logic_uScriptAct_AddVector3_Result_397 = new Vector3();
   GameObject logic_uScriptAct_SendSignal_objectToSignal_398 = null;
   /// <summary>
   /// The fifth object-setting group, whose target field also constructs a new GameObject when the
   /// class is constructed.
   /// </summary>
   GameObject logic_uScriptAct_SetGameObject_Value_404 = null;
   GameObject logic_uScriptAct_SetGameObject_TargetGameObject_404 = new GameObject();
   /// <summary>
   /// Vector component outputs for group 410, each starting at 0f.
   /// </summary>
   float logic_uScriptAct_GetComponentsVector3_X_410 = (float) 0;
   float logic_uScriptAct_GetComponentsVector3_Y_410 = (float) 0;
   float logic_uScriptAct_GetComponentsVector3_Z_410 = (float) 0;
   /// <summary>
   /// Comparison groups 411, 412 and 413 follow the by-name, not-by-tag setting shared by every
   /// comparison group here.
   /// </summary>
   GameObject logic_uScriptCon_CompareGameObjects_A_411 = default(GameObject);
   GameObject logic_uScriptCon_CompareGameObjects_B_411 = default(GameObject);
   private System.Boolean logic_uScriptCon_CompareGameObjects_CompareByTag_411 = (bool) false;
   private System.Boolean logic_uScriptCon_CompareGameObjects_CompareByName_411 = (bool) true;
   GameObject logic_uScriptCon_CompareGameObjects_A_412 = default(GameObject);
   GameObject logic_uScriptCon_CompareGameObjects_B_412 = default(GameObject);
   private System.Boolean logic_uScriptCon_CompareGameObjects_CompareByTag_412 = (bool) false;
   private System.Boolean logic_uScriptCon_CompareGameObjects_CompareByName_412 = (bool) true;
   GameObject logic_uScriptCon_CompareGameObjects_A_413 = default(GameObject);
   GameObject logic_uScriptCon_CompareGameObjects_B_413 = default(GameObject);
   private System.Boolean logic_uScriptCon_CompareGameObjects_CompareByTag_413 = (bool) false;
   private System.Boolean logic_uScriptCon_CompareGameObjects_CompareByName_413 = (bool) true;
   /// <summary>
   /// Marked private explicitly, yet it has the same access as the unmarked concatenation results
   /// above, since class members default to private.
   /// </summary>
   private System.String logic_uScriptAct_Concatenate_Result_457 = "";
   /// <summary>
   /// Vector component outputs for group 460, each starting at 0f.
   /// </summary>
   float logic_uScriptAct_GetComponentsVector3_X_460 = (float) 0;
   float logic_uScriptAct_GetComponentsVector3_Y_460 = (float) 0;
   float logic_uScriptAct_GetComponentsVector3_Z_460 = (float) 0;
   /// <summary>
   /// The two event instance references, suffixes 2 and 83, start null.
   /// </summary>
   private UnityEngine.GameObject event_UnityEngine_GameObject_Instance_2 = null;
   private UnityEngine.GameObject event_UnityEngine_GameObject_Instance_83 = null;
   /// <summary>
   /// Property group 0 pairs the OTHER_WINDOW_OPEN flag, starting false, with an instance reference
   /// starting null.
   /// </summary>
   private System.Boolean property_OTHER_WINDOW_OPEN_Detox_ScriptEditor_Parameter_OTHER_WINDOW_OPEN_0 = (bool) false;
   private UnityEngine.GameObject property_OTHER_WINDOW_OPEN_Detox_ScriptEditor_Parameter_Instance_0 = null;
   /// <summary>
   /// Property group 68 pairs the DONT_MOVE flag, starting false, with its own instance reference,
   /// also null.
   /// </summary>
   private System.Boolean property_DONT_MOVE_Detox_ScriptEditor_Parameter_DONT_MOVE_68 = (bool) false;
   private UnityEngine.GameObject property_DONT_MOVE_Detox_ScriptEditor_Parameter_Instance_68 = null;
   #endregion
}
