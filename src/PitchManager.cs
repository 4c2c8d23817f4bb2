/*
 * Builds the look of the pitch and switches its wall colliders. Start hides the border renderers,
 * sometimes recolours the line markings and pitch numbers, and tints the cover pieces. Update
 * watches pitchValue, and each time it changes, HandleVisuals gives the tiled pitch sprite a
 * texture and scale. The texture is picked from a family set by pitchValue, often with a random
 * variant. In the experimental skin mode the sprite may also get a random tint. In the DeathBall
 * skin mode that pick is replaced by a sprite from the DeathBall collection, with its own marking
 * colours and a sideways offset.
 */
using UnityEngine;
using System.Collections.Generic;
using TMPro;

public class PitchManager : MonoBehaviour {

    public Transform CentrePoint;
    public Transform PlayersSpawn;

    public MeshRenderer borderRenderer;
   
    public List<PitchZone> pitchZones; 

    public Detail grassDetailPrefab;

    public List<MeshRenderer> borderRenderers;
    public List<Collider> pitchWalls;

    public Transform SentOffPlayersPos;

	public Mother mother;

    public float PitchDiameter = 50;
    public float GoalWidth = 15;



      // THE VISUAL ELEMENTS (OUR sprite, variance, and line/pitch number colours)
    public tk2dTiledSprite ourSprite;

    //0 = normal, 1 = shitty, 2 = lush
    public int pitchValue = 0;
    /// <summary>
    /// Starting at −1, a value no pitch uses, makes the first Update run HandleVisuals even when
    /// pitchValue is 0.
    /// </summary>
    int prevPitchValue = -1;

    public List<tk2dBaseSprite> LineSprites;
    public List<TextMeshPro> PitchNumbers;
    public List<Color> LineColours;
    public List<Color> DeathBallLineColoursBlue;
    public List<Color> DeathBallLineColoursGreen;
    public List<Color> DeathBallLineColoursRed;
    public List<Color> DeathBallLineColoursYellow;
    public tk2dSpriteCollectionData NormalPitches;
    public tk2dSpriteCollectionData DBPitches;

    public Color CoverColour;
    public List<tk2dBaseSprite> CoverElements;

    // Use this for initialization
    void Start () {


        // Every border renderer is hidden at start; this class never turns them back on.
        foreach (MeshRenderer r in borderRenderers)
        {
            r.enabled = false;
        }

        // About a 40% chance in normal play, and always in DeathBall mode. One colour is shared by
        // all line sprites and pitch numbers, and DeathBall mode may recolour them again in
        // HandleVisuals.
        if (Random.value > 0.6f || mother.skinMgr.ourSkinMode == SkinMode.DeathBall)
        {
            Color col = LineColours[Random.Range(0, LineColours.Count)];
            foreach (tk2dBaseSprite s in LineSprites){
                s.color = col;
            }

            foreach (TextMeshPro t in PitchNumbers)
            {
                t.color = col;
            }
        }

        // Cover elements get the same inspector colour every time, whatever the pitch.
        foreach (tk2dBaseSprite s in CoverElements)
        {
            s.color = CoverColour;
        }

    }

    // Update is called once per frame
    void Update () {
        //if there is a change, run visual handling
	    if (pitchValue != prevPitchValue)
        {
            // Runs only when the value changes, so random picks stay fixed until it changes again;
            // setting the same value twice rerolls nothing.
            HandleVisuals();
        }

        prevPitchValue = pitchValue;
	}

    /// <summary>
    /// Only stores the value; the sprite changes on the next Update.
    /// </summary>
    public void SetPitchValue(int v){
        pitchValue = v;
    }

    /// <summary>
    /// Tint candidates used only by the experimental-mode variance in HandleVisuals.
    /// </summary>
    public List<Color> varianceColours;

    /// <summary>
    /// Turns every pitch wall collider on or off together.
    /// </summary>
    public void SetPitchWallCollision(bool on){
        foreach (Collider c in pitchWalls)
        {
            c.enabled = on;
        }
    }
        

    void HandleVisuals(){

        int randomVal = 0;

        // A value outside 0 to 9 matches no case and leaves the sprite and scale as they were.
        switch (pitchValue){

            //NORMAL PITCH
            case 0:
                // The integer Random.Range excludes its upper bound, so this picks variant 1 to 5.
                // Variants 1 to 3 get scale 14, and variants 4 and 5 get scale 1.
                randomVal = Random.Range(1,6);
                ourSprite.SetSprite(NormalPitches, "MuddyBrown" + randomVal);
                float scale = randomVal >= 4 ? 1 : 14;
                ourSprite.scale = new Vector2(scale, scale);
                break;

            //SHITTY PITCH
            case 1:
                // Picks variant 1 to 3. The same range is used for the lush pitch below.
                randomVal = Random.Range(1, 4);
                ourSprite.SetSprite(NormalPitches, "ShittyGrass" + randomVal);
                ourSprite.scale = new Vector2(2, 2);
                break;

            //LUSH PITCH
            case 2:
                randomVal = Random.Range(1, 4);
                ourSprite.SetSprite(NormalPitches, "LushGreenVert" + randomVal);
                ourSprite.scale = new Vector2(2, 2);
                break;

            case 3:
                // Picks variant 1 to 4.
                randomVal = Random.Range(1, 5);
                ourSprite.SetSprite(NormalPitches, "HorizGrass" + randomVal);
                ourSprite.scale = new Vector2(0.8f, 0.8f);
                break;

            case 4:
                // Picks variant 1 to 7.
                randomVal = Random.Range(1, 8);
                ourSprite.SetSprite(NormalPitches, "WankySquareGrass" + randomVal);
                ourSprite.scale = new Vector2(4, 4);
                break;

            // Cases 5 to 9 use one fixed texture each, with no random variant.
            case 5:
                ourSprite.SetSprite(NormalPitches, "TrainingPitch");
                ourSprite.scale = new Vector2(8f, 8f);
                break;

            case 6:
                ourSprite.SetSprite(NormalPitches, "BlueHoriz_bolts");
                ourSprite.scale = new Vector2(2f, 2f);
                break;

            case 7:
                ourSprite.SetSprite(NormalPitches, "metalPanel1");
                ourSprite.scale = new Vector2(8, 8);
                break;

            case 8:
                ourSprite.SetSprite(NormalPitches, "Hex_grass");
                ourSprite.scale = new Vector2(4f, 4f);
                break;

            case 9:
                ourSprite.SetSprite(NormalPitches, "FinalPitch");
                ourSprite.scale = new Vector2(1, 1);
                break;

        }

        //chance to add variance to any pitch except training pitch / reaction etc.
        if (mother.skinMgr.ourSkinMode == SkinMode.Experimental)
        if (Random.value > 0.5f && mother.GetGameMode() != GameMode.Training)
        {
                // Blends from white toward a random variance colour by a random fraction. For
                // example, a fraction of 0.25 gives a colour a quarter of the way from white. This
                // happens only in experimental mode, on about half of the changes, and never in
                // training.
                ourSprite.color = Color.Lerp(Color.white, varianceColours[Random.Range(0, varianceColours.Count)], Random.value);
        }


        //if we're on the dbec, OVERRIDE THIS and set a customm pitch, overriding scale and position
        if (mother.skinMgr.ourSkinMode == SkinMode.DeathBall)
        {
            // Blue is the default marking colour; some variants below replace it.
            SetPitchMarkingsCol(DeathBallLineColoursBlue);

            // The sprite chosen above is overwritten. pitchValue 1 to 4 pick the numbered league
            // families 2 to 5, and every other value, including 0, falls to the metal family. Each
            // pick is variant 1 to 3.
            switch (pitchValue){
                case 1:
                    randomVal = Random.Range(1,4);
                    ourSprite.SetSprite(DBPitches, "SpeedballLeague2_" + randomVal);
                    ourSprite.scale = new Vector2(4.5f, 4.5f);

                    // Variants 2 and 3 swap the blue markings for red.
                    if (randomVal == 2 || randomVal == 3)
                    {
                        SetPitchMarkingsCol(DeathBallLineColoursRed);
                    }

                    break;
                case 2:
                    randomVal = Random.Range(1, 4);
                    ourSprite.SetSprite(DBPitches, "SpeedballLeague3_" + randomVal);
                    ourSprite.scale = new Vector2(4.5f, 4.5f);
                    break;
                case 3:
                    randomVal = Random.Range(1, 4);
                    ourSprite.SetSprite(DBPitches, "SpeedballLeague4_" + randomVal);
                    ourSprite.scale = new Vector2(4.5f, 4.5f);
                    // Variant 2 turns the markings yellow and variant 3 turns them green, while
                    // variant 1 keeps blue.
                    if (randomVal == 2)
                    {
                        SetPitchMarkingsCol(DeathBallLineColoursYellow);
                    }


                    if (randomVal == 3){
                        SetPitchMarkingsCol(DeathBallLineColoursGreen);
                    }
                    break;
                case 4:
                    
                    randomVal = Random.Range(1, 4);
                    ourSprite.SetSprite(DBPitches, "SpeedballLeague5_" + randomVal);
                    ourSprite.scale = new Vector2(4.5f, 4.5f);
                    break;
                default:
                    randomVal = Random.Range(1, 4);
                    ourSprite.SetSprite(DBPitches, "SpeedballMetal" + randomVal);
                    ourSprite.scale = new Vector2(4.5f, 4.5f);
                    break;
                    
            }

            //offset the custom pitches a bit left to account for the extra score area to the right hand side
            ourSprite.transform.localPosition = 
                new Vector3(3, 0,
                            ourSprite.transform.localPosition.z);

        }

    }

    /// <summary>
    /// Draws one colour from the list and applies it to every line sprite and pitch number. The
    /// list must not be empty.
    /// </summary>
    void SetPitchMarkingsCol(List<Color> theList){
        Color c = theList[Random.Range(0, theList.Count)];
        foreach (tk2dBaseSprite s in LineSprites)
        {
            s.color = c;
        }

        foreach (TextMeshPro t in PitchNumbers)
        {
            t.color = c;
        }
    }

}
