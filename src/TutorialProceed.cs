/*
 * Gate that ends the tutorial. Message 22 marks the terminal as hacked and swaps the cog for its
 * unlocked version. Clicking before that only shows a prompt. Clicking afterwards drops the
 * lasers, disables the collider and runs QuitTutorial, which shows deployment text, grants the
 * tutorial achievement, stores skipTutorial as 1, sets the fader's fadeIn to false and loads the
 * Loading scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using Prime31.MessageKit;

public class TutorialProceed : Interactable
{
    float lastAt;
    bool isTerminalHacked;

    Collider coll;

    [SerializeField]
    GameObject lasers;
    [SerializeField]
    GameObject cog;
    [SerializeField]
    GameObject cogUnlocked;

    void Awake()
    {
        // Subscribing in Awake means a hack message posted before Start still counts.
        MessageKit.addObserver(22, TerminalHacked);
    }

    void OnDestroy()
    {
        MessageKit.removeObserver(22, TerminalHacked);
    }

    void Start()
    {
        coll = GetComponent<Collider>();
    }

    void TerminalHacked()
    {
        isTerminalHacked = true;
        cog.SetActive(false);
        cogUnlocked.SetActive(true);
        MessageKit.removeObserver(22, TerminalHacked);
    }

    public override void Clicked()
    {
        if (isTerminalHacked)
        {
            lasers.SetActive(false);
            cogUnlocked.SetActive(false);

            StartCoroutine(QuitTutorial());
            coll.enabled = false;
        }
        else
        {
            MessageKit<string>.post(Events.CenterText, "Recalibrate access terminal to continue");
        }

        InteractionEnd();
    }

    IEnumerator QuitTutorial()
    {
        yield return Utils.GetDelay(0.5f);
        MessageKit<string>.post(Events.CenterText, "Deploying MIRA PRIME avatar to mission site");
        yield return Utils.GetDelay(2f);
        AchievementsManager.Instance.AchievementTutorial();

        PlayerPrefs.SetInt("skipTutorial", 1);
        ScreenFader.Instance.fadeIn = false;
        yield return Utils.GetDelay(0.5f);
        SceneManager.LoadScene("Loading");
    }
}
