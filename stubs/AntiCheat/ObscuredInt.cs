// Stand-in for CodeStage Anti-Cheat Toolkit's ObscuredInt: an int kept in memory XOR-ed with a random key of its own.
using System;
using Newtonsoft.Json;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [JsonConverter(typeof(ObscuredConverter))]
    public struct ObscuredInt
    {
        internal static readonly Random Keys = new Random();
        int key;
        int hidden;

        public static implicit operator ObscuredInt(int value)
        {
            int k = Keys.Next();
            return new ObscuredInt { key = k, hidden = value ^ k };
        }

        public static implicit operator int(ObscuredInt value)
        {
            return value.hidden ^ value.key;
        }
    }
}
