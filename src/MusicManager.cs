/*
 * Plays menu and in-game music on the camera's audio sources and keeps one instance alive across
 * scene loads. Start does its work only in the title scene; in any other scene the fields keep
 * their inspector values. Each frame, both music sources get the product of three levels as their
 * volume. A track change runs as a coroutine that fades the current track out, waits until it
 * stops, pauses one more second, and then plays the new clip at full level.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MusicManager : MonoBehaviour {

    //audio sources situated on camera. all music plays on these currently
    public AudioSource ourAudio;
    public AudioSource preloadedAudio;
    public AudioSource titleAltAudio;

    public float localLevel;
    public float globalLevel;

    public float musicTypeLevel = 1;

    public MusicState musicState;
    public MusicType musicType;

    static MusicManager musicMgrInstance = null;

    public Title ourTitle;

    public List<string> inGameTrackNames;
    public List<string> inGameDBTrackNames;

    public SkinMode ourSkinMode;


    void Start () {

		// All setup, including the keep-alive and duplicate check, happens only when the title
		// scene is loaded.
		if (Application.loadedLevelName == "TitleScreen") {
			DontDestroyOnLoad(this);
			if (musicMgrInstance == null)
				musicMgrInstance = this;
			else
			{
				// A second copy that arrives in the title scene removes its whole game object, so
				// the first instance keeps playing uninterrupted.
				DestroyObject (gameObject);
				return;
			}

			localLevel = 1;
			musicTypeLevel = 1;
			SetMusicType(MusicType.Menu);
			ourAudio.clip = (AudioClip)Resources.Load("Music/Kickmen ThemeLoop");
			ourAudio.Play();
			musicState = MusicState.Playing;
			// Only one of the two sources is audible at a time, chosen by the title's skin mode.
			SetAppropriatetitleMusic();
		}
    }

    public void SetAppropriatetitleMusic(){
        if (ourTitle.ourSkinMode == SkinMode.DeathBall)
        {
            ourAudio.mute = true;
            titleAltAudio.mute = false;
        }
        else {
            ourAudio.mute = false;
            titleAltAudio.mute = true;
        }
    }

    void Update () {

        if (ourTitle != null)
            ourSkinMode = ourTitle.ourSkinMode;

        switch (musicType){
            case MusicType.Menu:
                musicTypeLevel = 1;
                break;

            case MusicType.InGame:
                // Eases toward 0.42 by 0.5% of the gap each frame. For example, starting from 1
                // gives 1 + (0.42 − 1) × 0.005 ≈ 0.9971.
                musicTypeLevel = Mathf.Lerp(musicTypeLevel, 0.42f, 0.005f);
                break;
        }

        // For example, localLevel 0.8, globalLevel 1 and musicTypeLevel 0.42 give a volume of
        // about 0.336.
        ourAudio.volume = 1 * localLevel * globalLevel * musicTypeLevel;
        titleAltAudio.volume = 1 * localLevel * globalLevel * musicTypeLevel;

    }

    public void SetMusicType(MusicType t){
        musicType = t;
    }


    public void PlayTrack (string Trackname){
        StartCoroutine(DoPlayTrack(Trackname));
    }

    public void PreloadTrack (){
        if (ourSkinMode == SkinMode.Experimental)
        {
            // The upper bound of the integer Random.Range is exclusive, so any index can be
            // picked; the list must not be empty. In other skin modes the preloaded clip is left
            // unchanged.
            string theTrackName = inGameTrackNames[Random.Range(0, inGameTrackNames.Count)];
            preloadedAudio.clip = (AudioClip)Resources.Load("Music/" + theTrackName);
        }
        else if (ourSkinMode == SkinMode.DeathBall){
            string theTrackName = inGameDBTrackNames[Random.Range(0, inGameDBTrackNames.Count)];
            preloadedAudio.clip = (AudioClip)Resources.Load("Music/DBtracks/" + theTrackName);
        }
    }

    IEnumerator DoPlayTrack (string Trackname){
       
        EndCurrentTrack(0.1f);

        // EndCurrentTrack starts a fade only while the state is Playing; this loop then waits for
        // that fade to stop the source.
        while (ourAudio.isPlaying){
            yield return null;
        }

        yield return new WaitForSeconds(1);

        // "PRELOADED" is a marker name meaning the clip loaded earlier by PreloadTrack, not a file
        // under Music/.
        if (Trackname != "PRELOADED")
        {
            ourAudio.clip = (AudioClip)Resources.Load("Music/" + Trackname);
        }
        else {
            ourAudio.clip = preloadedAudio.clip;
        }

        localLevel = 1;
        musicTypeLevel = 1;
        ourAudio.mute = false;
        ourAudio.Play();

        titleAltAudio.mute = true;

        musicState = MusicState.Playing;
        
    }

    public void EndCurrentTrack(float speed){
        

        if (musicState != MusicState.Playing)
            return;

        StartCoroutine(DoEndTrack(speed));
    }

    IEnumerator DoEndTrack(float speed){

        // With speed 0.1 the level goes 1, 0.9, 0.81 and so on, and drops below 0.1 after 22
        // frames (0.9^22 ≈ 0.098). It is then snapped to zero.
        while (localLevel > 0.1f){
            localLevel = Mathf.Lerp(localLevel, 0, speed);
            yield return null;
        }

        localLevel = 0;
        ourAudio.Stop();
        musicState = MusicState.Stopped;
    }



}
