// Stand-in for UnityEngine.ParticleSystem (Shuriken) and the legacy UnityEngine.ParticleEmitter: holders that keep
// their play state and settings; no particles are simulated.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		/// <summary>True after Play (no particles run out here).</summary>
		public bool isPlaying { get; private set; }

		/// <summary>Starts this system and the systems below it.</summary>
		public void Play()
		{
			foreach (ParticleSystem l_system in GetComponentsInChildren<ParticleSystem>())
				l_system.isPlaying = true;
			isPlaying = true;
		}
	}

	/// <summary>Unity 3 particle emitter: the longest lifetime of its particles.</summary>
	public class ParticleEmitter : Component
	{
		/// <summary>Longest particle lifetime in seconds (inspector data; 0 unless set).</summary>
		public float maxEnergy;
	}
}
