/*
 * Plays the particle system on its own object at start and destroys the object once the system is
 * no longer alive.
 */
using BelmeZa;
using UnityEngine;

public class ParticleSystemPlayOnce : UnityBehaviour
{
	private ParticleSystem particleSystemToPlay;

	private void Start()
	{
		particleSystemToPlay = gameObject.GetComponent<ParticleSystem>();
		particleSystemToPlay.Play();
	}

	private void Update()
	{
		if (!particleSystemToPlay.IsAlive())
		{
			Destroy(gameObject);
		}
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
	}
}
