/// <summary>
/// One player's data in a play: the character and pet chosen with their levels, the mini-pets in
/// their slots, the items carried, and the counters of the play (kills, score, ambers, bombs).
/// </summary>
public class CPlayerData
{
	public int m_nCharacterIndex;
	public int m_nCharacterLevel;
	public CPetData m_CurrentPet = new CPetData();
	public CMiniPetData[] m_MiniPet = { new CMiniPetData(), new CMiniPetData(), new CMiniPetData(), new CMiniPetData() };
	public int[] m_nItem = new int[0];

	public int m_nFighterLevel;
	public ushort m_nKillCount;
	public ulong m_nScore;
	public ulong m_nAmberScore;
	public int m_nBombCount = 1;

	public int m_nAmber1;
	public int m_nAmber2;
	public int m_nAmber3;
	public int m_nAmber4;

	/// <summary>Ambers picked up since the last ResetAddValue.</summary>
	public int m_nAddAmber1;
	public int m_nAddAmber2;
	public int m_nAddAmber3;
	public int m_nAddAmber4;

	public void SetCharacterData(int nCharacterIndex, int nCharacterLevel)
	{
		m_nCharacterIndex = nCharacterIndex;
		m_nCharacterLevel = nCharacterLevel;
	}

	/// <summary>The character of that type in the user's inventory, at its level.</summary>
	public void SetCharacterData(int nCharacterType)
	{
		BP2NetUser.Character character = BP2NetUser.Instance.FindCharacterInInventory(nCharacterType);
		SetCharacterData(character.type, character.level);
	}

	/// <summary>The pet of that type in the user's inventory, with its levels.</summary>
	public void SetPetData(int nPetType)
	{
		BP2NetUser.Pet pet = BP2NetUser.Instance.FindPetInInventory(nPetType);
		SetPetData(pet.type, pet.level, pet.shotLevel, pet.laserLevel);
	}

	public void SetPetData(int nPetIndex, int nPetLevel, int nPetShotLevel, int nPetLaserLevel)
	{
		m_CurrentPet.SetData(false, true, nPetIndex, nPetLevel, nPetShotLevel, nPetLaserLevel);
		m_CurrentPet.m_bUse = true;
	}

	public void ResetAddValue()
	{
		m_nAddAmber1 = 0;
		m_nAddAmber2 = 0;
		m_nAddAmber3 = 0;
		m_nAddAmber4 = 0;
	}
}
