using UnityEngine;

/// <summary>
/// Open play. After the delay the nearest men go for a loose ball; the man with the ball carries it
/// at goal, shoots in range or passes to a clearer teammate; the others support the attack or mark,
/// and a man close to an enemy carrier charges a tackle. The goalie keeps between ball and goal near
/// his rest position and comes out only within his retrieve distance. The profile's skills weigh
/// each choice.
/// </summary>
public class ScrambleForBall : AIState
{
    float delay;
    float readyAt;
    float nextChoice;

    public ScrambleForBall(float delay)
    {
        this.delay = delay;
    }

    public override void Enter(ObjectAI ai)
    {
        readyAt = Time.time + delay;
    }

    public override void Update(ObjectAI ai)
    {
        ObjectController c = ai.controller;
        if (c.confusion.confusionState == ConfusionState.Confused)
        {
            return;
        }
        if (Time.time < readyAt)
        {
            ai.StopWhereYouAre(readyAt - Time.time, readyAt - Time.time);
            return;
        }

        Ball ball = c.mother.ball;
        if (c.ourPlayerType == PlayerType.Goalie)
        {
            Goalie(ai, ball);
        }
        else if (c.ballManager.ourBall != null)
        {
            Carry(ai);
        }
        else if (!ball.GetIsOwned())
        {
            Loose(ai, ball);
        }
        else if (ball.ourOwner.ourTeam == c.ourTeam)
        {
            ai.SetDesiredPosition(Shape(ai, Mathf.Lerp(6f, 16f, ai.teamProfile.StrikerResponse)), 0.2f, Mathf.Lerp(0.9f, 0.3f, ai.teamProfile.Teamplay));
        }
        else
        {
            Defend(ai, ball.ourOwner);
        }
    }

    public override void Exit(ObjectAI ai)
    {
    }

    void Goalie(ObjectAI ai, Ball ball)
    {
        ObjectController c = ai.controller;
        TeamProfile p = ai.teamProfile;
        float reaction = Mathf.Lerp(0.4f, 0.05f, p.GoalieResponse);
        if (c.ballManager.ourBall != null)
        {
            // Holds it a moment, then clears it to the clearest teammate or up the pitch.
            ai.StopWhereYouAre(0f, 0f);
            if (c.ballManager.OwnedBallCount > 0.5f + reaction && !Pass(ai, Clearest(ai, false)))
            {
                Shoot(ai, ai.opponentGoal.ourTransform.position, 6f);
            }
            return;
        }

        Vector3 rest = ai.ourGoal.GoalieRestPos.position;
        Vector3 goal = ai.ourGoal.ourTransform.position;
        Vector3 b = ball.ourTransform.position;
        bool theirsOrFree = !ball.GetIsOwned() || ball.ourOwner.ourTeam != c.ourTeam;
        if (theirsOrFree && Vector3.Distance(b, rest) < Mathf.Lerp(5f, 15f, p.GoalieRetrieveDist))
        {
            ai.SetDesiredPosition(b, reaction, reaction);
            return;
        }
        Vector3 guard = goal + (b - goal).normalized * Vector3.Distance(goal, rest);
        Vector3 v = ball.ourRigidbody.velocity;
        if (!ball.GetIsOwned() && v.z * (rest.z - b.z) > 0f)
        {
            // A shot coming in: across to where it will pass.
            guard = new Vector3(b.x + v.x * (rest.z - b.z) / v.z, 0f, rest.z);
        }
        float half = c.mother.pitchManager.GoalWidth / 2 - 1f;
        guard.x = Mathf.Clamp(guard.x, rest.x - half, rest.x + half);
        ai.SetDesiredPosition(guard, reaction, reaction);
    }

    void Carry(ObjectAI ai)
    {
        ObjectController c = ai.controller;
        TeamProfile p = ai.teamProfile;
        Vector3 me = c.ourTransform.position;
        Vector3 goal = ai.opponentGoal.ourTransform.position;
        float range = Mathf.Lerp(22f, 30f, p.KickStrength) + (ai.ScoreDifference() < 0 ? 3f : 0f);
        ObjectController e = ai.awareness.closestEnemyWithoutBall;

        if (Time.time >= nextChoice && c.ballManager.OwnedBallCount > 0.3f)
        {
            nextChoice = Time.time + Mathf.Lerp(1f, 0.4f, p.Cool);
            // In range he shoots, a cool one more readily than passing it on; close in, always.
            float dist = Vector3.Distance(me, goal);
            if (dist < range && (dist < range * 0.6f || Random.value < Mathf.Lerp(0.4f, 0.8f, p.Cool)))
            {
                Shoot(ai, goal, Random.Range(0f, 6f));
                return;
            }
            // A man pressed or blocked (an intimidated one sooner) passes to a clearer teammate;
            // team players also find one further up.
            ObjectController mate = Clearest(ai, true);
            float near = ai.IsIntimidated() ? 10f : 7f;
            bool blocked = e != null && Vector3.Distance(e.ourTransform.position, me) < near && Vector3.Dot(e.ourTransform.position - me, goal - me) > 0f;
            bool clearer = mate != null && mate.aiControl.ClearnessRating > ai.ClearnessRating;
            bool further = mate != null && mate.aiControl.ClearnessRating > 0.15f && Vector3.Distance(mate.ourTransform.position, goal) < dist;
            bool pressed = ai.ClearnessRating < 0.15f;
            if (((blocked || pressed) && clearer || further && Random.value < p.Teamplay) && Random.value < Mathf.Lerp(0.3f, 0.9f, p.Teamplay) && Pass(ai, mate))
            {
                return;
            }
        }

        // Runs at goal, stepping aside from the nearest enemy.
        Vector3 target = goal;
        if (e != null && Vector3.Distance(e.ourTransform.position, me) < 6f)
        {
            target.x = me.x + (me.x > e.ourTransform.position.x ? 6f : -6f);
        }
        ai.SetDesiredPosition(target, 0f, 0f);
    }

    void Loose(ObjectAI ai, Ball ball)
    {
        ObjectController c = ai.controller;
        Vector3 b = ball.ourTransform.position;
        if (Nearer(ai, b) < (ai.teamProfile.Aggression > 0.5f ? 2 : 1))
        {
            // Runs to where the ball will be.
            float t = Mathf.Min(Vector3.Distance(c.ourTransform.position, b) / c.CurrentSpeed(), 1f);
            Vector3 v = ball.ourRigidbody.velocity;
            ai.SetDesiredPosition(b + new Vector3(v.x, 0f, v.z) * t * 0.5f, 0f, Mathf.Lerp(0.4f, 0.1f, ai.teamProfile.StrikerResponse));
            return;
        }
        ai.SetDesiredPosition(Shape(ai, 0f), 0.2f, 0.6f);
    }

    void Defend(ObjectAI ai, ObjectController carrier)
    {
        ObjectController c = ai.controller;
        TeamProfile p = ai.teamProfile;
        Vector3 me = c.ourTransform.position;
        Vector3 them = carrier.ourTransform.position;
        float reaction = Mathf.Lerp(0.8f, 0.1f, p.BaseMarkResponsiveness);

        // The man nearest the carrier presses him and may slide in; a second one joins the press
        // in an aggressive team.
        int nearer = Nearer(ai, them);
        if (nearer < (p.Aggression > 0.6f ? 2 : 1))
        {
            float d = Vector3.Distance(me, them);
            bool facing = ai.TravellingInOppositeDirection(c.ourRigidbody, carrier.ourRigidbody) || d < 4f;
            // A goalie holding the ball is left alone unless he keeps it too long.
            bool goalie = carrier.ourPlayerType == PlayerType.Goalie;
            bool keeping = carrier.ballManager.OwnedBallCount > Mathf.Lerp(20f, 10f, p.Aggression);
            // A carrier's ball already in the slider's sensor is knocked loose at once: the slide goes
            // on harmless, so its path ends there.
            if (nearer == 0 && d < (goalie ? 4f : Mathf.Lerp(5f, 8f, p.Aggression)) && (!goalie || keeping) && facing && Random.value < Mathf.Lerp(0.15f, 0.5f, p.Aggression) * (ai.IsIntimidated() ? 0.5f : 1f)
                && !Fouls(ai, carrier, goalie ? 20f : c.tackleController.sensor.ListContains(c.mother.ball.ourCollider) ? Vector3.Distance(me, c.mother.ball.ourTransform.position) : 13f))
            {
                if (goalie)
                {
                    // Only a full-strength slide can take the ball off a goalie.
                    c.tackleController.DoChargedTackleAtVector(ai.GetMoveVector(me, c.mother.ball.ourTransform.position), c.tackleController.maxTackleStrength);
                }
                else
                {
                    c.tackleController.AIChargeTackle();
                }
                return;
            }
            ai.SetDesiredPosition(them + carrier.ourRigidbody.velocity * 0.3f, 0.05f, reaction * 0.5f);
            return;
        }

        // The rest mark their nearest free enemy from the goal side, or drop into shape.
        ObjectController mark = ai.awareness.closestEnemyWithoutBall;
        if (mark != null && mark.ourPlayerType != PlayerType.Goalie)
        {
            Vector3 m = mark.ourTransform.position;
            ai.SetDesiredPosition(m + (ai.ourGoal.ourTransform.position - m).normalized * 3f, reaction, reaction * 1.5f);
            if (ai.isDesiredPositionAheadOfBall())
            {
                return;
            }
        }
        ai.SetDesiredPosition(Shape(ai, -Mathf.Lerp(4f, 10f, p.BlockerResponse)), reaction, reaction * 1.5f);
    }

    /// <summary>
    /// The man's place in the team's shape: across the pitch from his own start position, along it
    /// level with the ball, deeper the further back he starts, then pushed the given distance toward
    /// the goal he attacks (further when his team is behind).
    /// </summary>
    Vector3 Shape(ObjectAI ai, float push)
    {
        ObjectController c = ai.controller;
        Vector3 home = c.theTeamManager.StartPosition(c);
        Vector3 centre = c.mother.pitchManager.CentrePoint.position;
        Vector3 ball = c.mother.ball.ourTransform.position;
        float attack = Mathf.Sign(ai.opponentGoal.ourTransform.position.z - centre.z);
        float back = Mathf.Abs(home.z - centre.z);
        Vector3 pos = new Vector3(centre.x + (home.x - centre.x) * Mathf.Lerp(0.7f, 1.2f, ai.teamProfile.Spread), 0f, ball.z);
        // Drawn toward the ball's line, defenders more.
        pos.x += (ball.x - pos.x) * (push < 0f ? 0.5f : 0.2f);
        pos.z += attack * (push - back * 0.5f + Mathf.Clamp(-ai.ScoreDifference(), 0, 2) * 2f);
        float halfLength = Mathf.Abs(ai.opponentGoal.ourTransform.position.z - centre.z) - 6f;
        float halfWidth = c.mother.pitchManager.PitchDiameter / 2 - 2f;
        pos.z = Mathf.Clamp(pos.z, centre.z - halfLength, centre.z + halfLength);
        pos.x = Mathf.Clamp(pos.x, centre.x - halfWidth, centre.x + halfWidth);
        return pos;
    }

    /// <summary>
    /// How many outfield teammates on their feet, and not the one under input control, are nearer
    /// the point than this man.
    /// </summary>
    int Nearer(ObjectAI ai, Vector3 point)
    {
        ObjectController c = ai.controller;
        int nearer = 0;
        foreach (ObjectController oc in c.theTeamManager.teams[c.ourTeam].players)
        {
            if (oc != c && oc.ourPlayerType != PlayerType.Goalie && !oc.UnderInputControl && oc.ourHealth.healthState != HealthState.Damaged
                && Vector3.Distance(oc.ourTransform.position, point) < Vector3.Distance(c.ourTransform.position, point))
            {
                nearer++;
            }
        }
        return nearer;
    }

    /// <summary>
    /// Whether a slide at the carrier's ball would likely hit another enemy, a foul; cooler teams
    /// keep a wider berth.
    /// </summary>
    bool Fouls(ObjectAI ai, ObjectController carrier, float length)
    {
        ObjectController c = ai.controller;
        Vector3 from = c.ourTransform.position;
        Vector3 dir = (c.mother.ball.ourTransform.position - from).normalized;
        float margin = Mathf.Lerp(2.5f, 4f, ai.teamProfile.Cool);
        foreach (ObjectController oc in c.theTeamManager.teams[c.enemyTeam].players)
        {
            Vector3 to = oc.ourTransform.position - from;
            float along = Mathf.Clamp(Vector3.Dot(to, dir), 0f, length);
            if (oc != carrier && Vector3.Distance(to, dir * along) < margin)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The teammate in range with the clearest space, optionally none far behind this man.
    /// </summary>
    ObjectController Clearest(ObjectAI ai, bool ahead)
    {
        ObjectController c = ai.controller;
        float goalZ = ai.opponentGoal.ourTransform.position.z;
        ObjectController best = null;
        foreach (ObjectController oc in c.theTeamManager.teams[c.ourTeam].players)
        {
            if (oc == c || oc.ourPlayerType == PlayerType.Goalie || oc.ourHealth.healthState == HealthState.Damaged || oc.confusion.confusionState == ConfusionState.Confused)
            {
                continue;
            }
            if (ahead && Mathf.Abs(oc.ourTransform.position.z - goalZ) > Mathf.Abs(c.ourTransform.position.z - goalZ) + 20f)
            {
                continue;
            }
            if (Vector3.Distance(oc.ourTransform.position, c.ourTransform.position) > c.ballManager.PassRange)
            {
                continue;
            }
            if (best == null || oc.aiControl.ClearnessRating > best.aiControl.ClearnessRating)
            {
                best = oc;
            }
        }
        return best;
    }

    bool Pass(ObjectAI ai, ObjectController mate)
    {
        ObjectBallManager bm = ai.controller.ballManager;
        if (mate == null)
        {
            return false;
        }
        bm.PassCandidate = mate;
        bm.passType = PassType.Directional;
        bm.PassBall();
        return bm.ourBall == null;
    }

    /// <summary>
    /// A big kick at the goal mouth; accurate teams aim away from the goalie, wander less and now
    /// and then place it precisely, the rest is the kick's own spread.
    /// </summary>
    void Shoot(ObjectAI ai, Vector3 goal, float height)
    {
        ObjectController c = ai.controller;
        Vector3 aim = goal;
        foreach (ObjectController oc in c.theTeamManager.teams[c.enemyTeam].players)
        {
            if (oc.ourPlayerType == PlayerType.Goalie)
            {
                float half = c.mother.pitchManager.GoalWidth / 2;
                float away = oc.ourTransform.position.x > goal.x ? -1 : 1;
                float pick = Random.value < ai.teamProfile.Accuracy ? away * half * 0.6f : 0f;
                aim.x = goal.x + pick + Random.Range(-1f, 1f) * Mathf.Lerp(half + 6f, half * 0.5f, ai.teamProfile.Accuracy);
            }
        }
        Vector2 dir = ai.GetMoveVector(c.mother.ball.ourTransform.position, aim);
        bool precise = Random.value < ai.teamProfile.Accuracy * 0.2f;
        float strength = precise ? c.ballManager.maxKickStrength : c.ballManager.minKickStrength;
        c.ballManager.DoKick(dir, strength, height, precise, true);
    }
}
