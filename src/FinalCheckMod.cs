using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Picture and description of a won mod, shown by the reward box.
/// </summary>
public class FinalCheckMod : MonoBehaviour
{
    public Image Pic;
    public Text Description;
}
