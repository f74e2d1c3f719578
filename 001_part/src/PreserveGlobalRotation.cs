/*
 * Each frame, also in the editor, either points the object at a look-at transform or restores the
 * world rotation captured in Awake, so reparenting does not change its orientation.
 */
using UnityEngine;

/// <summary>
/// Keep global rotation after changing parent
/// </summary>
[ExecuteInEditMode]
public class PreserveGlobalRotation : MonoBehaviour
{
    [SerializeField]
    Quaternion m_PreservedRotation;

    [SerializeField]
    private Transform m_LookAtTransform;

    private Transform m_Transform;

    private void Awake()
    {
        m_Transform = gameObject.transform;
        // Awake overwrites any serialized rotation with the one the object has at that moment.
        m_PreservedRotation = m_Transform.rotation;
    }

    void Update()
    {
        if (m_LookAtTransform)
        {
            m_Transform.LookAt(m_LookAtTransform);
        }
        else
        {
            m_Transform.rotation = m_PreservedRotation;
        }
    }
}
