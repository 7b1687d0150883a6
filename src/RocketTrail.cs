/*
 * Particle trail that flies alongside a rocket. Boot restarts the first particle system and starts
 * a 0.03 timer, and FixedUpdate moves the trail at Rocket.Move's speed. The trail stops emitting
 * when the timer ends, when Hide is called or when the followed rocket collides. Once stopped, it
 * returns itself to ResourcePool as soon as every child particle system has no live particles.
 */
using UnityEngine;

public class RocketTrail : MonoBehaviour {
	
	// Is active
	private bool isActive = false;
	private bool isComplete = false;
	private Rocket rFollow;

	private ParticleSystem particle;
	private ParticleSystem[] particles;
	private AnimationTimer timer;

	void Awake()
	{
		particles = gameObject.GetComponentsInChildren<ParticleSystem>();
		// Only this first system is played and stopped, but every system in the array is counted
		// before the trail returns to the pool.
		particle = particles [0]; // dust
		particle.Stop (true);
		particle.Clear ();
	}
	
	void Start() {
	}
	
	public void Boot(Rocket rLook)
	{
		rFollow = rLook;
		
		isActive = true;
		isComplete = false;



		// Set position and visibility
		transform.localScale = Vector3.one;
		particle.Clear ();
		particle.Play(true);
		timer = new AnimationTimer (0.03f, 0f);
	}
	
	// Quickly remove trail
	public void Hide()
	{
		isActive = false;
		isComplete = true;
		particle.Stop (true);
	}
	
	void FixedUpdate()
	{
		
		// Movement effect
		if(isActive) {
			float moveSpeed = 2800.0f;
			transform.position += transform.right * -1 * moveSpeed * (Time.deltaTime *  0.001f);
		}
		
		// Check has collided
		if(!isComplete && rFollow != null && rFollow.isCollided) {
			isActive = false;
			isComplete = true;
			particle.Stop (true);
		}
		
	}

	void Update(){

		if (timer != null) {
			timer.Update ();
			if (timer.isComplete) {
				if(!isComplete){
					Hide();
				}
			}
		}


		// Pooling waits until the last emitted particle is gone, so the trail fades out instead of
		// vanishing.
		if (isComplete) {

			int count = 0;
			foreach(ParticleSystem p in particles){
				count += p.particleCount;
			}
				
			if(count == 0){
				ResourcePool.ReturnManually(this.gameObject);
			}
		}
				
	}
}
