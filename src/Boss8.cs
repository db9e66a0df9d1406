/*
 * Shows the health bar for a boss that is a single NPC. The bar is hidden at start and revealed by
 * a coroutine once the train reaches its boss action, along with a dialog and a sound. The boss's
 * NPC is marked as a boss and its death event is hooked. On death it flags a win unless the stage
 * is already lost, records the kill, hides the bar and stops the train timer.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Boss8 : MonoBehaviour 
{
    public static Boss8 Instance;

    /// Sound on show off boss 
    public PlaySound MSound;

    private float Health;
    private float _health;
    private Image _HP;
    NPCControl _npc;

    void Start()
    {
        GameGUI.Instance.StageMusic.Stop();
        Instance = this;
        _npc = GetComponent<NPCControl>();
        // Captured once, so the fill in Update is current over starting health: 50 left of 200
        // gives 0.25.
        Health = _npc.Health;
        _npc.isBoss = true;
        _npc.OnDie += NPCDie;
        _health = Health;
        _HP = GameGUI.Instance.UI_BossHP;
        _HP.rectTransform.parent.parent.gameObject.SetActive(false);
        _HP.fillAmount = 1;
        StartCoroutine(waitBoss());
	}

    IEnumerator waitBoss()
    {
        // Polls once per frame until the boss action begins.
        while (Train.Instance.Action != TrainAction.Boss)
            yield return null;
        _HP.rectTransform.parent.parent.gameObject.SetActive(true);
        ShowDialog sd = gameObject.AddComponent<ShowDialog>();
        sd.ReplicaId = "d28";
        MSound.Play();
    }

    void Update()
    {
        _health = _npc.Health;
        _HP.fillAmount = _health / Health;
    }

    public void HideHP()
    {
        _HP.rectTransform.parent.parent.gameObject.SetActive(false);
    }

    /// <summary>
    /// Die
    /// </summary>
    /// <param name="go">Imposibble how we are die</param>
    public void NPCDie(GameObject go)
    {
        _HP.fillAmount = 0;
        if (!StageEnviroment.Lose)
            StageEnviroment.Win = true;
        StageEnviroment.KillBoss = 1;

        _HP.rectTransform.parent.parent.gameObject.SetActive(false);
        Train._timer.Stop();
    }

    IEnumerator Die()
    {
        if (!StageEnviroment.Lose)
            StageEnviroment.Win = true;
        StageEnviroment.KillBoss = 1;

        yield return null;
    }
}
