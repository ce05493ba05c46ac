// Stand-in for CodeStage Anti-Cheat Toolkit's ObscuredBool: a bool kept in memory XOR-ed with a random key of its own.
using Newtonsoft.Json;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [JsonConverter(typeof(ObscuredConverter))]
    public struct ObscuredBool
    {
        int key;
        int hidden;

        public static implicit operator ObscuredBool(bool value)
        {
            int k = ObscuredInt.Keys.Next();
            return new ObscuredBool { key = k, hidden = (value ? 1 : 0) ^ k };
        }

        public static implicit operator bool(ObscuredBool value)
        {
            return (value.hidden ^ value.key) != 0;
        }
    }
}
