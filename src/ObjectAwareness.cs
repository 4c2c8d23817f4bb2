using UnityEngine;
using RewiredConsts;

/// <summary>
/// Each frame, recomputes the nearest teammate, the teammate nearest the opponent goal, the enemy
/// holding the ball and the nearest enemy without it.
/// </summary>
public class ObjectAwareness : MonoBehaviour
{
    public ObjectController controller;

    public ObjectController closestTeammate;

    public ObjectController closestTeammateToOpponentGoal;

    public ObjectController enemyWithBall;

    public ObjectController closestEnemyWithoutBall;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        CycleThroughOurTeam();
        CycleThroughEnemyTeam();
    }

    void CycleThroughOurTeam()
    {
        // Skips the frame when either team is empty, so the fields keep last frame's values
        // instead of indexing an empty list.
        if ( controller.theTeamManager.teams[controller.ourTeam].players.Count == 0 || 
             controller.theTeamManager.teams[controller.enemyTeam].players.Count == 0 )
        {
            return;
        }
        // Seeds both picks with the first player, which can be this player itself; any teammate
        // replaces that seed, and it stays the answer when it has no teammates.
        closestTeammate = controller.theTeamManager.teams[controller.ourTeam].players[0];
        closestTeammateToOpponentGoal = controller.theTeamManager.teams[controller.ourTeam].players[0];

        Vector3 myPos = controller.ourTransform.position;
        Vector3 opponentPos = controller.opponentGoal.ourTransform.position;
        foreach ( ObjectController t in controller.theTeamManager.teams[controller.ourTeam].players)
        {
            if ( t != controller )
            {
                if ( closestTeammate == controller || Vector3.Distance( myPos, t.ourTransform.position ) <
                     Vector3.Distance( myPos, closestTeammate.ourTransform.position ) )
                {
                    closestTeammate = t;
                }

                if ( closestTeammateToOpponentGoal == controller || Vector3.Distance( opponentPos, t.ourTransform.position ) <
                     Vector3.Distance( opponentPos, closestTeammateToOpponentGoal.ourTransform.position ) )
                {
                    closestTeammateToOpponentGoal = t;
                }

            }
        }
    }

    void CycleThroughEnemyTeam()
    {
        if ( controller.theTeamManager.teams[controller.ourTeam].players.Count == 0 || 
             controller.theTeamManager.teams[controller.enemyTeam].players.Count == 0 )
        {
            return;
        }
        // Any enemy without the ball replaces a first enemy that holds it; when none is without it,
        // the first enemy stays the pick even though it has the ball.
        enemyWithBall = null;
        closestEnemyWithoutBall = controller.theTeamManager.teams[controller.enemyTeam].players[0];

        Vector3 myPos = controller.ourTransform.position;
        Vector3 opponentPos = controller.opponentGoal.ourTransform.position;
        foreach ( ObjectController t in controller.theTeamManager.teams[controller.enemyTeam].players)
        {
            if ( t != controller )
            {
                if ( t.ballManager.ourBall != null )
                {
                    // Cleared each frame above, so it is null once no enemy holds the ball.
                    enemyWithBall = t;
                }
                if ( t.ballManager.ourBall == null && ( closestEnemyWithoutBall.ballManager.ourBall != null || Vector3.Distance( myPos, t.ourTransform.position ) <
                              Vector3.Distance( myPos, closestEnemyWithoutBall.ourTransform.position ) ) )
                {
                    closestEnemyWithoutBall = t;
                }

            }
        }
        Debug.DrawLine( myPos, closestEnemyWithoutBall.ourTransform.position, Color.yellow );

    }
}
