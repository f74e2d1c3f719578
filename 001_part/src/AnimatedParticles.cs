/*
 * Spawns particle containers from ParticlePrefab, either on a countdown of SpawnInterval or
 * whenever its transform has moved farther than SpawnDistance from the last spawn point. Each
 * spawned container's particle is given this emitter as its parent before being woken at the
 * emitter's world position. Once ParticlesAmount particles exist, the emitter counts down
 * ParticleLifeTime and then returns its own container to the pool. The wake-up hook resets the
 * counters and runs one Update straight away, so interval mode can spawn its first particle during
 * wake-up.
 */
using UnityEngine;

public class AnimatedParticles : ContainerComponent
{
    public float ParticleLifeTime = -1.0f;
    public GameObject ParticlePrefab;
    public float ParticleSize;

    public float ScaleGrowTime = -1.0f;
    public float ScaleGrowSpeed = -1.0f;
    public float ScaleShrinkTime = -1.0f;
    public float ScaleShrinkSpeed = -1.0f;

    public float AlphaStartValue = 1.0f;

    public float AlphaIncreaseTime = -1.0f;
    public float AlphaIncreaseSpeed = -1.0f;
    public float AlphaDecreaseTime = -1.0f;
    public float AlphaDecreaseSpeed = -1.0f;

    public Color StartingColor = Color.white;
    public Color EndingColor = Color.white;
    public float ColorTransitionTime = -1.0f;
    public Vector3 ConstantSpeed = Vector3.zero;

    public AnimatedParticleSpawnCriteria SpawnCriteria;
    public float SpawnInterval;
    public float SpawnDistance;
    public int ParticlesAmount;

    public bool AnimateMaterial;

    public float WindForce;
    public bool RandomPosition;
    public Vector3 RandomPositionOffset;
    public bool RandomRotation;

    public bool Billboarded = false;

    private float SpawnTimer;
    private SpriteManager mySpriteMan;
    private int ParticlesProduced;

    private Vector3 prevPosition;
    private float sqrDistance;

    private float lastParticleLifeTimer;

	public override void Init_DontCallMeManually()
	{
	}

    public override void WakeUp_DontCallMeManually()
    {

        // A zero or negative amount is treated as effectively unlimited.
        if (ParticlesAmount <= 0)
            ParticlesAmount = 999999;

        ParticlesProduced = 0;

        SpawnTimer = 0;
        // A working copy is used so the linger countdown restarts on every wake-up; with the
        // default of -1 the emitter returns to the pool on the first countdown check after the
        // last particle.
        lastParticleLifeTimer = ParticleLifeTime;

        this.prevPosition = myTransform.position;
        // Kept squared so the per-frame check needs no square root, e.g. a SpawnDistance of 2 is
        // compared against 4.
        this.sqrDistance = SpawnDistance * SpawnDistance;
        Update();
    }
	
    public override void Hibernate_DontCallMeManually()
    {
    }

    private void Update()
    {

        if (SpawnCriteria == AnimatedParticleSpawnCriteria.BASED_ON_SPAWN_INTERVAL)
        {

            SpawnTimer -= Time.deltaTime;
            // SpawnTimer starts at 0 on wake-up, so any positive deltaTime makes it negative and
            // triggers an immediate spawn.
            if (SpawnTimer < 0)
            {
                if (ParticlesProduced < ParticlesAmount)
                {
                    Container container = ObjectPool.Get(ParticlePrefab);
                    // Get can return null, for example when the pool throttles requests; the timer
                    // then stays negative and the spawn is retried next frame.
                    if (container != null)
                    {

                        container.Particle.SetParentEmitter(this);
                        container.WakeUp(myTransform.position);

                        SpawnTimer = SpawnInterval;

                        ParticlesProduced++;
                    }
                }
                else
                {
                    // This countdown only runs while SpawnTimer is negative, so it starts one
                    // SpawnInterval after the last spawn, e.g. an interval of 0.5 and a lifetime
                    // of 1 return the emitter about 1.5 s after the last particle.
                    lastParticleLifeTimer -= Time.deltaTime;
                    if (lastParticleLifeTimer < 0)
                    {
                        this.ReturnToPool();
                    }
                }
            }
        }
        else
        {
            // Offset from the position of the last successful spawn, not from last frame's
            // position.
            Vector3 delta = prevPosition - myTransform.position;
            if (delta.sqrMagnitude > sqrDistance)
            {

                if (ParticlesProduced < ParticlesAmount)
                {
                    Container container = ObjectPool.Get(ParticlePrefab);
                    if (container != null)
                    {
                        container.Particle.SetParentEmitter(this);
                        container.WakeUp(myTransform.position);

                        prevPosition = myTransform.position;
                        ParticlesProduced++;
                    }
                }
                else
                {
                    // prevPosition no longer moves after the last particle, so this countdown only
                    // advances while the emitter stays farther than SpawnDistance from that last
                    // spawn point.
                    lastParticleLifeTimer -= Time.deltaTime;
                    if (lastParticleLifeTimer < 0)
                    {
                        this.ReturnToPool();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Exposes the protected transform cached by SetParentContainer_DontCallMeManually, which is
    /// null before that call.
    /// </summary>
    public Transform getMyTransform()
    {
        return myTransform;
    }
}
