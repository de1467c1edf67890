using UnityEngine;

/// <summary>
/// Component a zone may reference for its spots (KZone.m_sm); the spot data itself is kept by
/// KAgentZone.
/// </summary>
public class KSpotManager : MonoBehaviour
{
}
