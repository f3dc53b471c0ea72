/*
 * Runs one round of play: the start countdown, the score and sleeping-kid counters, the optional
 * second player, and the end of the round. Other scripts call addScore, oneMoreKid and Die, and
 * read isReady. Die ends the round once every player has died. It then fades in the final screen
 * and either submits the score to GameJolt or shows a team-name input, whose sendTeamScore submits
 * and then fetches the top ten. scoresReady fills the high-score rows and sets the flag that lets
 * Update show them and accept a key to return to the main menu.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class levelManager : MonoBehaviour {
    private bool ready = false;
    private bool gameOver = false;
    private float whenDie;
    private soundManager sm;
    [SerializeField]
    private int nannysAlive = 1;
    private int ammountPlayers = 1;
    private playerModel nanny;
    private playerModel manny;
    private bool areScoresReady = false;
    private gameManager gm;
    /// <summary>
    /// Becomes -150 once Update sees a score beyond the allowed bound, and stays that way for the
    /// rest of the round; Die checks it to choose the submission path.
    /// </summary>
    private int isHacker = -50;
    [SerializeField]
    private CanvasGroup finalScreenCnvGrp;
    [SerializeField]
    private CanvasGroup highscoresCnvGrp;
    private int myScore;
    private string thisName = string.Empty;
    [SerializeField]
    private Transform scoreHolder;
    [SerializeField]
    private Animator frontUIanim;
    private bool ourSuccess = false;
    [SerializeField]
    private GameObject pressToRestart;

    private int scoreCounter = 0;
    private int kidsAsleep = 0;
    /// <summary>
    /// Only its magnitude matters to isScoreHacked; addScore grows the magnitude by each added
    /// value and flips the sign at random.
    /// </summary>
    private int maxScoreAllowed = 50;

    [SerializeField]
    private kidSpawner kidSpawnerScript;
    [SerializeField]
    private Text scoreText;
    [SerializeField]
    private Text kidCounter;

    [SerializeField]
    private GameObject[] uiElementsSinglePlayer;
    [SerializeField]
    private GameObject[] uiElementsSecondPlayer;
    [SerializeField]
    private GameObject playerTwo;
    [SerializeField]
    private GameObject teamInput;
    [SerializeField]
    private GameObject hackText;

    private bool paused;

    private generalInput p1Controls;
    private generalInput p2Controls;

    /// <summary>
    /// Counts addScore calls since the last forced sign flip of maxScoreAllowed.
    /// </summary>
    private int timesWithoutSwitching;

    private void Start() {
        Application.targetFrameRate = 30;
        // The GameManager object may be absent, so gm can stay null here.
        GameObject gmObj = GameObject.FindGameObjectWithTag("GameManager");
        if (gmObj != null) {
           gm = gmObj.GetComponent<gameManager>();
        }
        sm = GameObject.FindGameObjectWithTag("SoundManager").GetComponent<soundManager>();
        nanny = GameObject.Find("Player").GetComponent<playerModel>();
        manny = playerTwo.GetComponent<playerModel>();
        p1Controls = GameObject.Find("InputHolder/p1").GetComponent<generalInput>();
        p2Controls = GameObject.Find("InputHolder/p2").GetComponent<generalInput>();
        // Starts the countdown shortly after scene load; input that checks isReady stays blocked
        // until turnReady runs 2.9 seconds after the countdown starts.
        Invoke("startIntro", 0.1f);
    }

    private void startPressToRestart() {
        pressToRestart.SetActive(true);
    }

    /// <summary>
    /// Swaps the single-player UI for the two-player UI and adds a second life to nannysAlive so
    /// both players must die to end the round.
    /// </summary>
    private void setToTwoPlayers() {
        ammountPlayers = 2;
        nannysAlive++;
        for (int i = 0; i < uiElementsSinglePlayer.Length; i++) {
            uiElementsSinglePlayer[i].SetActive(false);
        }
        for (int i = 0; i < uiElementsSecondPlayer.Length; i++) {
            uiElementsSecondPlayer[i].SetActive(true);
        }
        playerTwo.SetActive(true);
        kidSpawnerScript.setTwoPlayers();
    }

	private void Update () {
        if (gameOver) {
            // After game over, the players glide each frame toward the camera centre, or two units
            // either side of it with two players.
            if (ammountPlayers == 1) {
                nanny.transform.position = new Vector2(Mathf.Lerp(nanny.transform.position.x, Camera.main.transform.position.x, Time.deltaTime * 1.5f), nanny.transform.position.y);
            } else {
                nanny.transform.position = new Vector2(Mathf.Lerp(nanny.transform.position.x, Camera.main.transform.position.x - 2f, Time.deltaTime * 1.5f), nanny.transform.position.y);
                manny.transform.position = new Vector2(Mathf.Lerp(manny.transform.position.x, Camera.main.transform.position.x + 2f, Time.deltaTime * 1.5f), manny.transform.position.y);
            }
            // The high-score panel appears only after scoresReady has run and the fade has brought
            // the final screen to full opacity. CanvasGroup keeps alpha within 0 to 1, so the
            // equality check is reached.
            if (highscoresCnvGrp.alpha == 0) {
                if (areScoresReady) {
                    if (finalScreenCnvGrp.alpha == 1f) {
                        highscoresCnvGrp.alpha = 1f;
                        Invoke("startPressToRestart",1.5f);
                        whenDie = Time.time;
                    }
                }
            } else {
                p1Controls.GetInput();
                p2Controls.GetInput();
                if (p1Controls.getAnyButtonDown() || p2Controls.getAnyButtonDown()) {
                    // Ignores key presses for 1.5 seconds after the high-score panel appears, so a
                    // held button cannot skip it at once.
                    if (Time.time - whenDie > 1.5f) {
                        Application.LoadLevel("mainMenu");
                    }
                }
            }
        } else {

            // Runs every frame during play, so the flag is set as soon as the score passes the
            // bound.
            if (isScoreHacked(scoreCounter)) {
                isHacker = -150;
            }
            // Player two can join only while the game is single-player, so pressing start again
            // after joining does nothing.
            if (ammountPlayers == 1) {
                p2Controls.GetInput();
                if (p2Controls.getStartDown()) {
                    setToTwoPlayers();
                }
            }
        }
        UpdateUI();
	}

    private void UpdateUI() {
        scoreText.text = returnNr(6, scoreCounter);
        // kidsAsleep is counted downward by oneMoreKid, so its absolute value is shown.
        kidCounter.text = returnNr(5, Mathf.Abs(kidsAsleep));
    }

    public void addScore(int val) {
        scoreCounter += val;
        // The magnitude grows by val on every call. For example, from 50, adding 10 gives a
        // magnitude of 60, so the score stays 50 below it and isScoreHacked passes until the score
        // grows by more than the tracked bound.
        maxScoreAllowed = Mathf.Abs(maxScoreAllowed) + val;
        maxScoreAllowed *= getRandomSign();
        float thisSignHolder = Mathf.Sign(maxScoreAllowed);
        if (thisSignHolder == Mathf.Sign(maxScoreAllowed)) {
            timesWithoutSwitching++;
        } else {
            timesWithoutSwitching = 0;
        }
        // Every second call flips the sign once more after the random sign is applied.
        if (timesWithoutSwitching == 2) {
            timesWithoutSwitching = 0;
            maxScoreAllowed *= -1;
        }
    }

    public void oneMoreKid() {
        kidsAsleep--;
    }

    /// <summary>
    /// Flags a score whose magnitude exceeds the bound by more than 10. With a bound of 60, a score
    /// of 70 passes and 71 is flagged.
    /// </summary>
    public bool isScoreHacked(int valScore) {
        if (Mathf.Abs(valScore) > Mathf.Abs(maxScoreAllowed) + 10) {
            return true;
        }
        return false;
    }

    private int getRandomSign() {
        // The integer overload of Random.Range excludes the upper bound, so this yields 0 or 1
        // with equal chance.
        int thisRand = Random.Range(0, 2);
        if (thisRand == 0) {
            return -1;
        } else {
            return 1;
        }
    }

    /// <summary>
    /// Left-pads val with zeros to the given width. For digits 6 and val 42, Log10(43) rounds up to
    /// 2, so "000000" becomes "0000" and then "000042". Zero or negative values return all zeros.
    /// </summary>
    private string returnNr(int digits, int val) {
        string outString = string.Empty;
        for (int i = 0; i < digits; i++) {
            outString += "0";
        }
        // A value with more digits than the width makes Substring throw.
        if (val > 0) {
            outString = outString.Substring(Mathf.CeilToInt(Mathf.Log10(val+1)));
            outString += string.Empty + val;
        } 
        return outString;
    }

    /// <summary>
    /// Plays the countdown sound and animation together, then schedules turnReady to match the
    /// countdown's length.
    /// </summary>
    private void startIntro() {
        sm.PlaySFX("321gotosleep");
        frontUIanim.Play("321gotosleep", -1, 0f);
        Invoke("turnReady", 2.9f);
    }
    private void turnReady() {
        ready = true;
    }

    /// <summary>
    /// Raises alpha by 0.8 per second of waiting, so the fade takes about 1.25 seconds.
    /// </summary>
    private IEnumerator fadeToBlack() {
        finalScreenCnvGrp.gameObject.SetActive(true);
        while (finalScreenCnvGrp.alpha < 1f) {
            finalScreenCnvGrp.alpha += Time.fixedDeltaTime * 0.8f;
            yield return new WaitForSeconds(Time.fixedDeltaTime);
        }
    }

    public bool isReady() {
        return ready;
    }

    public void Die() {
        nannysAlive--;
        // The rest runs only when the last living player dies.
        if (nannysAlive <= 0) {
            ready = false;
            // Pushes the restart gate far ahead; Update resets it when the high-score panel
            // appears.
            whenDie = Time.time + 50f;
            gameOver = true;
            StartCoroutine("fadeToBlack");
            sm.gameOver();

            myScore = scoreCounter;

            // Switching the UI canvas to camera space lets sprite sorting layers draw the players
            // above it.
            Canvas tempCnv = GameObject.FindGameObjectWithTag("UIHolder").GetComponent<Canvas>();
            tempCnv.renderMode = RenderMode.ScreenSpaceCamera;
            tempCnv.worldCamera = Camera.main;

            // to make sure the player does not go behind the UI
            SpriteRenderer tempSprRndr = nanny.transform.FindChild("SpriteHolder/body").GetComponent<SpriteRenderer>();
            tempSprRndr.sortingLayerName = "frontOfUI";
            tempSprRndr.sortingOrder = 5;

            if (ammountPlayers > 1) {
                tempSprRndr = manny.transform.FindChild("SpriteHolder/body").GetComponent<SpriteRenderer>();
                tempSprRndr.sortingLayerName = "frontOfUI";
                tempSprRndr.sortingOrder = 5;
            }

            // A flagged score goes to its own table with the bound and kid count in the extra
            // data, and no high-score list is fetched afterwards.
            if (isHacker == -150) {
                hackText.SetActive(true);
                string thisDescription = myScore + " Sleepypoints";
                int thisTableId = 87689;
                string thisExtra = "version with hackprotect maxval = " + maxScoreAllowed + ", kids = " + kidsAsleep;
                GameJolt.API.Scores.Add(myScore, thisDescription, thisTableId, thisExtra, (bool success) => {
                    Debug.Log(string.Format("Score Add {0}.", (success ? "Successful" : "Failed")));
                    ourSuccess = success;
                });
            } else if (ammountPlayers == 5) {
                string thisDescription = myScore + " Sleepypoints";
                int thisTableId = 129119;
                string thisExtra = "version with hackprotect maxval = " + maxScoreAllowed + ", kids = " + kidsAsleep;
                GameJolt.API.Scores.Add(myScore, thisDescription, thisTableId, thisExtra, (bool success) => {
                    Debug.Log(string.Format("Score Add {0}.", (success ? "Successful" : "Failed")));
                    ourSuccess = success;
                    GameJolt.API.Scores.Get(scoresReady, 0, 10, false);
                });
            } else {
                // Otherwise the player enters a team name, and sendTeamScore continues the flow.
                teamInput.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Chooses the table by player count, submits the score under the typed name, and then fetches
    /// the top ten of that same table whether or not the submission succeeded.
    /// </summary>
    public void sendTeamScore() {
        int tableID = 129120;
        if (ammountPlayers == 1) {
            tableID = 129119;
        }
        string thisDescription = myScore + " Sleepypoints";
        string teamName = teamInput.transform.FindChild("teamInput").GetComponent<InputField>().text;
        // Storing the name lets scoresReady find this entry in the fetched list.
        thisName = teamName;
        string thisExtraData = string.Empty;
        GameJolt.API.Scores.Add(myScore, thisDescription, teamName, tableID, thisExtraData, (bool success) => {
            Debug.Log(string.Format("Score Add {0}.", (success ? "Successful" : "Failed")));
            ourSuccess = success;
            GameJolt.API.Scores.Get(scoresReady, tableID, 10, false);
        });
        // Hidden at once, without waiting for the submission callback.
        teamInput.SetActive(false);
    }

    /// <summary>
    /// Fills up to ten rows, which are children of scoreHolder named "1" to "10", each with
    /// position, name and score texts. Areas are set ready even when the list is null, so the end
    /// screen still appears.
    /// </summary>
    private void scoresReady(GameJolt.API.Objects.Score[] allScores) {
        bool hasWrittenScore = false;
        bool hasWrittenMyScore = false;
        // Without a typed name, a successful submission is matched against the logged-in GameJolt
        // user's name.
        if (thisName == string.Empty && ourSuccess) {
            thisName = GameJolt.API.Core.MonoSingleton<GameJolt.API.Manager>.Instance.CurrentUser.Name;
        }
        if (allScores == null) {
            Debug.Log("o all scores veio a null");
        }
        if (allScores != null) {
            Debug.Log(allScores.Length + " foi este o tamanho");
            int i = 0;
            for (i = 0; i < Mathf.Min(allScores.Length, 10); i++) {
                Debug.Log(allScores[i]);
                Transform thisHolder = scoreHolder.FindChild(string.Empty + (i + 1));
                Text positionText = thisHolder.FindChild("position").GetComponent<Text>();
                Text nameText = thisHolder.FindChild("name").GetComponent<Text>();
                Text pointsText = thisHolder.FindChild("score").GetComponent<Text>();
                positionText.text = (i + 1) + ".";
                nameText.text = returnStr(allScores[i].PlayerName);
                pointsText.text = string.Empty + allScores[i].Value;

                if (ourSuccess) {
                    // Only the first row matching both the player's name and score is highlighted.
                    // If none matches by the tenth row, that row is highlighted anyway and then
                    // overwritten below.
                    if ((!hasWrittenScore && (myScore == allScores[i].Value) && (thisName == allScores[i].PlayerName)) || (!hasWrittenScore && i == 9)) {
                        hasWrittenScore = true;
                        if ((myScore == allScores[i].Value) && (thisName == allScores[i].PlayerName)) {
                            hasWrittenMyScore = true;
                        }
                        positionText.color = Color.yellow;
                        nameText.color = Color.yellow;
                        pointsText.color = Color.yellow;
                    } else {
                        positionText.color = Color.white;
                        nameText.color = Color.white;
                        pointsText.color = Color.white;
                    }
                } else {
                    positionText.color = Color.white;
                    nameText.color = Color.white;
                    pointsText.color = Color.white;
                }
            }
            // When the player's entry is not among the fetched rows, the last filled row is
            // replaced with the player's own name and score. For a full list, i ends at 10 and row
            // "10" is used.
            if (!hasWrittenMyScore && ourSuccess) {
                Debug.Log("o I ficou a " + i + " " + thisName + " " + myScore);
                if (i > 10) {
                    i = 10;
                }
                Transform thisHolder = scoreHolder.FindChild(string.Empty + (i));
                Text positionText = thisHolder.FindChild("position").GetComponent<Text>();
                Text nameText = thisHolder.FindChild("name").GetComponent<Text>();
                Text pointsText = thisHolder.FindChild("score").GetComponent<Text>();
                positionText.color = Color.yellow;
                nameText.color = Color.yellow;
                pointsText.color = Color.yellow;
                positionText.text = "Your score.";
                nameText.text = returnStr(thisName);
                pointsText.text = string.Empty + myScore;
            }
        }

        areScoresReady = true;
    }

    /// <summary>
    /// Pads a name with dots to the fixed string's length. For "Ana", the first four dots are
    /// dropped and "Ana " is prefixed. An empty name returns only dots.
    /// </summary>
    private string returnStr(string val) {
        string outStr = ".............................................";
        if (val.Length > 0) {
            outStr = outStr.Substring(val.Length + 1);
            outStr = val + " " + outStr;
        }
        return outStr;
    }
}
