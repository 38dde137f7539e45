using UnityEngine;

/// <summary>The round sign of the in-game UI, held by CGameUI.m_Round; the code calls nothing on it.</summary>
public class CGameUIRound : MonoBehaviour
{
}
