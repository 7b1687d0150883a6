/*
 * Sets off each ClusterExplosion under this object one after another in a coroutine. It plays an
 * explosion sound for each one and waits a random 0.2 to 0.4 seconds between them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CompleteExplosion : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}

	public void explode()
	{
		StartCoroutine(explodeRun());
	}

	public IEnumerator explodeRun()
	{
		ClusterExplosion[] exp = gameObject.GetComponentsInChildren<ClusterExplosion>();
		foreach (ClusterExplosion e in exp)
		{
			SoundEffectPlayer.Instance.PlayWithCooldownRandomSource(0.03f, PrefabAudioManager.Instance.explosion, SoundEffectChannels.Explosion, 0.3f);

			// Integer Range excludes 2, so each run receives 0 or 1.
			e.Run(UnityEngine.Random.Range(0, 2));
			yield return new WaitForSeconds(UnityEngine.Random.Range(0.2f, 0.4f));
		}
	}
}
