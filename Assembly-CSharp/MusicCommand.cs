using System.Collections;
using UnityEngine;

/// <summary>
/// The game's music: one instance under _Globals, made on first use, that keeps whether music is
/// playing, at what volume, and whether it is fading out. EndMusic fades the music out over
/// kFadeOutSeconds; StopMusic stops it at once.
/// </summary>
public class MusicCommand : TypedBaseCommand<MusicCommand>
{
	public enum MusicMode
	{
		UI
	}

	private const float kFadeOutSeconds = 1f;

	private static MusicCommand instance;

	public static MusicCommand Instance
	{
		get
		{
			if (instance == null)
			{
				instance = Create(null);
				instance.transform.parent = GameObject.Find("_Globals").transform;
				instance.volume = OptionsLogic.musicEnabled.Get() ? OptionsLogic.volume.Get() : 0f;
			}
			return instance;
		}
	}

	public float volume { get; private set; }

	public bool IsPlaying { get; private set; }

	public bool IsProcessingFadeOut { get; private set; }

	private Coroutine fadeOut;

	public void SetVolume(float volume)
	{
		this.volume = volume;
	}

	public void PlayMusic(MusicMode mode)
	{
		CancelFadeOut();
		IsPlaying = true;
	}

	public void EndMusic()
	{
		if (!IsPlaying || IsProcessingFadeOut)
		{
			return;
		}
		fadeOut = StartCoroutine(FadeOut());
	}

	public void StopMusic()
	{
		CancelFadeOut();
		IsPlaying = false;
	}

	private IEnumerator FadeOut()
	{
		IsProcessingFadeOut = true;
		yield return new WaitForSeconds(kFadeOutSeconds);
		IsProcessingFadeOut = false;
		IsPlaying = false;
		fadeOut = null;
	}

	private void CancelFadeOut()
	{
		if (fadeOut != null)
		{
			StopCoroutine(fadeOut);
			fadeOut = null;
		}
		IsProcessingFadeOut = false;
	}
}
