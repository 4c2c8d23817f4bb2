using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The hub of one player: its parts, its team, its facing and how it moves. MoveVector comes from
/// InputManager for the player under input control and from ObjectAI for the rest; x is world x
/// and y is world z.
/// </summary>
public class ObjectController : MonoBehaviour
{
    /// <summary>
    /// Every live player, for the searches that look at all of them (the passing view cone).
    /// </summary>
    public static List<ObjectController> all = new List<ObjectController>();

    public Mother mother;
    public TeamManager theTeamManager;
    public ObjectAI aiControl;
    public ObjectBallManager ballManager;
    public ObjectTackleController tackleController;
    public Health ourHealth;
    public Confusion confusion;
    public BodyHolder bodyHolder;
    public ObjectDash objectDash;
    public ObjectDive objectDive;
    public ObjectSprint objectSprint;
    public MouseLook mouseLook;
    public FieldOfView ourFOV;
    public SlowPatchManager slowPatchManager;
    public KickBar kickBar;
    public KickBar tackleBar;
    public Rigidbody ourRigidbody;
    public Collider ourCollider;
    public Transform ourTransform;
    public Goal opponentGoal;

    public int ourTeam;
    public int ourNumber;
    public PlayerType ourPlayerType;
    public Color jerseyColour, skinColour, hairColour;

    public bool UnderInputControl;
    public Vector2 MoveVector;
    public ObjectDir ourDir = ObjectDir.Down;

    /// <summary>
    /// The facing in degrees clockwise from world +z, kept from the last movement or LookAt.
    /// </summary>
    public float Angle = 180;

    // Units per second at full stick; the profile's Speed scales it from 0.7 to 1.2 times.
    public float runSpeed = 16;
    public float acceleration = 10;
    public float speedWithBall = 0.85f;
    public float speedWhileCharging = 0.4f;

    ObjectState objectState;

    public int enemyTeam
    {
        get { return ourTeam == 0 ? 1 : 0; }
    }

    void OnEnable()
    {
        all.Add(this);
    }

    void OnDisable()
    {
        all.Remove(this);
    }

    /// <summary>
    /// Joins a new player to the match: its team, role and colours, and the AI's goals and profile.
    /// </summary>
    public void Setup(Mother m, KickBar kick, KickBar tackle, int team, Color jersey, PlayerType type, TeamManager tm, Color skin, Color hair)
    {
        mother = m;
        kickBar = kick;
        tackleBar = tackle;
        ourTeam = team;
        jerseyColour = jersey;
        ourPlayerType = type;
        theTeamManager = tm;
        skinColour = skin;
        hairColour = hair;

        aiControl.controller = this;
        aiControl.teamProfile = tm.teams[team].ourTeamProfile;
        SetGoals();
        bodyHolder.SetColours(jersey, skin, hair);
    }

    /// <summary>
    /// Finds the goal this player's team defends and the one it attacks; called again when the
    /// teams change ends.
    /// </summary>
    public void SetGoals()
    {
        foreach (Goal g in theTeamManager.goals)
        {
            if (g.ourTeam == ourTeam)
            {
                aiControl.ourGoal = g;
            }
            else
            {
                aiControl.opponentGoal = g;
                opponentGoal = g;
            }
        }
    }

    public ObjectState GetObjectState()
    {
        return objectState;
    }

    public void SetObjectState(ObjectState s)
    {
        objectState = s;
    }

    public void SetDirDirectly(ObjectDir d)
    {
        ourDir = d;
    }

    public void LookAt(Vector3 pos)
    {
        Vector3 diff = pos - ourTransform.position;
        if (diff.x != 0 || diff.z != 0)
        {
            Face(Mathf.Atan2(diff.x, diff.z) * Mathf.Rad2Deg);
        }
    }

    /// <summary>
    /// The angle of the current eight-way facing, clockwise from world +z.
    /// </summary>
    public float AngleFromOurDir()
    {
        return (int)ourDir * 45f;
    }

    void Face(float angle)
    {
        Angle = angle;
        int octant = Mathf.RoundToInt(angle / 45f);
        ourDir = (ObjectDir)(((octant % 8) + 8) % 8);
    }

    void Update()
    {
        if (UnderInputControl)
        {
            // A penalty taker may aim (and run up) before he kicks.
            bool canMove = mother.gameStateMgr.currentGameState == GameState.Gameplay || mother.gameStateMgr.currentGameState == GameState.Penalty_waitingForInput && ballManager.ourBall != null;
            MoveVector = canMove ? new Vector2(mother.inputManager.GetHorizontalValue(), mother.inputManager.GetVerticalValue()) : Vector2.zero;
        }

        if (MoveVector.magnitude > 0.1f && objectState != ObjectState.Damaged && objectState != ObjectState.Confused)
        {
            Face(Mathf.Atan2(MoveVector.x, MoveVector.y) * Mathf.Rad2Deg);
        }

        if (objectState == ObjectState.Tackling)
        {
            TackleHits();
        }
        else
        {
            tackled.Clear();
        }

        // Tackles, dashes, dives and the damaged or confused body move the player by their own
        // velocity; running is only for the states below.
        if (ourHealth.healthState == HealthState.Damaged)
        {
            objectState = ObjectState.Damaged;
            return;
        }
        if (confusion.confusionState == ConfusionState.Confused)
        {
            // A goalie confused by his own dive finishes the dive first.
            if (objectState != ObjectState.Diving && objectState != ObjectState.DivingLeft && objectState != ObjectState.DiveRecover)
            {
                objectState = ObjectState.Confused;
            }
            return;
        }
        if (objectState == ObjectState.Damaged || objectState == ObjectState.Confused)
        {
            objectState = ObjectState.Idle;
        }

        switch (objectState)
        {
            case ObjectState.Idle:
            case ObjectState.Running:
                objectState = MoveVector.magnitude > 0.1f ? ObjectState.Running : ObjectState.Idle;
                Run(1);
                break;
            case ObjectState.ChargingKick:
                // A press that ended without a kick (a tap with nothing to pass to, a lost ball)
                // leaves the charge.
                bool held = UnderInputControl && mother.inputManager.thisRewiredPlayer.GetButton("Kick");
                objectState = ballManager.kicking || held ? ObjectState.ChargingKick : ObjectState.Idle;
                Run(speedWhileCharging);
                break;
            case ObjectState.ChargingTackle:
                // A charge cancelled for want of a direction stands the player back up.
                objectState = tackleController.chargingTackle ? ObjectState.ChargingTackle : ObjectState.Idle;
                ourRigidbody.velocity = Vector3.zero;
                break;
        }
    }

    readonly List<ObjectController> tackled = new List<ObjectController>();

    /// <summary>
    /// A sliding tackle damages each other player it hits, once a slide; an enemy without the ball
    /// gets his team a penalty.
    /// </summary>
    void TackleHits()
    {
        foreach (Collider c in tackleController.sensor.collidersInTrigger.ToArray())
        {
            ObjectController other = c.GetComponent<ObjectController>();
            if (other == null || other == this || tackled.Contains(other) || other.ourHealth.healthState == HealthState.Damaged)
            {
                continue;
            }
            tackled.Add(other);
            other.ourHealth.Damage(ourRigidbody.velocity);
            // Hitting an enemy who does not hold the ball is a foul.
            if (other.ourTeam != ourTeam && other.ballManager.ourBall == null)
            {
                mother.gameStateMgr.AwardPenalty(other.ourTeam);
            }
        }
    }

    /// <summary>
    /// Eases the velocity toward the stick direction at this player's speed.
    /// </summary>
    void Run(float factor)
    {
        Vector2 dir = MoveVector.magnitude > 1 ? MoveVector.normalized : MoveVector;
        Vector3 target = new Vector3(dir.x, 0, dir.y) * CurrentSpeed() * factor;
        ourRigidbody.velocity = Vector3.Lerp(ourRigidbody.velocity, target, acceleration * Time.deltaTime);
    }

    /// <summary>
    /// The profile's Speed, the match's game speed, the slowest patch underfoot and the sprint
    /// boost; goalies move at their profile's goalie speed, and a man with the ball a little slower.
    /// </summary>
    public float CurrentSpeed()
    {
        TeamProfile p = theTeamManager.teams[ourTeam].ourTeamProfile;
        float speed = runSpeed * Mathf.Lerp(0.7f, 1.2f, p.Speed) * theTeamManager.OverallGameSpeed * slowPatchManager.SlowestAmount * objectSprint.GetSprintBoostAmount();
        if (ourPlayerType == PlayerType.Goalie)
        {
            speed *= Mathf.Lerp(0.6f, 1.1f, p.GoalieSpeedMultiplier);
        }
        if (ballManager.ourBall != null)
        {
            speed *= speedWithBall;
        }
        return speed;
    }
}
