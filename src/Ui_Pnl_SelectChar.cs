/*
 * Character selection panel. The first press of either button stores the gender in
 * GameEnvironment, shows that model and starts a closing coroutine. On a repeat start it loads the
 * main menu and hides the panel. On first start it plays the story finale and its sounds, shows a
 * loading screen, loads the main menu and then stage S_01EASY.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Ui_Pnl_SelectChar : MonoBehaviour {
	
    public GameObject Man;
    public GameObject Girl;
    public GameObject MainUi;
    public Animator Anim;
    public UIRotateTransform RScript;
    public PlaySound ChoseSound;
    public PlaySound EndSound;
    public PlaySound HyperSound;
    public float TimeForHyperSound = 3;
    public GameObject GoodBad;

    /// <summary>
    /// Set by the first selection, so later presses of either button do nothing.
    /// </summary>
    bool selested;

    #region Action

    public void SelectMan() {
        if (selested)
            return;

        selested = true;

        GameEnvironment.IsMan = true;
        Man.SetActive(true);

        close();
    }

    public void SelectGirl() {
        if (selested)
            return;

        selested = true;

        GameEnvironment.IsMan = false;
        Girl.SetActive(true);

        close();
    }

    private void close()
    {
        UI_StoryLine.Instance.MainSound.Stop();
        ChoseSound.Play();
        StartCoroutine(CloseRoutine());
    }

    #endregion

    #region Methods

    IEnumerator CloseRoutine() {

        // Keeps this object and its running coroutine alive across the scene loads below. Each
        // branch destroys it at its end.
        DontDestroyOnLoad(this.gameObject);

        yield return new WaitForSeconds(1f);

        if (!GameEnvironment.isFirstStart)
        {
            yield return Application.LoadLevelAsync(GameSettings.Instance.MainMenuName);

            Anim.SetBool("show", false);
            yield return new WaitForSeconds(1);
            Destroy(this.gameObject);
        }
        else {
            UI_StoryLine.Instance.Anim.SetBool("Final",true);
            UI_StoryLine.Instance.SkipBtn.SetActive(false);
            yield return null;
            Anim.SetBool("show", false);
            EndSound.Play();
            yield return new WaitForSeconds(TimeForHyperSound);
            HyperSound.Play();
            // Waits the rest of FinalTime, so FinalTime 5 with TimeForHyperSound 3 waits 2 more
            // seconds.
            yield return new WaitForSeconds(UI_StoryLine.Instance.FinalTime - TimeForHyperSound);

            GameObject go = Instantiate(UI_StoryLine.Instance.HypLoading);
            var loading = go.GetComponent<UI_Loading>();
            // Keeps the loading screen open through both scene loads until it is reset near the
            // end.
            loading.DontClose = true;

            yield return new WaitForSeconds(.5f);
            yield return Application.LoadLevelAsync(GameSettings.Instance.MainMenuName);
            yield return null;
            GameEnvironment.isFirstStart = false;

            MainGUI.Instance.SetActivMainMenu(false);

            MainGUI.Instance.Top.gameObject.SetActive(false);
            MainGUI.Instance.TopCoCr.gameObject.SetActive(false);
            MainGUI.Instance.TopCoCrEn.gameObject.SetActive(false);
            Time.timeScale = 0;


            // Raised only while the first stage loads, then cleared after this object is
            // destroyed.
            UI_HyperSpace.NoNeed = true;
            yield return Application.LoadLevelAsync("S_01EASY");
            yield return null;
            // Start Condition
            StageEnviroment.FreeRevive=true;

            
            loading.DontClose = false;
            Destroy(this.gameObject);

            UI_HyperSpace.NoNeed = false;

        }
    }

    #endregion

}
