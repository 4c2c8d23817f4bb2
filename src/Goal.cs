/*
 * Detects the ball entering this goal during gameplay and runs a timed goal sequence. That
 * sequence scores the goal, credits the other team and calls the shared camera, audio, XP and UI
 * managers. Each frame it also sets how strongly the camera trigger pulls toward this goal, and it
 * refreshes the net, shadow and scoring-zone visuals when the league changes. The inGoalProcedure
 * flag, together with the game-state check, keeps one ball entry from starting overlapping goal
 * sequences.
 */
using System.Collections;
using System.Collections.Generic;
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;

public class Goal : MonoBehaviour
{
    public int Points;
    public Mother mother;
    public Transform ourTransform;
    /// <summary>
    /// This is the index of the team that defends this goal. HandleScore awards points to the other
    /// team.
    /// </summary>
    public int ourTeam;
    public SkinnedMeshRenderer net;
    public Transform PenaltyCinematicFocus;
    public float GoalWidthActual;
    public Transform TopBarCollider;
    public Transform LeftPost;
    public Transform RightPost;
    public Transform LeftPostgfx;
    public Transform RightPostgfx;
    public Transform clothNet;
    public Cloth cloth;
    public SkinnedMeshRenderer clothRenderer;
    /// <summary>
    /// This holds the ball's distance from the previous frame. It starts at 0, so on the first
    /// frame any positive distance counts as moving away.
    /// </summary>
    private float prevBallDist;
    public float prevWidth;
    public Transform LeftPostActualPos, RightPostActualPos;
    public float Height = 30;
    public float Width = 27;
    public int netSortingOrder = 1;
    public tk2dSprite topBar;
    public tk2dSlicedSprite shadow;
    public tk2dSprite leftPostSprite;
    public tk2dSprite rightPostSprite;
    public Renderer topBarRenderer;
    public Renderer netHolderRenderer;
    public Renderer ShadowRenderer;
    public tk2dSprite scoringZone;
    public PitchZone ourPitchZone;
    public ProCamera2DTriggerInfluence ourTriggerInfluence;
    /// <summary>
    /// This is set for the two seconds DoGoal runs, and it blocks a second coroutine from starting.
    /// </summary>
    private bool inGoalProcedure = false;
    public Transform GoalieRestPos;
    // Use this for initialization
    void Start()
    {

        if (mother == null)
        {
            mother = FindObjectOfType<Mother>();
        }
        net.sortingOrder = netSortingOrder;

        UpdateVisuals();

    }
    void Update()
    {
        // This is recomputed each frame from Width. With the default Width of 27 it gives 5.
        GoalWidthActual = Width - 22;
        if (mother.leagueGameplayManager.theLeague != mother.leagueGameplayManager.prevLeague)
        {
            UpdateVisuals();
        }

        // The camera gets no exclusive pull while the defending team has the ball. Otherwise it
        // gets a 0.25 pull only while the ball is getting closer or staying at the same distance.
        // For example, going from 40 to 38 gives 0.25, and going from 38 to 40 gives 0.
        if (mother.ball.GetIsOwned() && mother.ball.ourOwner.ourTeam == ourTeam)
        {
            ourTriggerInfluence.ExclusiveInfluencePercentage = 0;
        }
        else
        {
            if (Vector3.Distance(ourTransform.position, mother.ball.transform.position) > prevBallDist)
            {
                ourTriggerInfluence.ExclusiveInfluencePercentage = 0;
            }
            else
            {
                ourTriggerInfluence.ExclusiveInfluencePercentage = 0.25f;
            }

        }
        prevBallDist = Vector3.Distance(ourTransform.position, mother.ball.transform.position);
    }
    /// <summary>
    /// Every listed league uses the same scoring-zone sprite. The shadow appears from LeagueTwo
    /// upward and the cloth net only for LeagueThree and ChampionLeague. Any other league value
    /// leaves the renderers as they are.
    /// </summary>
    public void UpdateVisuals()
    {
        switch (mother.leagueGameplayManager.theLeague)
        {
            case Leagues.Premiere:
                clothRenderer.enabled = false;
                ShadowRenderer.enabled = false;
                scoringZone.SetSprite("ScoringZones_2");
                break;
            case Leagues.LeagueOne:
                clothRenderer.enabled = false;
                ShadowRenderer.enabled = false;
                scoringZone.SetSprite("ScoringZones_2");
                break;
            case Leagues.LeagueTwo:
                clothRenderer.enabled = false;
                ShadowRenderer.enabled = true;
                scoringZone.SetSprite("ScoringZones_2");
                break;
            case Leagues.LeagueThree:
                clothRenderer.enabled = true;
                ShadowRenderer.enabled = true;
                scoringZone.SetSprite("ScoringZones_2");
                break;
            case Leagues.ChampionLeague:
                clothRenderer.enabled = true;
                ShadowRenderer.enabled = true;
                scoringZone.SetSprite("ScoringZones_2");
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// DoGoal switches the state to GoalScored at once, so later trigger entries are ignored until
    /// something sets Gameplay again.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (mother.gameStateMgr.currentGameState != GameState.Gameplay)
            return;

        if (other.gameObject.layer == LayerMask.NameToLayer("Ball"))
        {
            Ball foundBall = other.GetComponent<Ball>();
            if (foundBall != null)
            {
                Debug.Log("SCORED A GOAL! BALL HEIGHT WAS " + foundBall.ourTransform.position.y);
                if(!inGoalProcedure)
                StartCoroutine(DoGoal(foundBall));

            }
        }

    }

    IEnumerator DoGoal(Ball b)
    {
        inGoalProcedure = true;
        mother.teamManager.lastGoalScoredAgainstTeam = ourTeam;
        mother.teamManager.lastGoalScorer = b.lastOwner;
        mother.gameStateMgr.SetGameState(GameState.GoalScored);
        mother.bulletTimeManager.StartBulletTime(0.3f, "GoalScored");
        mother.DoCinematicFocus(ourTransform, 0.2f, 4, 1.4f);
        AudioController.Play("GoalHit");
        bool ballWasOwnedAtImpact = false;
        // If someone is carrying the ball across the line, any kick in progress is ended and the
        // ball is released. The goal is also remembered as carried in.
        if (b.GetIsOwned())
        {
            if (b.ourOwner.ballManager.kicking)
            {
                b.ourOwner.ballManager.EndKicking();
            }
            ballWasOwnedAtImpact = true;
            b.ourOwner.ballManager.DisownBall();

        }
        AudioController.Play("GoalScored_happy");
        // The player team's fever points are reset when the ball's last owner is not on the player
        // team.
        if (b.lastOwner.ourTeam != mother.teamManager.playerTeam)
        {
            mother.XPmgr.ResetFeverPoints(mother.teamManager.playerTeam);
        }
        mother.ShakeCam(4);
        mother.postProcessMgr.SetBrightness(100);
        // The effect is spawned at the ball's x and z on the ground plane, rotated -90 degrees
        // about x. The prefab variant is picked by the current skin mode.
        Instantiate(mother.skinMgr.ourSkinMode == SkinMode.Original ? b.GoalScoredFX : b.GoalScoredFXDB, new Vector3(b.ourTransform.position.x, 0, b.ourTransform.position.z), Quaternion.Euler(new Vector3(-90, 0, 0)));
        b.IsCollectible = false;

        // Scoring starts from the ball's GoalValue. It becomes 3 when this goal and the kick point
        // lie on opposite sides of the centre z. For example, with the goal at z 50, the centre at
        // 0 and a kick from -10, the score is 3. Being owned at impact then overrides this to 1.
        int score = b.GoalValue;
        if ((ourTransform.position.z > mother.pitchManager.CentrePoint.position.z && b.KickedFrom.z < mother.pitchManager.CentrePoint.position.z) || (ourTransform.position.z < mother.pitchManager.CentrePoint.position.z && b.KickedFrom.z > mother.pitchManager.CentrePoint.position.z))
        {
            score = 3;
        }

        if (ballWasOwnedAtImpact)
        {
            score = 1;
        }
        mother.uiManager.DoGoal(ourTeam, score, mother.ball.lastOwner.ourTeam);
        HandleScore(score);
        mother.XPmgr.Bank(ourTeam, score);
        mother.XPmgr.feverMultiplier = 1;
        // There is one second of bullet time, then a whistle, then another second before the guard
        // clears.
        yield return new WaitForSeconds(1f);
        mother.bulletTimeManager.EndBulletTime();
        AudioController.Play("ShortWhistle");
        yield return new WaitForSeconds(1f);
        inGoalProcedure = false;
    }

    /// <summary>
    /// A goal belonging to team 0 credits team 1, and any other team index credits team 0.
    /// </summary>
    void HandleScore(int score)
    {
        if (ourTeam == 0)
        {
            mother.teamManager.teams[1].score += score;
        }
        else
        {
            mother.teamManager.teams[0].score += score;
        }
    }


}
