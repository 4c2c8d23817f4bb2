/*
 * Fills the stands with spectators in three concentric rings at start. Each frame it then shows
 * only the spectators near the ball, and once swaps the advertising boards when the player's team
 * leads the Season league. Spectators are created from spectatorPrefab, set up with mother,
 * parented to this object and kept in spectators for the per-frame distance check.
 */
using UnityEngine;
using System.Collections.Generic;

public class Stand : MonoBehaviour {

    public Spectator spectatorPrefab;
    public List<Transform> Rows;
    public List<Spectator> spectators;
    public Jacovone.PathMagic thePath;
    public int SpectatorsPerRow = 20;
    public Transform SpectatorLayer;

    public List<MeshRenderer> roofRenderers;

    public KickBar tackleBar;

    public List<SkeletonAnimation> StandLights;

    public Mother mother;

    public tk2dSprite leftAds;
    public tk2dSprite rightAds;

    bool late = false;

    // Use this for initialization
    void Start () {

        int amount = 0;
        for (int s = 0; s < 3; s++) {
            // Each outer ring has 40 fewer slots than the one inside it: 200, then 160, then 120.
            amount = 200 - (s * 40);
            float height = 7f;
            float standDist = 30;

            for (int i = 0; i < amount; i++)
            {
                float inter = i * Mathf.PI * 2f / amount;
                // Slots are evenly spaced on a circle whose radius grows by half of height with
                // each ring. For example, with a pitch diameter of 100, ring 0 has radius
                // (100+30+0)/2 = 65 and ring 2 has (100+30+14)/2 = 72.
                Vector3 spawnpos = new Vector3(Mathf.Cos(inter), 0f, Mathf.Sin(inter)) * ((mother.pitchManager.PitchDiameter + standDist + (height * s)) / 2f);

                float allowanceX = 25;
                float allowanceZ = 25;
                // A slot is kept only when both x and z are more than 25 from the centre lines,
                // which leaves four gaps where the circle crosses the axes. The next check also
                // drops slots beyond 93 on x.
                if ((spawnpos.x < -allowanceX || spawnpos.x > allowanceX) && (spawnpos.z < -allowanceZ || spawnpos.z > allowanceZ))
                {

                    if (spawnpos.x < 93 && spawnpos.x > -93)
                    {

                        float alter = 0.6f;

                        // Adds up to 0.6 of random jitter on x and z, so the crowd does not sit on
                        // a perfect circle.
                        Spectator newSpectator = Instantiate(spectatorPrefab, transform.position + spawnpos + new Vector3(Random.Range(-alter, alter), 0f, Random.Range(-alter, alter)), Quaternion.identity);
                        newSpectator.Setup(mother);
                        newSpectator.transform.SetParent(transform);

                        spectators.Add(newSpectator);
                    }
                }
            }
        } 

        // SetParent keeps world positions, so moving the stand here after spawning shifts every
        // spectator by the same offset.
        transform.localPosition = Vector3.zero;
    }

    // Update is called once per frame
    void Update () {

        foreach (Spectator s in spectators) {
            // Only spectators within 60 units of the ball stay active; the rest are switched off,
            // and spectators that are already inactive are skipped.
            if (Vector3.Distance(s.ourTransform.position, mother.ball.ourTransform.position) < 60) {
                s.gameObject.SetActive(true);
            }else if (s.gameObject.activeSelf) {
                s.gameObject.SetActive(false);
            }
        }

        // late makes the ad swap happen at most once; after it is set, the league check no longer
        // runs.
        if (!late) {
            if (mother.gameStateMgr.currentGameState != GameState.FrontEnd) { 
                if (mother.GetGameMode() == GameMode.Season) {
                    // The player's team, where league position 0 means top of the table.
                    if (mother.teamManager.teams[mother.teamManager.playerTeam].ourTeamProfile.currentPosInLeague == 0) {//if player currently leading, swap ads
                        leftAds.SetSprite("Ad_left_finalMatch");
                        rightAds.SetSprite("Ad_right_finalMatch");

                        late = true;
                    }
                }
            }
        }

    }
}
