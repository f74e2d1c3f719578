using UnityEngine;

/// <summary>
/// Starts and stops the particle emitters (AnimatedParticles) on its object and below it, such as
/// the dust of a moving unit.
/// </summary>
public class ParticleStarter : MonoBehaviour
{
    public void StartEmit()
    {
        SetEmitting(true);
    }

    public void StopEmit()
    {
        SetEmitting(false);
    }

    private void SetEmitting(bool isEmitting)
    {
        foreach (AnimatedParticles emitter in GetComponentsInChildren<AnimatedParticles>(true))
        {
            emitter.enabled = isEmitting;
        }
    }
}
