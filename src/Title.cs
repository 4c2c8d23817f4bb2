/*
 * Title screen controller. Awake loads the saved skin mode, or saves Normal as the default, then
 * applies it to every skinned object and to the particle emitters. The Start coroutine waits, runs
 * the camera enter transition and fades the main menu in. Only after that does it show the cursor
 * and set IsMenuReady. IHateFootball toggles between Normal and DeathBall, swaps which music
 * player is muted and saves the choice. DoLoadScene darkens the vignette while the exit transition
 * plays, then loads the setup scene.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Title : MonoBehaviour {

    public CanvasGroup PressStart;

    public InputManager inputManager;

    public Com.LuisPedroFonseca.ProCamera2D.ProCamera2DTransitionsFX transitions;
    public Colorful.ContrastVignette vignette;

    public GameObject musicPlayer;

    public AudioSource titleAudio;
    public AudioSource altTitleAudio;

    public CanvasGroup mainMenuGroup;
    public CanvasGroup hateFootballGroup;
    public TextMeshProUGUI hateFootballText;

    public SkinMode ourSkinMode;

    public List<SimpleSkinObject> skinnedObjects;

    public List<ParticlePlayground.PlaygroundParticlesC> NormalParticles;
    public List<ParticlePlayground.PlaygroundParticlesC> DeathballParticles;

    public CanvasGroup DeathballTitle;

    public Image buttonImage;

    public Transform explosionMess;

    public Sprite yesSprite;
    public Sprite noSprite;

    /// <summary>
    /// Static, so other scripts read it without a reference; it is false from the start of Start
    /// until the menu has fully faded in.
    /// </summary>
    public static bool IsMenuReady;

    private bool QuittingLevel;

    string sceneToLoad = "PlayerSetup";

    void Awake()
    {
        if (ES2.Exists("SaveData.txt?tag=ResX"))
        {
            int x = ES2.Load<int>("SaveData.txt?tag=ResX");
            int y = ES2.Load<int>("SaveData.txt?tag=ResY");
            bool full = ES2.Load<bool>("SaveData.txt?tag=isFullscreen");

            Debug.Log(string.Format("res exists {0}, {1} and {2}",x, y, full));
        }
        else
        {
            int width = Screen.resolutions[Screen.resolutions.Length - 1].width;
            int height = Screen.resolutions[Screen.resolutions.Length - 1].height;
        }

        if (ES2.Exists("SaveData.txt?tag=SkinMode"))
        {
            ourSkinMode =  ES2.Load<SkinMode>("SaveData.txt?tag=SkinMode");
        }
        else
        {
            ourSkinMode = SkinMode.Normal;
            // Saving the default on first run means the next launch takes the load branch above.
            ES2.Save(ourSkinMode, "SaveData.txt?tag=SkinMode");
        }

        foreach(SimpleSkinObject s in skinnedObjects)
        {
            s.SetSkinMode(ourSkinMode);
        }
        
        SetSkinSpecifics();
    }

    private void SetSkinSpecifics()
    {
        foreach(ParticlePlayground.PlaygroundParticlesC p in NormalParticles)
        {
            // Only the emitters of the active skin keep emitting; the other list is switched off.
            p.emit = ourSkinMode == SkinMode.Normal ? true: false;
        }

        foreach(ParticlePlayground.PlaygroundParticlesC p in DeathballParticles)
        {
            p.emit = ourSkinMode == SkinMode.DeathBall ? true : false;
        }
    }

    // Start is called before the first frame update
    IEnumerator Start()
    {
        IsMenuReady = false;
        // Restores normal time so the scaled-time WaitForSeconds calls below actually elapse.
        Time.timeScale = 1;

        yield return new WaitForSeconds(1);

        transitions.TransitionEnter();

        yield return new WaitForSeconds(3);

        // Lerp by 0.05 per frame only approaches 1, hence the 0.9 cutoff and setting exactly 1
        // afterwards.
        while (mainMenuGroup.alpha < 0.9f)
        {
            mainMenuGroup.alpha = Mathf.Lerp(mainMenuGroup.alpha, 1, 0.05f);
            yield return null;
        }

        mainMenuGroup.alpha = 1;
        mainMenuGroup.interactable = true;

        Cursor.visible = true;

        IsMenuReady = true;
    }

    // Update is called once per frame
    void Update()
    {
        // The exact comparison holds because Start sets alpha to exactly 1, so the skin toggle
        // appears only after the menu is ready.
        if(mainMenuGroup.alpha == 1)
        {
            hateFootballGroup.alpha = Mathf.Lerp(hateFootballGroup.alpha, 1, 0.01f);
            hateFootballGroup.blocksRaycasts = true;
            hateFootballGroup.interactable = true;
        }

        // Runs every frame, so the button sprite and DeathBall title follow ourSkinMode as soon as
        // IHateFootball flips it.
        switch (ourSkinMode)
        {
            case SkinMode.Normal:
                buttonImage.sprite = yesSprite;
                DeathballTitle.alpha = Mathf.Lerp(DeathballTitle.alpha, 0, 0.01f);
                break;
            case SkinMode.DeathBall:
                buttonImage.sprite = noSprite;
                DeathballTitle.alpha = Mathf.Lerp(DeathballTitle.alpha, 1, 0.01f);
                break;
        }
    }

    void DoLoadScene()
    {
        QuittingLevel = true;

        StartCoroutine("BlendDarkness");
        StartCoroutine("QuitLevel");
    }

    IEnumerator QuitLevel()
    {
        transitions.TransitionExit();
        // Waits 10% longer than the exit duration so the transition finishes before the scene is
        // replaced.
        yield return new WaitForSeconds(transitions.DurationExit * 1.1f);
        UnityEngine.SceneManagement.SceneManager.LoadScene(sceneToLoad);
    }

    IEnumerator BlendDarkness()
    {
        float nextLvlSharpness = 45.0f;
        float nextLvlDarkness = 27.5f;

        // Never ends on its own; each frame closes 10% of the gap to the target vignette values
        // until the scene unloads.
        while (true)
        {
            vignette.Sharpness = Mathf.Lerp(vignette.Sharpness, nextLvlSharpness, 0.1f);
            vignette.Darkness = Mathf.Lerp(vignette.Darkness, nextLvlDarkness, 0.1f);
            yield return null;
        }
    }

    public void IHateFootball()
    {
        if(ourSkinMode == SkinMode.Normal)
        {
            ourSkinMode = SkinMode.DeathBall;

            // Find looks the players up by name on each call, so objects with exactly these names
            // must exist in the scene.
            GameObject.Find("MusicPlayer").GetComponent<AudioSource>().mute = true;
            GameObject.Find("MusicPlayerTitleAlt").GetComponent<AudioSource>().mute = false;
            //Deathball audio
        }
        else
        {
            ourSkinMode = SkinMode.Normal;
            GameObject.Find("MusicPlayer").GetComponent<AudioSource>().mute = false;
            GameObject.Find("MusicPlayerTitleAlt").GetComponent<AudioSource>().mute = true;
            //normal audio
        }

        Debug.Log("I hate Football: " + ourSkinMode);
        ES2.Save(ourSkinMode, "SaveData.txt?tag=SkinMode");
        foreach (SimpleSkinObject s in skinnedObjects)
        {
            s.SetSkinMode(ourSkinMode);
        }

        SetSkinSpecifics();
    }
}
