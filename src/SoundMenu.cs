/*
 * Loads the saved music and sound volumes into the sliders and audio systems at start.
 * ApplyChanges writes both slider values back to SaveData.txt.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundMenu : MonoBehaviour 
{
	public Slider musicVolume;
	public Slider soundvolume;
	public MainMenu mainMenu;
	public MusicManager musicMgr;
	
	// Use this for initialization
	void Start () 
	{
		// Only the music tag is checked. The sound tag is read on the assumption that both were
		// saved together by ApplyChanges.
		if(ES2.Exists("SaveData.txt?tag=musicVol"))
		{
			float musicVol = ES2.Load<float>("SaveData.txt?tag=musicVol");
			musicMgr.globalLevel = musicVol;
			musicVolume.value = musicVol;
			
			float soundVol = ES2.Load<float>("SaveData.txt?tag=soundVol");
			AudioController.SetGlobalVolume(soundVol);
			soundvolume.value = soundVol;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void ApplyChanges()
	{
		ES2.Save(musicVolume.value, "SaveData.txt?tag=musicVol");
		ES2.Save(soundvolume.value, "SaveData.txt?tag=soundVol");
		// In this method only the music level is pushed to a live system.
		musicMgr.globalLevel = musicVolume.value;
		mainMenu.ShowChangesSaved();
	}
}
