/*
 * Holds a Title text reference; Start and Update do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Pnl_Wave : MonoBehaviour {

    public Text Title;

    void Start()
    {

    }


    void Update()
    {

    }
}
