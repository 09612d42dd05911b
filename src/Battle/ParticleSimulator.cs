using UnityEngine;

namespace DRADELOR.Battle
{
    /// <summary>Runs a particle system on a battle clock, so pause and slow motion reach it.</summary>
    public class ParticleSimulator : MonoBehaviour
    {
        public ITime Time { get; private set; }

        public void SetTime(ITime time)
        {
            Time = time;
        }
    }
}
