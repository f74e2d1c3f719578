/*
 * Holds pool settings for a prefab, and LimitedTo picks _limitIPad1 in lightweight mode and
 * _limitIPad2 otherwise.
 */
using UnityEngine;

public class ObjectPoolLimiter : MonoBehaviour
{
    [SerializeField]
    private int _limitIPad1;

    [SerializeField]
    private int _limitIPad2;

    public GameObject objectPrefab;
    public float TimeInterval;
	
	public int LimitedTo
	{
		get
		{
			return Main.IsLightweightVersion ? _limitIPad1 : _limitIPad2;
		}
	}
}
