using UnityEngine;

/// <summary>In-game popups of the multiplayer match, held by CGameUI (which shows and hides the wait-player one).</summary>
public class CInGamePopupSurrendEnd : MonoBehaviour
{
}

public class CInGamePopupWaitPlayer : MonoBehaviour
{
}

public class CInGamePopupGameEnd : MonoBehaviour
{
}
