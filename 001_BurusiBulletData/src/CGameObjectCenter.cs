using UnityEngine;

/// <summary>Marks the point of an enemy that homing shots aim at.</summary>
public class CGameObjectCenter : MonoBehaviour
{
}
