/*
 * Runs one player's ball handling: holding, charging, kicking and passing. Update ticks the
 * possession timers. For the input-controlled player it also refreshes PassCandidate while the
 * ball is held and reads the Kick button. Holding past a short tap window drives ChargeKick,
 * releasing fires the charged kick, and a shorter tap goes to PassBall. Every kick or pass ends in
 * DoKick, which checks state, builds the kick vector, hands it to the ball, drops ownership
 * through DisownBall and starts ReleaseFromKicking to damp the player's velocity. The kicking flag
 * and KickStrength carry the charge between frames until DoKick or EndKicking resets them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using RewiredConsts;

public class ObjectBallManager : MonoBehaviour
{
    public ObjectController controller;

    public bool CanOwnBall = true;

    public Ball ourBall;

    /// <summary>
    /// Charge built up by ChargeKick at 30 per unscaled second; DoKick and EndKicking reset it to
    /// 0.
    /// </summary>
    private float KickStrength = 0;

    public List<Collider> collidersInTrigger;

    public BallFinder ourBallFinder;

    private float KickHeight = 14.0f;


    /// <summary>
    /// Start multiplies both bounds by the team profile's KickStrength AI value, but only for teams
    /// above index 0.
    /// </summary>
    public float maxKickStrength = 48;
    public float minKickStrength = 32;

    private float BigKickFXqualifier = 25;

    /// <summary>
    /// Cap on kick height. A full charge passes KickStrength, say 48, as height, and DoKick lowers
    /// it to 10.
    /// </summary>
    private float maxYkickStrength = 10;

    /// <summary>
    /// Divides strength for both the kick bar fill and the random angle spread of imprecise kicks.
    /// ChargeKick overwrites it on each charging call, so a larger value gives a shorter bar and a
    /// tighter spread.
    /// </summary>
    private float KickStrengthMeterDivider = 400;

    /// <summary>
    /// When set, ChargeKick skips the tap window, and a fresh Kick press fires a precise
    /// full-strength kick; DoKick clears it.
    /// </summary>
    private bool inForcedKick;

    public float PassRange = 40;
    public float PassLookAngle = 90;

    /// <summary>
    /// hadBallTimer restarts at this value after each kick and Update counts it down to 0.
    /// OwnedBallCount counts seconds of continuous possession and drops to 0 whenever ourBall is
    /// null.
    /// </summary>
    private float hadBallTimerMax = .5f;
    public float hadBallTimer = 0;
    public float OwnedBallCount = 0;

    float FindPassCandidateCount = 0;

    public PassType passType;


    public ParticleSystem kickBallParticles, passBallParticles;

    public bool kickingLocked;

    // Start is called before the first frame update
    void Start()
    {
        if ( controller.ourTeam > 0 )
        {
            minKickStrength *= controller.mother.teamManager.teams[controller.ourTeam].ourTeamProfile.GetAIValue( "KickStrength" );
            maxKickStrength *= controller.mother.teamManager.teams[controller.ourTeam].ourTeamProfile.GetAIValue( "KickStrength" );
        }

    }

    public void SetInForcedKick( bool on )
    {
        inForcedKick = on;
    }

    public bool GetInForcedKick()
    {
        return ( inForcedKick );
    }

    private Vector2 kickDir;
    public bool kicking = false;

    void Update()
    {

        // The lock stops the timers below as well as input.
        if ( kickingLocked )
        {
            return;
        }

        if ( hadBallTimer > 0 )
        {
            hadBallTimer -= 1 * Time.deltaTime;
        }
        else
        {
            hadBallTimer = 0;
        }

        if ( ourBall == null )
        {
            OwnedBallCount = 0;
        }
        else
        {
            OwnedBallCount += 1 * Time.deltaTime;
        }

        if ( !controller.UnderInputControl )
        {
            return;
        }

        if ( ourBall != null )
        {
            FindPassCandidate();
        }

        if ( controller.mother.IsTraining() && controller.mother.trainingManager.TextUp )
        {
            return;
        }

        if ( InputManager.I.usingMouseControls && controller.mother.inputManager.thisRewiredPlayer.GetButtonDown( "Kick" ) )
        {
            controller.mouseLook.SetToStartRot();
        }

        kickDir = controller.MoveVector;

        // With the mouse, the kick aims from the player toward the look nubbin on the ground
        // plane: world x stays x and world z becomes the 2D y, so a nubbin 3 units ahead on z
        // gives kickDir (0, 3).
        if ( InputManager.I.usingMouseControls )
        {
            Vector3 mouseDir = controller.mouseLook.nubbin.position - controller.ourTransform.position;
            mouseDir.y = mouseDir.z;
            mouseDir.z = 0;
            kickDir = mouseDir;
        }


        // Charging happens only while the ball is held; losing the ball mid-charge cancels through
        // EndKicking.
        if ( controller.mother.inputManager.thisRewiredPlayer.GetButton( "Kick" ) || inForcedKick )
        {
            if ( controller.ballManager.ourBall != null )
            {
                ChargeKick();
            }
            else
            {
                EndKicking();
            }
        }

        if ( controller.mother.inputManager.thisRewiredPlayer.GetButtonUp( "Kick" ) )
        {
            // A press lasting at least kickTapMax (0.4 s) fires the charge with KickStrength as
            // both strength and height. A shorter tap goes to PassBall, which, when passing is
            // unlocked and no candidate exists, falls back to a weak kick along the move
            // direction.
            if ( kickTapCount >= kickTapMax )
            {
                if ( kicking )
                {
                    AudioController.Play( "BigKickPostEffect" );
                }
                DoKick( kickDir, KickStrength, KickStrength, false, true );
            }
            else
            {
                PassBall();

            }
            kickTapCount = 0;

        }

        // A forced kick fires precisely at maxKickStrength on a fresh press, using the current
        // charge as height.
        if ( inForcedKick && controller.mother.inputManager.thisRewiredPlayer.GetButtonDown( "Kick" ) )
        {
            DoKick( kickDir, maxKickStrength, KickStrength, true );
        }


    }

    public Text debugText;
    float LastNonZeroAngle = 0;

    float chargeTime = 0;

    float kickTapCount = 0;

    private float kickTapMax = .4f;

    public bool postKickCooldown = false;

    /// <summary>
    /// Called each frame while Kick is held or a kick is forced. It charges only with the ball and
    /// in Running or ChargingKick state. During the first kickTapMax seconds it only counts the
    /// tap; after that it aims and fills the kick bar. Past maxKickStrength it fires the kick by
    /// itself.
    /// </summary>
    public void ChargeKick()
    {
        if ( ourBall == null )
        {
            return;
        }

        if ( controller.GetObjectState() == ObjectState.Running
          || controller.GetObjectState() == ObjectState.ChargingKick )
        {
            //all good, continue
        }

        else
        {
            return;
        }

        // In Tourney the divider is derived from the team's Accuracy with bounds 450 and 700;
        // otherwise it is 450.
        if ( controller.mother.GetGameMode() == GameMode.Tourney )
        {
            KickStrengthMeterDivider = Maths.GetFloatAsBetween( controller.aiControl.teamProfile.Accuracy, 0, 1, 450, 700 );
        }
        else
        {
            KickStrengthMeterDivider = 450;
        }
        if ( controller.GetObjectState() != ObjectState.ChargingKick )
        {
            controller.SetObjectState( ObjectState.ChargingKick );
        }

        if ( inForcedKick )
        {
            kickTapCount = kickTapMax;
        }        

        kickTapCount += 1 * Time.deltaTime;
        // Until 0.4 s have built up, the press may still be a tap meant as a pass, so nothing is
        // aimed or charged yet.
        if ( kickTapCount < kickTapMax )
        {
            return;
        }

        //charge kick direction
        float angle = Mathf.Atan2( controller.MoveVector.x, controller.MoveVector.y ) * Mathf.Rad2Deg * -1;

        // The stick angle above is negated atan2(x, y), so a move of (1, 0) gives -90°. With no
        // stick input, the player's facing is used instead.
        if ( Mathf.Approximately( controller.MoveVector.magnitude, 0 ) )
        {
            angle = controller.AngleFromOurDir() * -1;
        }




        if ( InputManager.I.usingMouseControls )

        {
            float H = InputManager.I.GetMouseHorizontalValue();

            // Only the sign of the horizontal mouse motion (±1) reaches mouseLook.Move, so mouse
            // speed does not change the step.
            if ( H != 0 )
            {
                Vector2 mouseMoveVec = new Vector2( H, 0 );

                mouseMoveVec = mouseMoveVec.normalized;

                controller.mouseLook.Move( mouseMoveVec.x, 0 );

            }
            Vector3 myPos = controller.ourTransform.position;
            angle = Maths.AngleBetweenVector2( new Vector2( myPos.x, controller.ourTransform.position.z ), new Vector2( controller.mouseLook.nubbin.position.x, controller.mouseLook.nubbin.position.z ) ) - 90;

        }

        controller.kickBar.ourTransform.localRotation = Quaternion.Euler( new Vector3( 0, 0, angle ) );

        if ( !kicking )
        {
            controller.mother.bulletTimeManager.StartBulletTime( .3f, "Kick" );
            AudioController.Play( "ChargeKick" );
        }
        controller.mother.ShakeCam( 3 );
        kicking = true;
        // Unscaled time keeps the charge at 30 per real second during bullet time; from 0 it
        // reaches a cap of 48 after 1.6 s past the tap window.
        KickStrength += 30 * Time.unscaledDeltaTime;

        // A charge that passes the cap fires itself at full strength and grants 30 XP here,
        // because DoKick gives its 10 XP only to kicks below the maximum.
        if ( KickStrength > maxKickStrength ) 
        {
            KickStrength = maxKickStrength;
            DoKick( kickDir, KickStrength, KickStrength, false, true );
            controller.mother.XPmgr.AddXP( controller, 30, controller.ourTransform.position );
            AudioController.Play( "BigKickPostEffect" );
            return;
        }
        else
        {
            controller.kickBar.SetAmount( KickStrength / KickStrengthMeterDivider );
            controller.kickBar.setInUse( true );
        }


    }

    /// <summary>
    /// Shared by charged kicks, forced kicks and passes. It refuses while training text is up,
    /// without a ball, or outside Running, Idle and ChargingKick, and leaves everything unchanged;
    /// callers detect a refusal by ourBall still being set.
    /// </summary>
    public void DoKick( Vector2 kickVector, float strength, float height, bool precise, bool tempPreventCollection = false )
    {

        //check training text not up 
        if ( controller.mother.IsTraining() && controller.mother.trainingManager.TextUp )
        {
            return;
        }
        if ( ourBall == null )
        {
            return;
        }

        if ( controller.GetObjectState() == ObjectState.Running
          || controller.GetObjectState() == ObjectState.Idle
          || controller.GetObjectState() == ObjectState.ChargingKick )
        {
            //all good, continue
        }

        else
        {
            return;
        }

        if ( strength != maxKickStrength )
        {
            controller.mother.XPmgr.AddXP( controller, 10, controller.ourTransform.position );
        }

        // This turns kickVector into a z rotation of Vector2.up. For (1, 0) the angle is -90°, and
        // rotating up by -90° gives (1, 0), so a precise kick points exactly along kickVector,
        // scaled by strength.
        float initialGuessAngle = Mathf.Atan2( kickVector.x, kickVector.y ) * Mathf.Rad2Deg * -1;

        if ( !precise )
        {
            // The spread grows with strength: 40 over a divider of 450 allows up to ±32° of random
            // deviation.
            float angleModifier = 360 * ( strength / KickStrengthMeterDivider );

            float randomEffect = Random.Range( -angleModifier, angleModifier );

            initialGuessAngle += randomEffect;


            // Only imprecise kicks are clamped; precise passes at 1.6 times the max go through
            // unclamped.
            if ( strength < minKickStrength )
            {
                strength = minKickStrength;


            }
            if ( strength > maxKickStrength )
            {
                strength = maxKickStrength;


            }
            controller.mother.teamManager.teams[controller.ourTeam].BigKicks += 1;

            Instantiate( kickBallParticles, controller.ourTransform.position, Quaternion.identity );

        }
        else
        {
            Instantiate( passBallParticles, controller.ourTransform.position, Quaternion.identity );
        }
        Vector2 ourKick = ( Quaternion.Euler( 0, 0, initialGuessAngle ) * Vector2.up ) * strength;

        //stop shake & beat
        controller.mother.ShakeStop();
        controller.mother.ShakeCam( 0 );

        //only effect local player
        if ( controller.UnderInputControl )
        {

            // Charge visuals, bullet time and the charge sound belong to the local player, so AI
            // kicks leave them untouched.
            kicking = false;
            controller.mother.bulletTimeManager.TryEndBulletTime( controller, "Kick" );
            controller.mother.bulletTimeManager.PauseBeat( .15f );
            controller.kickBar.setInUse( false );
            AudioController.Stop( "ChargeKick" );
        }

        if ( height > maxYkickStrength )
        {
            height = maxYkickStrength;
        }

        ourBall.Kick( new Vector2( ourKick.x, ourKick.y ), height, controller.ourTransform.position, tempPreventCollection );

        controller.SetObjectState( ObjectState.Idle );

        // The state is already Idle here, so DisownBall's Kicking branch does not run.
        DisownBall();

        CanOwnBall = false;


        KickStrength = 0;
        chargeTime = 0;



        // Stays true until ReleaseFromKicking sees the player slowed to speed 2 or less.
        postKickCooldown = true;
        SetInForcedKick( false );

        StartCoroutine( "ReleaseFromKicking" );
        AudioController.Play( "SmallKick" );

        hadBallTimer = hadBallTimerMax;
    }

    /// <summary>
    /// Each frame it moves the player's velocity 5% toward zero until its magnitude is 2 or less;
    /// from speed 10 that takes 32 frames. Only then does it clear kicking and postKickCooldown.
    /// </summary>
    IEnumerator ReleaseFromKicking()
    {
        while ( controller.ourRigidbody.velocity.magnitude > 2 )
        {
            controller.ourRigidbody.velocity = Vector3.Lerp( controller.ourRigidbody.velocity, Vector3.zero, .05f );
            yield return null;
        }
        kicking = false;
        postKickCooldown = false;
    }

    /// <summary>
    /// Cancels a charge in progress. It does nothing unless kicking is set, so repeated calls after
    /// the first have no effect.
    /// </summary>
    public void EndKicking()
    {
        if ( !kicking )
        {
            return;
        }
        kicking = false;
        KickStrength = 0;
        controller.kickBar.setInUse( false );
        chargeTime = 0;
        controller.mother.bulletTimeManager.TryEndBulletTime( controller, "Kick" );
        AudioController.Stop( "ChargeKick" );
    }

    /// <summary>
    /// Clears the ball's owner and this reference. A player left in the Kicking state is returned
    /// to Running, and its bullet time is ended.
    /// </summary>
    public void DisownBall()
    {
        if ( ourBall != null )
        {
            ourBall.SetAsOwned( null );
        }
        ourBall = null;


        if ( controller.GetObjectState() == ObjectState.Kicking )
        {
            controller.mother.bulletTimeManager.TryEndBulletTime( controller, "Kick" );
            controller.SetObjectState( ObjectState.Running );
        }

    }

    public ObjectController PassCandidate;

    /// <summary>
    /// First it collects teammates visible in a view cone whose range and angle are derived from
    /// the team's Accuracy and Teamplay, and takes the nearest one as a Directional pass. If none
    /// is visible, it takes the nearest teammate among all targets within a third of that range as
    /// a Local pass. Otherwise passType becomes None.
    /// </summary>
    public void FindPassCandidate()
    {

        List<ObjectController> temp = new List<ObjectController>();
        PassCandidate = null;
        TeamProfile tp = controller.theTeamManager.teams[controller.ourTeam].ourTeamProfile;
        foreach ( Transform t in controller.ourFOV.FindVisibleTargets( Maths.GetFloatAsBetween( tp.Accuracy, 0, 1, PassRange * .7f, PassRange * 1.5f ), Maths.GetFloatAsBetween( tp.Teamplay, 0, 1, PassLookAngle * .7f, PassLookAngle * 1.1f ), controller.Angle ) )
        {
            ObjectController oc = t.GetComponent<ObjectController>();
            if ( oc != null )
            {
                if ( oc.ourTeam == controller.ourTeam )
                {
                    temp.Add( oc );
                }
            }
        }

        // The player can appear among its own targets, so it is removed before choosing.
        if ( temp.Contains( controller ) )
        {
            temp.Remove( controller );
        }

        if ( temp.Count > 0 )
        {
            float minDistance = 1000000;
            ObjectController temper = temp[Random.Range( 0, temp.Count - 1 )];
            foreach ( ObjectController oc in temp )
            {
                // Damaged or confused teammates are skipped; if all are skipped, PassCandidate
                // stays null while passType still reports a pass, so PassBall falls back to a kick.
                if ( oc.ourHealth.healthState == HealthState.Damaged )
                {
                    continue;
                }
                if ( oc.confusion.confusionState == ConfusionState.Confused )
                {
                    continue;
                }
                float dist = Vector3.Distance( oc.ourTransform.position, controller.ourTransform.position );
                if ( dist < minDistance )
                {
                    minDistance = dist;
                    PassCandidate = oc;
                }
            }
            passType = PassType.Directional;
            return;
        }
        else
        {
            // The radius is a third of the view range (a range of 40 gives about 13.3), while the
            // angle is the plain PassLookAngle.
            foreach ( Collider col in controller.ourFOV.GetAllTargetsInRadius( Maths.GetFloatAsBetween( tp.Accuracy, 0, 1, PassRange * .7f, PassRange * 1.5f ) / 3, PassLookAngle, controller.Angle ) )
            {
                ObjectController oc = col.gameObject.GetComponent<ObjectController>();
                if ( oc != null )
                {
                    if ( oc.ourTeam == controller.ourTeam )
                    {
                        temp.Add( oc );
                    }
                }
            }

            if ( temp.Contains( controller ) )
            {
                temp.Remove( controller );
            }

            if ( temp.Count > 0 )
            {
                float minDistance = 1000000;
                ObjectController temper = temp[Random.Range( 0, temp.Count - 1 )];
                foreach ( ObjectController oc in temp )
                {
                    if ( oc.ourHealth.healthState == HealthState.Damaged )
                    {
                        continue;
                    }
                    if ( oc.confusion.confusionState == ConfusionState.Confused )
                    {
                        continue;
                    }
                    float dist = Vector3.Distance( oc.ourTransform.position, controller.ourTransform.position );
                    if ( dist < minDistance )
                    {
                        minDistance = dist;
                        PassCandidate = oc;
                    }
                }
                passType = PassType.Local;
                return;
            }
        }


        passType = PassType.None;
        PassCandidate = null;
    }

    private float maxPassDistance = 40f;
    private float minPassDistance = 4f;
    private float drift = 2f;

    /// <summary>
    /// Acts on the result of the latest FindPassCandidate. Both pass types kick precisely toward
    /// the receiver at 1.6 times maxKickStrength with height 0; a missing candidate becomes a plain
    /// kick.
    /// </summary>
    public void PassBall()
    {
        if ( !controller.mother.skillsManager.PassingUnlocked() ) return;

        if ( PassCandidate == null )
        {
            passType = PassType.None;
        }

        if ( ourBall == null )
        {
            return;
        }
        
        switch ( passType )
        {
            case PassType.Directional:

                controller.mother.ball.lastPassedTo = PassCandidate;

                Vector3 targetPos = PassCandidate.ourTransform.position;


                Vector2 ourKick = controller.aiControl.GetMoveVector( controller.mother.ball.ourTransform.position, targetPos );

                controller.ballManager.DoKick( ourKick, maxKickStrength * 1.6f, 0, true );
                if ( ourBall != null ) break; // DoKick refused the kick

                if ( controller.mother.GetGameMode() == GameMode.Tourney )
                {
                    // In Tourney, a random roll against a threshold derived from Accuracy with
                    // bounds 0.6 and 1 marks the ball as already landed.
                    if ( Random.value < Maths.GetFloatAsBetween( controller.aiControl.teamProfile.GetAIValue( "Accuracy" ), 0, 1, .6f, 1 ) )
                    {
                        controller.mother.ball.LandedSinceKicked = true;
                    }
                }

                controller.LookAt( PassCandidate.ourTransform.position );

                controller.mother.ball.SetPassingTrailActive( true );

                controller.mother.teamManager.teams[controller.ourTeam].Passes += 1;

                // The receiver is told to hold its spot and switch to ReceiveBall, and every enemy
                // is told to scramble after its own interception delay.
                PassCandidate.aiControl.SetDesiredPosition( PassCandidate.ourTransform.position, 2, 2 );

                PassCandidate.aiControl.SuggestState( new ReceiveBall( PassCandidate.ourTransform.position ), true );

                foreach ( ObjectController tmp in controller.theTeamManager.teams[controller.enemyTeam].players )
                {
                    tmp.aiControl.SuggestState( new ScrambleForBall( tmp.aiControl.teamProfile.GetAIValue( "BallInterceptionDelay" ) ), true );
                }

                break;

            // Local passes skip lastPassedTo, the trail, the pass count and the Tourney roll. In
            // training they also leave the receiver's and the enemies' AI untouched.
            case PassType.Local:
                Vector3 targetPos2 = PassCandidate.ourTransform.position;
                controller.LookAt( PassCandidate.ourTransform.position );


                //DO KICKS
                Vector2 ourKick2 = controller.aiControl.GetMoveVector( controller.mother.ball.ourTransform.position, targetPos2 );

                controller.ballManager.DoKick( ourKick2, maxKickStrength * 1.6f, 0, true );
                if ( ourBall != null ) break; // DoKick refused the kick

                if ( !controller.mother.IsTraining() )
                {
                    PassCandidate.aiControl.SuggestState( new ReceiveBall( PassCandidate.ourTransform.position ), true );
                    PassCandidate.aiControl.SetDesiredPosition( PassCandidate.ourTransform.position, 2, 2 );

                    foreach ( ObjectController tmp in controller.theTeamManager.teams[controller.enemyTeam].players )
                    {
                        tmp.aiControl.SuggestState( new ScrambleForBall( tmp.aiControl.teamProfile.GetAIValue( "BallInterceptionDelay" ) ), true );
                    }
                }
                break;
            case PassType.None:
                // A zero move vector gives atan2(0, 0) = 0 in DoKick, so the kick goes along
                // Vector2.up at 0.8 times the maximum, for example 38.4 when the maximum is 48.
                controller.ballManager.DoKick( controller.MoveVector.normalized, maxKickStrength * .8f, 0, true );
                break;


        }
    }





}
