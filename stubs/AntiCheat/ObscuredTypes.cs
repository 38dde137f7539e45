// Stand-in for CodeStage Anti-Cheat Toolkit's ObscuredTypes (ObscuredInt, ObscuredBool, ObscuredULong,
// ObscuredUShort): each holds its value plainly, with the conversions the game uses.
// CodeStage.AntiCheat.Detectors is imported by the game but none of its types is used.
namespace CodeStage.AntiCheat.ObscuredTypes
{
	[System.Serializable]
	public struct ObscuredInt
	{
		int value;
		ObscuredInt(int v) { value = v; }
		public static implicit operator ObscuredInt(int v) { return new ObscuredInt(v); }
		public static implicit operator int(ObscuredInt o) { return o.value; }
		public override string ToString() { return value.ToString(); }
	}

	[System.Serializable]
	public struct ObscuredBool
	{
		bool value;
		ObscuredBool(bool v) { value = v; }
		public static implicit operator ObscuredBool(bool v) { return new ObscuredBool(v); }
		public static implicit operator bool(ObscuredBool o) { return o.value; }
		public override string ToString() { return value.ToString(); }
	}

	[System.Serializable]
	public struct ObscuredULong
	{
		ulong value;
		ObscuredULong(ulong v) { value = v; }
		public static implicit operator ObscuredULong(ulong v) { return new ObscuredULong(v); }
		public static implicit operator ulong(ObscuredULong o) { return o.value; }
		public override string ToString() { return value.ToString(); }
	}

	[System.Serializable]
	public struct ObscuredUShort
	{
		ushort value;
		ObscuredUShort(ushort v) { value = v; }
		public static implicit operator ObscuredUShort(ushort v) { return new ObscuredUShort(v); }
		public static implicit operator ushort(ObscuredUShort o) { return o.value; }
		public override string ToString() { return value.ToString(); }
	}
}

namespace CodeStage.AntiCheat.Detectors
{
	// The game imports this namespace and uses none of its types; this keeps the namespace in being.
	internal static class Placeholder { }
}
