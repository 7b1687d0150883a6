using UnityEngine;

/// <summary>
/// The burst on the score screen when a new best is reached.
/// </summary>
public class HighScoreParticleScript : MonoBehaviour {

	/// <summary>
	/// Restarts every particle system on this object and under it.
	/// </summary>
	public void TriggerParticles() {
		gameObject.SetActive(true);
		foreach (ParticleSystem particles in GetComponentsInChildren<ParticleSystem>()) {
			particles.Clear(false);
			particles.Play(false);
		}
	}
}
