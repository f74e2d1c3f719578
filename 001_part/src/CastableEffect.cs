using System;

/// <summary>
/// One effect of a building kit (damage kind and value range), converted from the
/// settings' XmlEffect.
/// </summary>
public class CastableEffect
{
    public CastableEffectType type;

    public float min;

    public float max;

    /// <summary>
    /// Converts the XML effects of a kit; a kit without an effect list gives an empty array. The
    /// type name must be a CastableEffectType member.
    /// </summary>
    public static CastableEffect[] deserialize(XmlEffect[] effects)
    {
        if (effects == null)
        {
            return new CastableEffect[0];
        }

        CastableEffect[] result = new CastableEffect[effects.Length];
        for (int i = 0; i < effects.Length; i++)
        {
            result[i] = new CastableEffect
            {
                type = (CastableEffectType)Enum.Parse(typeof(CastableEffectType), effects[i].type),
                min = effects[i].min,
                max = effects[i].max
            };
        }
        return result;
    }
}
