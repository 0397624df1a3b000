/*
 * Plays a coin animation: on start the position tween plays forward, and when it finishes the coin
 * spins about its z axis for coinRotationDuration seconds, then its rotation resets and the tween
 * plays back. With showParticles off, the particles are stopped and cleared and the spin angle is
 * zero, so the coin moves without turning.
 */
using UnityEngine;
using System.Collections;

public class TORRIFENCoin : MonoBehaviour {

	public TweenPosition tweenPosition;
	public GameObject coin;
	public bool showParticles;
	private ParticleSystem particles;

	public float coinRotationDuration = 1.0f;
	public int numRotations = 6;

	private TweenRotation tr;
	private float rotationDegrees = 360.0f;

	void Awake()
	{
		particles = GetComponentInChildren<ParticleSystem>();
	}

	void Start () {
		if(!showParticles)
		{
			particles.Stop();
			particles.Clear();
			rotationDegrees = 0.0f;
		}
		EventDelegate.Add(tweenPosition.onFinished, InPosition, true);
		tweenPosition.Play(true);
	}

	IEnumerator Rotate()
	{
		// Example: 6 turns of 360 degrees over 1 second give 2160 degrees per second, scaled by
		// each frame's deltaTime.
		float degreeOverTime = (numRotations * rotationDegrees) / coinRotationDuration;
		float startTime = Time.time;

		while (coinRotationDuration >= (Time.time - startTime)) {
			coin.transform.Rotate(new Vector3(0.0f, 0.0f , Time.deltaTime * degreeOverTime));
			yield return null;
		}
		coin.transform.localRotation = Quaternion.identity;	
		tweenPosition.Play(false);
	}

	void InPosition()
	{
		StartCoroutine(Rotate());
	}
}
