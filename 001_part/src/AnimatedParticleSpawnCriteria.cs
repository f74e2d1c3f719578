/// <summary>
/// When AnimatedParticles spawns its particles.
/// </summary>
public enum AnimatedParticleSpawnCriteria
{
    BASED_ON_SPAWN_INTERVAL
}
