using UnityEngine;

/// <summary>In-game popups of the multiplayer match, shown and hidden by CGameUI.</summary>
public class CInGamePopupSurrendEnd : MonoBehaviour
{
}

public class CInGamePopupWaitPlayer : MonoBehaviour
{
}

public class CInGamePopupGameEnd : MonoBehaviour
{
}
