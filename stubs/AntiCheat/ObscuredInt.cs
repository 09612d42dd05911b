// Stand-in for CodeStage Anti-Cheat Toolkit's ObscuredInt: a plain int wrapper (no in-memory obfuscation) with the conversions src uses.
namespace CodeStage.AntiCheat.ObscuredTypes
{
    public struct ObscuredInt
    {
        readonly int value;
        ObscuredInt(int value) { this.value = value; }
        public static implicit operator ObscuredInt(int value) => new ObscuredInt(value);
        public static implicit operator int(ObscuredInt o) => o.value;
        public override string ToString() => value.ToString();
    }
}
