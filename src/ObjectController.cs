using UnityEngine;

/// <summary>
/// The hub of one player: its parts, its team and how it moves.
/// </summary>
public class ObjectController : MonoBehaviour
{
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
    public KickBar kickBar;
    public KickBar tackleBar;
    public Rigidbody ourRigidbody;
    public Collider ourCollider;
    public Transform ourTransform;
    public Goal opponentGoal;

    public int ourTeam;
    public int enemyTeam;
    public int ourNumber;
    public PlayerType ourPlayerType;
    public Color jerseyColour, skinColour, hairColour;

    public bool UnderInputControl;
    public Vector2 MoveVector;
    public ObjectDir ourDir;
    public float Angle;

    ObjectState objectState;

    public void Setup(Mother m, KickBar kick, KickBar tackle, int team, Color jersey, PlayerType type, TeamManager tm, Color skin, Color hair)
    {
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
    }

    public float AngleFromOurDir()
    {
        return 0;
    }
}
