/*
 * Destroys its GameObject once the particle system's duration has passed in scaled time.
 */
using UnityEngine;

public class DestroyAfterParticles : MonoBehaviour {
	[SerializeField]
	private ParticleSystem _particles;
	private float count;
	
	private void Update(){
		count += Time.deltaTime;
		if (count > _particles.duration) {
			Destroy(this.gameObject);
		}
	}
}
