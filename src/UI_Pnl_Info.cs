/*
 * An info panel that replaces each label's text with the value looked up by that text. It closes
 * in one of three ways. With a TimeDelay, it closes after that many scaled seconds, which stall
 * while timeScale is 0. With no delay and OnFocuse unset, it closes on a mouse press after opening
 * Url. With OnFocuse set, it closes when the app loses focus or pauses.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UI_Pnl_Info : MonoBehaviour 
{

    public Text[] Txt;

    public bool OnFocuse;
    public float TimeDelay;
    public string Url;

    void Start()
    {
        foreach (Text label in Txt)
        {
            label.text = GameEnvironment.GetTextValue(label.text);
        }

        if (TimeDelay > 0)
            StartCoroutine(CloseTime());
    }

    IEnumerator CloseTime()
    {
        yield return new WaitForSeconds(TimeDelay);
        Destroy(gameObject);
    }

    void Update()
    {
        if (Input.GetMouseButton(0) && !OnFocuse && TimeDelay == 0)
        {
            if (Url != string.Empty)
            {
                Application.OpenURL(Url);
            }
            Destroy(gameObject);

        }
        
    }

    public void OnApplicationFocus(bool focus)
    {
        if (!focus && OnFocuse)
            Destroy(gameObject);
    }

    public void OnApplicationPause(bool pause)
    {
        if (pause && OnFocuse)
            Destroy(gameObject);
    }





}
