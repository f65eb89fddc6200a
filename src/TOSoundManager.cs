/*
 * Controls music and sound-effect on/off and volume through SoundManager, and keeps the chosen
 * levels in GameSetting. Start mutes both channels and sets a time two seconds ahead. Update
 * starts playback once that time has passed: it loads GameSetting, plays musicSound and applies
 * the saved levels. Each channel has a level from 0 to 3 (off, 0.2, 0.5, 1.0 volume). The Change
 * methods cycle a level, and the Control methods apply it, update the settings popup text and
 * save.
 */
using UnityEngine;
using GFramework;
using RalraLia;
using UnityEngine.UI;

public class TOSoundManager : SingletonMono<TOSoundManager>
{
	public AudioClip musicSound;

	private int levelSoundMusic;

	private int levelSoundSFX;
	float countTimeSound;
	bool isPlaySound;
	
	void Start()
	{
		MuteSoundMusic();
		MuteSFX();
		// Update compares against this time and sets isPlaySound, so startPlaySound runs only
		// once.
		countTimeSound = Time.time + 2;
	}

	void ChangeTextSound(string textChange)
	{
		// Text is updated only while a PopupSetting is the current popup; otherwise only the
		// volume changes.
		PopupSetting popupSettingObject=SingletonMono<PopUpManager>.instance.GetCurrentPopup() as PopupSetting;
		if (popupSettingObject != null)
			popupSettingObject.txtSFX.text= textChange;
	}

	void ChangeTextMusic(string textChange)
	{
		PopupSetting popupSettingObject=SingletonMono<PopUpManager>.instance.GetCurrentPopup() as PopupSetting;
		if (popupSettingObject != null)
		popupSettingObject.txtSoundMusic.text = textChange;
	}
	SoundConnection sc;

	void startPlaySound(){
		
		sc = SoundManager.CreateSoundConnection("TemporarySoundConnection", SoundManager.PlayMethod.ContinuousPlayThrough, new AudioClip[] {
			(musicSound)
		});
		
		SoundManager.MuteMusic( false);
		SoundManager.MuteSFX( false);
		
		Singleton<GameSetting>.instance.Load();
		SoundManager.Play(musicSound, true);
		
		// These defaults are replaced at once by the levels read from GameSetting.
		levelSoundMusic = 2;
		levelSoundSFX = 3;


		
		levelSoundMusic = Singleton<GameSetting>.instance.mMusic;
		ControlSoundMusic();
		levelSoundSFX = Singleton<GameSetting>.instance.mSound;
		ControlSFX();
		
	}
	void Update(){
		if(isPlaySound==false)
		{
			if(countTimeSound < Time.time){
				startPlaySound();
				isPlaySound=true;
			}
		}
	}
	
	
	
	void MuteSoundMusic()
	{
		SoundManager.MuteMusic( true);
	}
	
	void MuteSFX()
	{
		SoundManager.MuteSFX( true);
	}
	void SetVolume100Music()
	{
		
		
		SoundManager.SetVolumeMusic(1.0f);
	}
	void SetVolume50Music()
	{
		SoundManager.SetVolumeMusic(0.5f);
	}
	void SetVolume20Music()
	{
		SoundManager.SetVolumeMusic(0.2f);
	}
	
	void SetVolume100SFX()
	{
		
		
		SoundManager.SetVolumeSFX(1.0f);
	}
	void SetVolume50SFX()
	{
		SoundManager.SetVolumeSFX(0.5f);
	}
	void SetVolume20SFX()
	{
		SoundManager.SetVolumeSFX(0.2f);
	}
	public void PlaySFX(string nameSound,bool isLoop,float timeDelay)
	{
		SoundManager.PlaySFX(nameSound,isLoop,timeDelay);
	}
	public void ChangeSoundMusic()
	{
		// Cycles 0, 1, 2, 3 and then back to 0, so Off follows High.
		levelSoundMusic++;
		if (levelSoundMusic > 3)
		{
			levelSoundMusic = 0;
		}
		ControlSoundMusic();
		
	}

	public void ChangeSoundSFX()
	{
		levelSoundSFX++;
		if (levelSoundSFX > 3)
		{
			levelSoundSFX = 0;
		}
		ControlSFX();
	}
	
	public void ControlSoundMusic()
	{
		
		// Level 0 mutes; every other level unmutes first and then sets a volume. A level outside 0
		// to 3 unmutes without changing the volume or text, but is still saved.
		if (levelSoundMusic== 0)
		{
			ChangeTextMusic("Music: Off");
			MuteSoundMusic();
			
		}
		else
		{
			SoundManager.MuteMusic( false);
		}
		if (levelSoundMusic == 1)
		{
			ChangeTextMusic("Music: Slow");
			SetVolume20Music();
		}else if (levelSoundMusic == 2)
		{
			ChangeTextMusic("Music: Mid");
			SetVolume50Music();
		}
		else if (levelSoundMusic == 3)
		{
			ChangeTextMusic("Music: High");
			
			SetVolume100Music();
		}
		
		// Saves on every call, including the calls made during startup.
		Singleton<GameSetting>.instance.mMusic = levelSoundMusic;
		Singleton<GameSetting>.instance.Save();
		
		
		
	}
	public void ControlSFX()
	{
		if (levelSoundSFX== 0)
		{
			ChangeTextSound("SFX: Off");
			
			MuteSFX();
			
		}
		else
		{
			SoundManager.MuteSFX( false);
		}
		if (levelSoundSFX == 1)
		{
			ChangeTextSound("SFX: Slow");
			SetVolume20SFX();
		}else if (levelSoundSFX == 2)
		{
			ChangeTextSound("SFX: Mid");
			SetVolume50SFX();
		}
		else if (levelSoundSFX == 3)
		{
			ChangeTextSound("SFX: High");
			SetVolume100SFX();
		}
		
		
		Singleton<GameSetting>.instance.mSound=levelSoundSFX;
		Singleton<GameSetting>.instance.Save();
		
	}

}
