/*
 * Drives the title screen. A coroutine plays the title jingle and then background music unless the
 * player has skipped. The first start press, allowed after half a second, plays a coin sound,
 * shows the tutorial and an animated loading label. Three seconds later, any button loads the
 * level.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class mainMenu : MonoBehaviour {

    private soundManager sm;

    [SerializeField]
    private GameObject pressStart;
    [SerializeField]
    private Text loading;
    [SerializeField]
    private GameObject tutorialPanel;
    [SerializeField]
    private GameObject pressToContinue;

    private bool skipped = false;

    private generalInput gInput;
    private int dots = 0;

    private gameManager gm;

    private bool readyToStart = false;

    private float startTime;

    // Use this for initialization
    void Start () {
        startTime = Time.time;
        sm = GameObject.FindGameObjectWithTag("SoundManager").GetComponent<soundManager>();
        gInput = gameObject.GetComponent<generalInput>();

        StartCoroutine("playTitle");
    }

    private IEnumerator animateLoading() {
        // Cycles the label through one, two, three and zero dots every 0.2 seconds. It is never
        // stopped, but its text object is hidden by playCoin.
        while (true) {
            dots++;
            if (dots > 3) {
                dots = 0;
            }
            string dotsString = string.Empty;
            for (int i = 0; i < dots; i++) {
                dotsString += ".";
            }
            yield return new WaitForSeconds(0.2f);
            loading.text = "Loading" + dotsString;
        }
    }

    private IEnumerator playCoin() {
        sm.PlaySFX("coinsss");
        pressStart.SetActive(false);
        yield return new WaitForSeconds(3f);
        loading.gameObject.SetActive(false);
        pressToContinue.SetActive(true);
        // Only after this does a button press in Update load the level.
        readyToStart = true;
    }

    private IEnumerator playTitle() {
        yield return new WaitForSeconds(0.1f);
        sm.PlaySFX("Title WET");
        yield return new WaitForSeconds(4.6f);
        // Music starts only if start was not pressed during the title jingle, since that press
        // interrupts the title and begins the coin sequence instead.
        if (!skipped) {
            sm.playRandomBGM();
        }
    }

    // Update is called once per frame
    void Update () {
        if (gInput.GetInput()) {
            // The 0.5-second delay ignores presses carried over from the previous scene. Once
            // skipped is set, later presses go to the branch that waits for readyToStart.
            if (!skipped && (Time.time - startTime > 0.5f)) {
                if (gInput.getStartDown()) {
                    PlayerPrefs.Save();
                    skipped = true;
                    StartCoroutine("playCoin");
                    sm.interruptTitle();
                    tutorialPanel.SetActive(true);
                    StartCoroutine("animateLoading");
                }

            } else {
                if (gInput.getAnyButtonDown()) {
                    if (readyToStart) {
                        Application.LoadLevel("levelBase");
                    }
                }
            }
        }
	}
}
