/*
 * Destroys its GameObject once the emitter's maxEnergy, in seconds, has passed after Start.
 */
using UnityEngine;

public class COneShotParticle : MonoBehaviour 
{
	public ParticleEmitter m_ParticleEmitter;
	// Use this for initialization
	void Start () 
	{
		if(m_ParticleEmitter == null)
		{
			m_ParticleEmitter = GetComponent<ParticleEmitter>();
		}

		Destroy(gameObject,m_ParticleEmitter.maxEnergy);
	
	}
}
