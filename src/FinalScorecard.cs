/*
 * Runs the end-of-match results screen. Show(true) reveals the canvas and, in Normal mode,
 * simulates the other league fixtures. GetStats then copies both teams' totals from
 * mother.teamManager (team 0 on the left, team 1 on the right), sets the result text and state,
 * and in Normal mode adds to totals in the save file. Show then starts Scores, which fades in and
 * counts up the scoreline. While the screen is visible, Update redraws six paired result sliders
 * each frame. Once Scores has waited its first second, the Kick button calls EndThisMatch, which
 * picks the next scene and cutscene type from the result, league position and save flags.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

public class FinalScorecard : MonoBehaviour
{
    public Mother mother;

    public TextMeshProUGUI theScores;
    public TextMeshProUGUI theFever;
    public TextMeshProUGUI theFunds;
    public TextMeshProUGUI WLDinfo;

    /// <summary>
    /// Displayed scoreline values; Scores steps these up toward Score1 and Score2 one goal at a
    /// time.
    /// </summary>
    int Score1counter;
    int Score2counter;
    int FeverCounter;
    int FundsCounter;

    /// <summary>
    /// These starting values are replaced by GetStats before Scores or Update read them.
    /// </summary>
    int Score1 = 8;
    int Score2 = 14;
    int Fever = 568;
    int Funds = 568;

    /// <summary>
    /// DoFunds multiplies the counted value by this for display only, so a count of 3 shows as
    /// $3000.
    /// </summary>
    int fundsMultiplier = 1000;

    //Extra stats
    int BigKicks1;
    int BigKicks2;
    int Passes1;
    int Passes2;
    int Penalties1;
    int Penalties2;
    int Possession1;
    int Possession2;
    int Tackles1;
    int Tackles2;

    public bool isVisible;

    public CanvasGroup ourCanvasGroup;
    public CanvasGroup ScoresGroup;
    public CanvasGroup FeverGroup;
    public CanvasGroup FundsGroup;

    public List<ResultSlider> rightSliders;
    public List<ResultSlider> leftSliders;

    bool playerWon;

    public bool DEBUG_PlayerAlwaysWins;
    /// <summary>
    /// Stays false until Scores has waited one second, so Kick presses during that first second are
    /// ignored.
    /// </summary>
    bool canUseControllerToContinue;
    int wldState; //-1 = loss, 0 = draw, 1 = win



    void Start()
    {
        ScoresGroup.alpha = 0;
        FeverGroup.alpha = 0;
        FundsGroup.alpha = 0;
    }

    void GetStats()
    {
        Score1 = mother.teamManager.teams[0].score;
        Score2 = mother.teamManager.teams[1].score;

        // Any win unlocks the achievement, whatever the game mode.
        if (Score1 > Score2)
        {
            playerWon = true;

            //Achievement check
            AchievementManager.UnlockAchievement("ComeOnLads");
        }

        Fever = 1138;
        Funds = 1138;

        BigKicks1 = mother.teamManager.teams[0].BigKicks;
        BigKicks2 = mother.teamManager.teams[1].BigKicks;
        Passes1 = mother.teamManager.teams[0].Passes;
        Passes2 = mother.teamManager.teams[1].Passes;
        Penalties1 = mother.teamManager.teams[0].Penalties;
        Penalties2 = mother.teamManager.teams[1].Penalties;
        Tackles1 = mother.teamManager.teams[0].Tackles;
        Tackles2 = mother.teamManager.teams[1].Tackles;

        // Possession becomes whole percentages of the combined total, truncated: 2.0 and 1.0 give
        // 66 and 33. With no possession recorded, both stay 0 and Update skips that slider pair.
        float totalPos = mother.teamManager.teams[0].Possession + mother.teamManager.teams[1].Possession;
        if (totalPos != 0)
        {
            Possession1 = (int)((mother.teamManager.teams[0].Possession / totalPos) * 100);
            Possession2 = (int)((mother.teamManager.teams[1].Possession / totalPos) * 100);
        }


        // A draw sets wldState to 0 but leaves WLDinfo showing whatever text it already had.
        if (Score1 > Score2)
        {
            WLDinfo.text = "YOU HAVE WON THE SPORT, THIS TIME.";
            wldState = 1;
        }
        else if (Score1 < Score2)
        {
            WLDinfo.text = "THE ENEMY WON THE SPORT.";
            wldState = -1;
        }
        else
        {
            wldState = 0;
        }
        
        if (mother.GetGameMode() == GameMode.Normal)
        {
            // Banked fever is added onto the GoalsToSpend total in the save file, starting from 0
            // if the tag isn't there yet; only Normal mode matches add to it.
            int prevGoals = 0;
            if (ES2.Exists("TeamProfiles.txt?tag=GoalsToSpend"))
            {
                prevGoals = ES2.Load<int>("TeamProfiles.txt?tag=GoalsToSpend");
            }
            prevGoals += mother.XPmgr.BankedFever;

            ES2.Save(prevGoals, "TeamProfiles.txt?tag=GoalsToSpend");
        }

        //Save persistent stats
        if (mother.GetGameMode() == GameMode.Normal)
        {
            SaveOutData(Score1, "LifetimeGoals");
            SaveOutData(Score2, "LifetimeGoalsAgainst");
            SaveOutData(Possession1, "LifetimePossession");
            SaveOutData(Possession2, "LifetimePossessionAgainst");
            SaveOutData(Penalties1, "LifetimePenalties");
            SaveOutData(Penalties2, "LifetimePenaltiesAgainst");

            // Stored as -1, 0 or 1 for loss, draw or win, and it overwrites the previous game's
            // value instead of adding to it.
            ES2.Save(wldState, "TeamProfiles.txt?tag=PlayerLastGameResult");
        }       
    }

    /// <summary>
    /// Keeps a running lifetime total under a TeamProfiles.txt tag. A missing tag counts as 0, then
    /// this match's value is added and saved back; 12 stored plus 3 saves 15.
    /// </summary>
    void SaveOutData(int data, string saveName)
    {
        int prevData = 0;

        string tag = "TeamProfiles.txt?tag=" + saveName;

        if(ES2.Exists(tag))
        {
            prevData = ES2.Load<int>(tag);
        }

        prevData += data;
        ES2.Save(prevData, tag );
    }

    void Update()
    {
        // Nothing is drawn or read from input until Show(true) has run.
        if (isVisible == false)
        {
            return;
        }

        // Each slider pair shows each side's share of the pair's combined total, with the raw
        // count as its label, so a 3–1 score fills 0.75 and 0.25. Pairs whose total is zero are
        // skipped, because 0/0 in float gives NaN. Both lists need at least six entries, in the
        // order score, big kicks, passes, penalties, possession, tackles.
        if (Score1+Score2 != 0)
        {
            leftSliders[0].SetTo((float)Score1 / (float)(Score1 + Score2), Score1.ToString());
            rightSliders[0].SetTo((float)Score2 / (float)(Score1 + Score2), Score2.ToString());
        }

        if (BigKicks1 + BigKicks2 != 0)
        {
            leftSliders[1].SetTo((float)BigKicks1 / (float)(BigKicks1 + BigKicks2), BigKicks1.ToString());
            rightSliders[1].SetTo((float)BigKicks2 / (float)(BigKicks1 + BigKicks2), BigKicks2.ToString());
        }


        if (Passes1 + Passes2 != 0)
        {
            leftSliders[2].SetTo((float)Passes1 / (float)(Passes1 + Passes2), Passes1.ToString());
            rightSliders[2].SetTo((float)Passes2 / (float)(Passes1 + Passes2), Passes2.ToString());
        }

        if (Penalties1 + Penalties2 != 0)
        {
            leftSliders[3].SetTo((float)Penalties1 / (float)(Penalties1 + Penalties2), Penalties1.ToString());
            rightSliders[3].SetTo((float)Penalties2 / (float)(Penalties1 + Penalties2), Penalties2.ToString());
        }

        if (Possession1 + Possession2 != 0)
        {
            leftSliders[4].SetTo((float)Possession1 / (float)(Possession1 + Possession2), Possession1 + "%");
            // The right label is 100 minus the left percentage, so the labels add to 100 even
            // after truncation: 66% on the left shows 34% on the right, while the fill still uses
            // 33 of 99.
            int reverse = 100 - Possession1;

            rightSliders[4].SetTo((float)Possession2 / (float)(Possession1 + Possession2), reverse + "%");
        }

        if (Tackles1 + Tackles2 != 0)
        {
            leftSliders[5].SetTo((float)Tackles1 / (float)(Tackles1 + Tackles2), Tackles1.ToString());
            rightSliders[5].SetTo((float)Tackles2 / (float)(Tackles1 + Tackles2), Tackles2.ToString());
        }


        if (canUseControllerToContinue)
        {
            // Reads the Rewired player's Kick action; EndThisMatch loads another scene, which ends
            // this screen.
            if (mother.inputManager.thisRewiredPlayer.GetButtonDown("Kick"))
            {
                EndThisMatch();
            }

        }


    }

    /// <summary>
    /// A repeated Show(true) returns early, and Show(false) only hides, so the league simulation and
    /// GetStats run once per showing.
    /// </summary>
    public void Show(bool on)
    {
        if (on && isVisible)
        {
            return;
        }

        isVisible = on;

        // Alpha, interactable and raycast blocking switch together, so a hidden scorecard neither
        // shows nor catches clicks.
        ourCanvasGroup.alpha = on ? 1 : 0;
        ourCanvasGroup.interactable = on ? true : false;
        ourCanvasGroup.blocksRaycasts = on ? true : false;

        //Simulate the other league games
        if (on && mother.GetGameMode() == GameMode.Normal)
        {
            mother.theLeagues.EveryoneElsePretendToPlayFootball();
        }

        if (on)
        {
            GetStats();
            // Started by name, so renaming Scores breaks this call at run time rather than at
            // compile time.
            StartCoroutine("Scores");
        }
    }

    public void EndThisMatch()
    {
        if (mother.GetGameMode() == GameMode.Normal)
        {
            // Default cutscene type for Normal mode; the win branches below overwrite it, while a
            // loss leaves it in place.
            ES2.Save("NO_CUTSCENE", "SaveData.txt?tag=NextCutsceneTypeToPlay");
        }

        string cutscene = "Cutscenes";

        // The DeathBall skin mode sends cutscenes to a separate scene.
        if (mother.skinMgr.ourSkinMode == SkinMode.DeathBall)
        {
            cutscene = "CutscenesDB";
        }

        // Recomputed from the scores, then forced true when the debug flag is set, so a draw or
        // loss can count as a win.
        bool playerWon = Score1 > Score2 ? true : false;

        if(DEBUG_PlayerAlwaysWins)
        {
            playerWon = true;
        }

        bool hasCutscene = false;

        if (mother.GetGameMode() == GameMode.Normal)
        {
            //decide if we need a cutscene
            int bestPosition = ES2.Load<int>("SaveData.txt?tag=BestPosInLeague");
            int currentPos = mother.teamManager.teams[0].ourTeamProfile.currentPosInLeague;

            // NextCutscene is placed against the range 0 to maxCutscenes, and the result against
            // the range from the total team count minus 2 down to 2; with 4 leagues of 10 teams,
            // that bound is 38.
            int maxCutscenes = 18;

            int nextCutscene = ES2.Load<int>("SaveData.txt?tag=NextCutscene");
            int currentCutscenePos = (int)Maths.GetFloatAsBetween(nextCutscene, 0, maxCutscenes, mother.theLeagues.teamsPerLeague * mother.theLeagues.numberOfLeagues - 2, 2);

            // Lower numbers are better league positions, and 0 is the top spot checked further
            // down. A qualifying win only sets the flag; the checks below can still clear it.
            if (currentPos <= currentCutscenePos)
            {
                if (playerWon)
                {
                    hasCutscene = true;
                }
            }


            bool newPosition = false;
            // The best position is saved only when this match improves on it, and a cutscene plays
            // only together with such an improvement.
            if (currentPos < bestPosition)
            {
                newPosition = true;
                ES2.Save(currentPos, "SaveData.txt?tag=BestPosInLeague");

            }

            if (!newPosition)
            {
                hasCutscene = false;
            }

            // The NeverDoPlot flag overrides every cutscene decision above.
            bool neverDoStory = ES2.Load<bool>("SaveData.txt?tag=NeverDoPlot");

            if (neverDoStory)
            {
                hasCutscene = false;
            }
        }

        // Modes other than Normal always return straight to Scene_01, and no cutscene state is
        // written.
        if (mother.GetGameMode() != GameMode.Normal)
        {
            SceneManager.LoadScene("Scene_01");

            return;
        }

        // Losses go back to Scene_01, with NO_CUTSCENE already saved above.
        if (!playerWon)
        {          
            SceneManager.LoadScene("Scene_01");
        }
        else
        {
            // Position 0 after a win plays the ending, ahead of every skill or story check.
            if(mother.teamManager.teams[0].ourTeamProfile.currentPosInLeague == 0)
            {
                ES2.Save("EndingSequence", "SaveData.txt?tag=NextCutsceneTypeToPlay");
                SceneManager.LoadScene(cutscene);
                return;
            }

            // While skills remain locked, every win short of the top spot goes to the cutscene
            // scene for a skill upgrade, with or without story. Once all skills are unlocked, only
            // a story cutscene leads away from Scene_01.
            if (!mother.skillsManager.AllSkillsUnlocked())
            {
                if (hasCutscene)
                {
                    ES2.Save("SkillUpgradeScene_withStory", "SaveData.txt?tag=NextCutsceneTypeToPlay");
                    SceneManager.LoadScene(cutscene);
                }
                else
                {
                    ES2.Save("SkillUpgradeScene_noStory", "SaveData.txt?tag=NextCutsceneTypeToPlay");
                    SceneManager.LoadScene(cutscene);
                }
            }
            else
            {
                if (!hasCutscene)
                {
                    ES2.Save("NO_CUTSCENE", "SaveData.txt?tag=NextCutsceneTypeToPlay");
                    SceneManager.LoadScene("Scene_01");
                }
                else
                {
                    ES2.Save("StoryCutscene", "SaveData.txt?tag=NextCutsceneTypeToPlay");
                    SceneManager.LoadScene(cutscene);
                }
            }            
        }

    }

    IEnumerator Scores()
    {
        // Shows the counters (0 - 0 on the first showing), with the score enlarged by the TextMesh
        // Pro size tag, before the fade starts.
        theScores.text = mother.teamManager.teams[0].ourTeamProfile.TinyTeamName + " <size=+20>" + Score1counter + " - " + Score2counter + "</size> " + mother.teamManager.teams[1].ourTeamProfile.TinyTeamName;

        yield return new WaitForSeconds(1f);

        canUseControllerToContinue = true;

        // Eases 7% of the gap per frame, then snaps to 1 once above 0.95, because the lerp alone
        // only approaches 1.
        while (ScoresGroup.alpha < 0.95f)
        {
            ScoresGroup.alpha = Mathf.Lerp(ScoresGroup.alpha, 1, 0.07f);
            yield return null;
        }

        ScoresGroup.alpha = 1;

        // Both sides tick up together, one goal per 0.2 s: 3–1 shows 1-1, 2-1, 3-1 over three
        // steps.
        while (Score1counter < Score1 || Score2counter < Score2)
        {
            if (Score1counter < Score1)
            {
                Score1counter++;
            }

            if (Score2counter < Score2)
            {
                Score2counter++;
            }

            theScores.text = mother.teamManager.teams[0].ourTeamProfile.TinyTeamName + " <size=+20>" + Score1counter + " - " + Score2counter + "</size> " + mother.teamManager.teams[1].ourTeamProfile.TinyTeamName;

            yield return new WaitForSeconds(0.2f);
        }

        yield return new WaitForSeconds(1f);

        // The fever count-up follows only in DailyChallenge mode.
        if (mother.GetGameMode() == GameMode.DailyChallenge)
        {
            StartCoroutine("DoFever");
        }
    }

    IEnumerator DoFever()
    {
        theFever.text = "FEVER : 0";

        while (FeverGroup.alpha < 0.95f)
        {
            FeverGroup.alpha = Mathf.Lerp(FeverGroup.alpha, 1, 0.07f);
            yield return null;
        }

        FeverGroup.alpha = 1;


        float time = 0.1f;
        int increaseAmount = 1;
        // The step grows by one each tick, so after n ticks the counter is n(n+1)/2 and can
        // overshoot. With Fever at 1138, tick 47 reaches 1128 and tick 48 reaches 1176, which ends
        // the loop.
        while (FeverCounter < Fever)
        {
         
            
            FeverCounter += increaseAmount;
            increaseAmount += 1;
            theFever.text = "FEVER : " + FeverCounter.ToString();

            // Each delay moves 60% of the way to 0.0001 s, going 0.1, then 0.04006, then about
            // 0.0161, so the count speeds up sharply.
            time = Mathf.Lerp(time, 0.0001f, 0.6f);

            yield return new WaitForSeconds(time);
        }

        // Replaces any overshoot with the exact total.
        theFever.text = "FEVER : " + Fever.ToString();

        yield return new WaitForSeconds(1f);
    }


    IEnumerator DoFunds()
    {
        theFunds.text = "FUNDS : $0";

        while (FundsGroup.alpha < 0.95f)
        {
            FundsGroup.alpha = Mathf.Lerp(FundsGroup.alpha, 1, 0.07f);
            yield return null;
        }

        FundsGroup.alpha = 1;


        float time = 0.1f;
        int increaseAmount = 1;
        // Same accelerating count as DoFever, with the displayed figure multiplied by
        // fundsMultiplier.
        while (FundsCounter < Funds)
        {
            FundsCounter += increaseAmount;
            increaseAmount += 1;
            theFunds.text = "FUNDS : $" + (FundsCounter * fundsMultiplier).ToString();

            time = Mathf.Lerp(time, 0.0001f, 0.6f);

            yield return new WaitForSeconds(time);
        }

        // Replaces any overshoot with the exact total.
        theFunds.text = "FUNDS : $" + (Funds * fundsMultiplier).ToString();

        yield return new WaitForSeconds(1f);

    }
}
