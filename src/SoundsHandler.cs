/*
 * Keeps one persistent audio object reachable through Instance. The saved sound flag sets the
 * global listener volume to 0 or 1. Background tracks are switched and faded in through an iTween
 * value tween, while effects play as one-shots on a second source. Toggling sound saves the flag
 * and applies it at once.
 */
using UnityEngine;

public class SoundsHandler : MonoBehaviour {

	public static SoundsHandler Instance;

	[SerializeField]AudioSource _BGSoundsource;
	[SerializeField]AudioSource _EffectsSoundssource;

	public AudioClip[] _BGSounds; 
	public AudioClip _ButtonSound;
	public AudioClip _LFSound;
	public AudioClip _CenterHit;
	public AudioClip _Rope1;
	public AudioClip _Rope2;
	public AudioClip _Hit;
	public AudioClip _HighScore;
	public AudioClip _FirePass1;
	public AudioClip _FirePass2;
	
	private float BGVolume = 0.5f;
	/// <summary>
	/// Starts at NOSound, so the first request for any other track plays.
	/// </summary>
	private eBGSoundSource mState = eBGSoundSource.NOSound;
	
	// Use this for initialization
	void Awake ()
	{
		Instance = this;
		
		DontDestroyOnLoad(this);
		AudioListener.volume  = StaticVariables.iSoundStatus;
	}
	
	public void ChangeSoundState ()
	{
		if (StaticVariables.iSoundStatus == 1)
		{
			StaticVariables.iSoundStatus = 0;
		}
		else
		{
			StaticVariables.iSoundStatus = 1;
		}
		
		AudioListener.volume  = StaticVariables.iSoundStatus;

	}
	
	
	
	
	
	//BG
	
	public void OnChangeBGSound (eBGSoundSource mSource)
	{
		// Asking for the current track again does nothing, so the track does not restart.
		if (mState == mSource)
			return;
		
		mState = mSource;
		
		// The enum value indexes _BGSounds, so the array order must follow the enum.
		_BGSoundsource.clip = _BGSounds[(int) mSource];
		_BGSoundsource.Play ();
		
		_BGSoundsource.volume = 0f;
		BGVolume = 0.5f;
		
		// The two themes fade in to 0.25, while other tracks fade in to 0.5.
		if (mSource == eBGSoundSource.Theme1 || mSource == eBGSoundSource.Theme2)
		{
			BGVolume = 0.25f;
		}

		FadeVolumeOfBG (false);
	}
	
	public void FadeVolumeOfBG (bool FadeOut)
	{
		
		float toVal = 0;
		
		if (FadeOut)
		{
			toVal = 0;
		}
		else
		{
			toVal = BGVolume;
		}
		
		// Tweens linearly over 3 seconds from the present volume. iTween calls updateVolumeItween
		// by name on this object each update, so renaming that method breaks the fade.
		iTween.ValueTo (gameObject,iTween.Hash ("from",_BGSoundsource.volume,"to", toVal,"time",3f,"easetype",iTween.EaseType.linear,"onupdate","updateVolumeItween" , "onupdatetarget",gameObject));
	}
	
	
	public void updateVolumeItween (float vl)
	{
		_BGSoundsource.volume = vl;
	}
	
	
	//EFFECTS
	
	public void OnPlayEffect (eEffectSoundSource mEffects)
	{
		switch (mEffects)
		{
			case eEffectSoundSource.Button:
				PlayButtonSound ();
				
				break;
			case eEffectSoundSource.LevelFail:
				PlayLevelFail ();
				break;
				
			case eEffectSoundSource.CenterHit:
				_EffectsSoundssource.PlayOneShot (_CenterHit);
				break;
				
			case eEffectSoundSource.Hit:
				_EffectsSoundssource.PlayOneShot (_Hit);
				break;
				
			case eEffectSoundSource.FirePass1:
				_EffectsSoundssource.PlayOneShot (_FirePass1);
				break;
				
			case eEffectSoundSource.FirePass2:
				_EffectsSoundssource.PlayOneShot (_FirePass2);
				break;
				
			case eEffectSoundSource.Rope1:
				_EffectsSoundssource.PlayOneShot (_Rope1);
				break;
				
			case eEffectSoundSource.Rope2:
				_EffectsSoundssource.PlayOneShot (_Rope2);
				break;
				
			case eEffectSoundSource.HighScore:
				_EffectsSoundssource.PlayOneShot (_HighScore);
				break;
		}
		
	}
	
	void PlayButtonSound( )
	{
		_EffectsSoundssource.PlayOneShot(_ButtonSound);
	}
	
	void PlayLevelFail()
	{
		_EffectsSoundssource.PlayOneShot(_LFSound);
	}
	
}
