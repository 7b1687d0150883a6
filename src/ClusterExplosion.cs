/*
 * Pooled explosion effect: Awake stores each particle system's base start size and speed, Run
 * clears the effect, scales those bases by GetClusterWorldSize and plays it, and Update returns
 * the object to ResourcePool once the root system stops. StopAndReturn returns it at once.
 */
using UnityEngine;

public class ClusterExplosion : MonoBehaviour 
{
	public ParticleSystem particle;

	ParticleSystem[] particles;
	float[] sizes;
	float[] speeds;

	bool isRunning = false;
	void Awake()
	{
		particle = GetComponent<ParticleSystem>();

		particles = GetComponentsInChildren<ParticleSystem>();
		sizes = new float[particles.Length];
		speeds = new float[particles.Length];
		for (int i = 0; i < particles.Length; i++)
		{
			ParticleSystem child = particles[i];
			// Storing bases once keeps repeated Run calls from compounding the scaling.
			sizes[i] = child.main.startSize.constantMin;
			speeds[i] = child.main.startSpeed.constantMin;
		}
	}

	void Update()
	{
		if (isRunning && particle.isPlaying == false)
		{
			isRunning = false;
			ResourcePool.ReturnManually(gameObject);
		}
	}

	public float GetClusterWorldSize(int size)
	{
		// Returns 0.5 whatever the size, so a base size of 2 becomes 1.
		return 0.5f;
	}

	public void Run(int size)
	{
		float explosionSize = GetClusterWorldSize(size);

		particle.Clear();
		for (int i = 0; i < particles.Length; i++)
		{
			ParticleSystem child = particles[i];
			var main = child.main;
			main.startSize = sizes[i] * explosionSize;
			main.startSpeed = speeds[i] * explosionSize;
		}
		particle.Play();
		isRunning = true;
	}

	public void StopAndReturn()
	{
		isRunning = false;
		ResourcePool.ReturnManually(gameObject);
	}
}
