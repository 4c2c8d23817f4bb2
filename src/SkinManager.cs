/*
 * Picks the skin mode once in Awake from saved data, falling back to Normal, and sets the
 * transition wipe colour to match. For DeathBall it also restyles the scene: skinned UI objects,
 * particle colours, bloom, ball trail and effects, stand lighting, added and removed objects,
 * random goal colours, menu texts and the pitch cover colour. Update switches between the UI light
 * cover in the Menu state and the lighting camera in every other state.
 */
using UnityEngine;
using Colorful;
using UnityStandardAssets.ImageEffects;
using TMPro;
using MEC;
using System.Collections.Generic;
using PigeonCoopToolkit.Effects.Trails;

public class SkinManager : MonoBehaviour 
{
    public Mother mother;
    public SkinMode ourSkinMode;
    public Bloom bloomFX;

    public ContrastVignette vignette;

    public TextMeshProUGUI extraTimeText;

    public List<SimpleSkinObject> skins;

    public List<ParticleSystem> particlesToChange;
    public Color uniformParticleColour;

    public SmoothTrail ballTrail;
    public GameObject ballFX;
    public List<GameObject> StandLightings;
    public List<GameObject> objectsToAdd;
    public List<GameObject> objectsToRemove;

    public TextMeshProUGUI welcomeToFootball;
    public TextMeshProUGUI season;
    public TextMeshProUGUI leadInspire;
    public TextMeshProUGUI PlayFootball;
    public TextMeshProUGUI trainingSub;
    public TextMeshProUGUI trainingSub2;

    public List<tk2dBaseSprite> goalElements;
    public List<Color> goalColours;

    public Color CoverColour;

    public SpriteRenderer UILightCover;
    public Color WipeCol;

    public Camera lightingCam;
	// Use this for initialization
    void Awake()
    {
        // Without a saved SkinMode tag the game starts in Normal.
        if(ES2.Exists("SaveData.txt?tag=SkinMode"))
        {
            ourSkinMode = ES2.Load<SkinMode>("SaveData.txt?tag=SkinMode");
        }
        else
        {
            ourSkinMode = SkinMode.Normal;
        }

        if(ourSkinMode==SkinMode.DeathBall)
        {
            mother.transitions._transitionEnterMaterial.SetColor("_BackgroundColor", WipeCol);
            SetDeathBallFX();
        }
        else
        {
            mother.transitions._transitionEnterMaterial.SetColor("_BackgroundColor", mother.transitions.BackgroundColorEnter);
        }
    }

	void Update () 
    {
        if(mother.gameStateMgr.currentGameState==GameState.Menu)
        {
            UILightCover.enabled = true;
            lightingCam.enabled = false;
        }
        else
        {
            UILightCover.enabled = false;
            lightingCam.enabled = true;
        }
	}

    /// <summary>
    /// Called only from Awake, so the restyle runs once per load and is not undone.
    /// </summary>
    void SetDeathBallFX()
    {
        foreach(SimpleSkinObject skin in skins)
        {
            // Each skin then fades toward its DeathBall colour through its own Update.
            skin.SetSkinMode(SkinMode.DeathBall);
        }

        foreach(ParticleSystem particulars in particlesToChange)
        {
            particulars.startColor = uniformParticleColour;
        }

        bloomFX.lensflareIntensity = 10f;
        extraTimeText.text = "DEATH TIME";

        ballTrail.Emit = true;
        ballFX.SetActive(true);

        foreach(GameObject l in StandLightings)
        {
            l.SetActive(false);
        }

        foreach(GameObject o in objectsToAdd)
        {
            o.SetActive(true);
        }

        foreach(GameObject go in objectsToRemove)
        {
            go.SetActive(false);
        }

        foreach(tk2dBaseSprite sprite in goalElements)
        {
            // The integer Random.Range excludes its upper bound, so any index of goalColours can
            // be picked.
            sprite.color = goalColours[Random.Range(0, goalColours.Count)];
        }

        welcomeToFootball.text = "PREPARE TO ENGAGE";
        season.text = "DEATHBALL TOURNAMENT 4327.01";
        leadInspire.text = "CRUSH. DESTROY. WIN";
        PlayFootball.text = "ENGAGE";
        trainingSub.text = "THE YEAR IS 2247, THE SPORT OF 'FOOTBALL' AS YOU KNOW IT HAS BECOME BRUTAL AND DYSTOPIAN.";
        // Clears the second training line so that only the first one shows.
        trainingSub2.text = string.Empty;

        mother.pitchManager.CoverColour = CoverColour;
    }
}
