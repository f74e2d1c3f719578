using UnityEngine;

/// <summary>
/// One particle of an AnimatedParticles emitter, which SetParentEmitter names before the particle
/// wakes. The particle takes its settings from the emitter: it lives ParticleLifeTime seconds (for
/// ever when not positive); it moves by ConstantSpeed plus WindForce along x (units a second); its
/// size starts at ParticleSize, grows by ScaleGrowSpeed a second for ScaleGrowTime seconds, then
/// shrinks by ScaleShrinkSpeed a second for ScaleShrinkTime seconds; its alpha starts at
/// AlphaStartValue, rises by AlphaIncreaseSpeed a second for AlphaIncreaseTime seconds, then falls
/// by AlphaDecreaseSpeed a second for AlphaDecreaseTime seconds; its colour turns from
/// StartingColor to EndingColor over ColorTransitionTime seconds (a negative time skips a change).
/// It may start at a random offset and turn. It shows this on its image and goes back to the pool
/// when its life ends.
/// </summary>
public class ParticleSprite : ContainerComponent
{
    private AnimatedParticles _emitter;
    private ImageBase _image;
    private float _age;
    private float _size;
    private float _alpha;

    public void SetParentEmitter(AnimatedParticles emitter)
    {
        _emitter = emitter;
    }

    public override void Init_DontCallMeManually()
    {
        _image = GetComponent<ImageBase>();
    }

    public override void WakeUp_DontCallMeManually()
    {
        _age = 0f;
        if (_emitter == null)
        {
            return;
        }
        _size = _emitter.ParticleSize;
        _alpha = _emitter.AlphaStartValue;

        if (_emitter.RandomPosition)
        {
            Vector3 offset = _emitter.RandomPositionOffset;
            myTransform.position += new Vector3(Random.Range(-offset.x, offset.x), Random.Range(-offset.y, offset.y), Random.Range(-offset.z, offset.z));
        }
        if (_emitter.RandomRotation)
        {
            myTransform.localEulerAngles = new Vector3(0f, 0f, Random.Range(0f, 360f));
        }
        Show();
    }

    public override void Hibernate_DontCallMeManually()
    {
        _emitter = null;
    }

    private void Update()
    {
        if (_emitter == null)
        {
            return;
        }
        float deltaTime = Time.deltaTime;
        _age += deltaTime;
        if (_emitter.ParticleLifeTime > 0f && _age >= _emitter.ParticleLifeTime)
        {
            ReturnToPool();
            return;
        }

        Vector3 speed = _emitter.ConstantSpeed + new Vector3(_emitter.WindForce, 0f, 0f);
        myTransform.position += speed * deltaTime;

        _size += deltaTime * PhaseRate(_emitter.ScaleGrowTime, _emitter.ScaleGrowSpeed, _emitter.ScaleShrinkTime, _emitter.ScaleShrinkSpeed);
        _alpha += deltaTime * PhaseRate(_emitter.AlphaIncreaseTime, _emitter.AlphaIncreaseSpeed, _emitter.AlphaDecreaseTime, _emitter.AlphaDecreaseSpeed);
        _size = Mathf.Max(0f, _size);
        _alpha = Mathf.Clamp01(_alpha);
        Show();
    }

    /// <summary>
    /// Change a second at the particle's age: the rising phase first, then the falling one.
    /// </summary>
    private float PhaseRate(float riseTime, float riseSpeed, float fallTime, float fallSpeed)
    {
        float fallStart = Mathf.Max(riseTime, 0f);
        if (riseTime > 0f && _age < riseTime)
        {
            return riseSpeed;
        }
        if (fallTime > 0f && _age >= fallStart && _age < fallStart + fallTime)
        {
            return -fallSpeed;
        }
        return 0f;
    }

    private void Show()
    {
        if (_image == null)
        {
            return;
        }
        float t = _emitter.ColorTransitionTime > 0f ? Mathf.Clamp01(_age / _emitter.ColorTransitionTime) : 0f;
        Color from = _emitter.StartingColor;
        Color to = _emitter.EndingColor;
        Color color = new Color(Mathf.Lerp(from.r, to.r, t), Mathf.Lerp(from.g, to.g, t), Mathf.Lerp(from.b, to.b, t), _alpha);
        _image.SetColor(color);
        if (_size > 0f)
        {
            _image.SetImageSize(new Vector2(_size, _size));
        }
    }
}
