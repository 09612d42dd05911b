using UnityEngine;

namespace DRADELOR.Battle
{
    /// <summary>
    /// Runs a particle system on a battle clock, so pause and slow motion reach it. The particle
    /// stand-in draws nothing and has no clock of its own, so the clock given is not kept.
    /// </summary>
    public class ParticleSimulator : MonoBehaviour
    {
        public void SetTime(ITime time)
        {
        }
    }
}
