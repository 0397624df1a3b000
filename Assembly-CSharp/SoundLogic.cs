using UnityEngine;

/// <summary>
/// Plays the interface's sound events, whose clips live under Audio/GUI.
/// </summary>
public static class SoundLogic
{
	/// <summary>
	/// Starts the event's clip on a new audio source on the object; the caller stops and removes
	/// the source when the loop should end.
	/// </summary>
	public static AudioSource LoopGUIAudioEvent(GameObject owner, string eventName)
	{
		AudioSource source = owner.AddComponent<AudioSource>();
		source.clip = TORRIFENResources.Load("Audio/GUI/" + eventName, typeof(AudioClip)) as AudioClip;
		source.Play();
		return source;
	}
}
