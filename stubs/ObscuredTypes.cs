// Stand-in for the Anti-Cheat Toolkit's obscured types (CodeStage.AntiCheat.ObscuredTypes): plain value
// holders that convert to and from their value type; nothing is encrypted.
namespace CodeStage.AntiCheat.ObscuredTypes
{
	[System.Serializable]
	public struct ObscuredInt
	{
		public int value;
		public static implicit operator ObscuredInt(int value) { return new ObscuredInt { value = value }; }
		public static implicit operator int(ObscuredInt obscured) { return obscured.value; }
		public static ObscuredInt operator ++(ObscuredInt obscured) { return obscured.value + 1; }
		public static ObscuredInt operator --(ObscuredInt obscured) { return obscured.value - 1; }
		public override string ToString() { return value.ToString(); }
	}

	[System.Serializable]
	public struct ObscuredFloat
	{
		public float value;
		public static implicit operator ObscuredFloat(float value) { return new ObscuredFloat { value = value }; }
		public static implicit operator float(ObscuredFloat obscured) { return obscured.value; }
		public override string ToString() { return value.ToString(System.Globalization.CultureInfo.InvariantCulture); }
	}
}
