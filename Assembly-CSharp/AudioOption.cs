/*
 * Binds the audio menu controls to the shared audio values in OptionsLogic and keeps the music
 * player in step with them. Init sets up the music toggle, binds each slider to its volume value,
 * then subscribes to changes of music volume and of the music-enabled flag. OnDestroy removes
 * those two handlers again.
 */
using UnityEngine;

public class AudioOption : MonoBehaviour
{
	public OptionSelectorBoolean musicOption;

	public OptionSelectorSlider musicVolumeOption;

	public OptionSelectorSlider soundFXVolumeOption;

	public OptionSelectorSlider commentaryVolumeOption;

	/// <summary>
	/// Call this before the controls are used, and only once per object: the handlers added at the
	/// end stay attached to the shared options until this object is destroyed.
	/// </summary>
	public void Init()
	{
		SetMusicOption();
		SetVolumes();
		SubscribeToMusicVolumeChanges();
	}

	private void SetMusicOption()
	{
		OptionSettings.CreateMusicOption(musicOption);
	}

	private void SetVolumes()
	{
		musicVolumeOption.Init(OptionsLogic.volume);
		soundFXVolumeOption.Init(OptionsLogic.soundEffectsVolume);
		commentaryVolumeOption.Init(OptionsLogic.commentaryVolume);
	}

	private void SubscribeToMusicVolumeChanges()
	{
		OptionsLogic.volume.onChange += OnMusicVolumeChange;
		OptionsLogic.musicEnabled.onChange += OnMusicEnabledChange;
	}

	private void UnsubscribeFromMusicVolumeChanges()
	{
		OptionsLogic.volume.onChange -= OnMusicVolumeChange;
		OptionsLogic.musicEnabled.onChange -= OnMusicEnabledChange;
	}

	/// <summary>
	/// A volume change reaches the player only while music is enabled and a player instance exists;
	/// otherwise only the stored value changes.
	/// </summary>
	private void OnMusicVolumeChange()
	{
		if (OptionsLogic.musicEnabled.Get() && MusicCommand.Instance)
		{
			MusicCommand.Instance.SetVolume(OptionsLogic.volume.Get());
		}
	}

	private void OnMusicEnabledChange()
	{
		bool musicOn = OptionsLogic.musicEnabled.Get();
		// Turning music on with the volume at or below zero restores the default volume first, so
		// enabling music does not leave it silent.
		if (musicOn && OptionsLogic.volume.Get() <= 0f)
		{
			OptionsLogic.volume.Set(OptionsLogic.defaultVolume);
		}
		// With no player instance present, only the stored values change.
		if (MusicCommand.Instance)
		{
			if (musicOn)
			{
				MusicCommand.Instance.PlayMusic(MusicCommand.MusicMode.UI);
			}
			else
			{
				MusicCommand.Instance.EndMusic();
			}
		}
	}

	private void OnDestroy()
	{
		UnsubscribeFromMusicVolumeChanges();
	}
}
