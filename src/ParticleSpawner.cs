using UnityEngine;

public class ParticleSpawner : MonoBehaviour {
	static ParticleSpawner instance;

	[SerializeField]
	ParticleSystem collisionParticle;

	public static ParticleSpawner Instance{
		get{ return instance;}
	}

	void Awake(){
		instance = this;
	}

	///<summary>
	///Puts a copy of the collision particle at the hit, tinted with the obstacle's colour, for its lifetime.
	///</summary>
	public void SpawnCollisionParticle(Vector3 position, Color color){
		ParticleSystem particle = Instantiate (collisionParticle);
		particle.transform.position = position;
		particle.startColor = color;
		Destroy (particle.gameObject, particle.startLifetime);
	}
}
