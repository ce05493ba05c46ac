// Part of the Anti-Cheat stand-in: Newtonsoft reads and writes ObscuredInt and ObscuredBool as their plain values.
using System;
using Newtonsoft.Json;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    class ObscuredConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return true;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            writer.WriteValue(value is ObscuredInt ? (object)(int)(ObscuredInt)value : (bool)(ObscuredBool)value);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (objectType == typeof(ObscuredInt))
                return (ObscuredInt)Convert.ToInt32(reader.Value);
            return (ObscuredBool)Convert.ToBoolean(reader.Value);
        }
    }
}
