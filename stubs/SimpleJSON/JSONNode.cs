// Stand-in for the SimpleJSON library's JSONNode: a JSON value kept as a Newtonsoft JToken; a missing key reads as an empty node that writing creates.
using System;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SimpleJSON
{
    public class JSONNode
    {
        internal JToken t;
        // Set while t is null: the node was read from a missing key (or index when key is null) of up
        JSONNode up;
        string key;

        internal static JSONNode Wrap(JToken t)
        {
            JSONNode n = t is JObject ? new JSONObject() : t is JArray ? new JSONArray() : new JSONNode();
            n.t = t;
            return n;
        }

        public static JSONNode Parse(string json)
        {
            // DateParseHandling.None keeps date-like strings as strings, as SimpleJSON does;
            // Json.NET's default would read them as DateTime and change what Value returns.
            using (var reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None })
            {
                return Wrap(JToken.ReadFrom(reader));
            }
        }

        JToken Make(JToken empty)
        {
            if (t == null)
            {
                t = empty;
                if (!ReferenceEquals(up, null))
                {
                    up.Put(key, t);
                    up = null;
                }
            }
            return t;
        }

        void Put(string k, JToken item)
        {
            JToken c = Make(k == null ? new JArray() : (JToken)new JObject());
            if (c is JObject)
                ((JObject)c)[k] = item;
            else if (c is JArray)
                ((JArray)c).Add(item);
        }

        public JSONNode this[string k]
        {
            get
            {
                JToken v = t is JObject ? ((JObject)t)[k] : null;
                return v != null ? Wrap(v) : new JSONNode { up = this, key = k };
            }
            // On an array node this appends the value whatever the key, whereas SimpleJSON's
            // JSONArray ignores an assignment through a string key.
            set
            {
                Put(k, value == null ? JValue.CreateNull() : value.t);
            }
        }

        public JSONNode this[int i]
        {
            get
            {
                JArray a = t as JArray;
                return a != null && i >= 0 && i < a.Count ? Wrap(a[i]) : new JSONNode { up = this };
            }
        }

        public void Add(JSONNode item)
        {
            Add(null, item);
        }

        public void Add(string k, JSONNode item)
        {
            Put(t is JArray ? null : k, item == null ? JValue.CreateNull() : item.t);
        }

        public bool NodeHasKey(string k)
        {
            return t is JObject && ((JObject)t).ContainsKey(k);
        }

        public int Count
        {
            get { return t is JContainer ? ((JContainer)t).Count : 0; }
        }

        public bool IsArray
        {
            get { return t is JArray; }
        }

        public JSONArray AsArray
        {
            get
            {
                if (t == null)
                    Make(new JArray());
                return t is JArray ? this as JSONArray ?? (JSONArray)Wrap(t) : null;
            }
        }

        public string Value
        {
            get
            {
                if (!(t is JValue))
                    return "";
                return t.Type == JTokenType.Null ? "null" : Convert.ToString(((JValue)t).Value, CultureInfo.InvariantCulture);
            }
        }

        double AsDouble
        {
            get
            {
                double d;
                return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0;
            }
        }

        public int AsInt
        {
            get { return (int)AsDouble; }
        }

        public float AsFloat
        {
            get { return (float)AsDouble; }
        }

        public bool AsBool
        {
            get
            {
                bool b;
                if (bool.TryParse(Value, out b))
                    return b;
                return t is JValue && t.Type != JTokenType.String ? AsDouble != 0 : Value != "";
            }
        }

        public override string ToString()
        {
            return t == null ? "" : t.ToString(Formatting.None);
        }

        static bool IsNull(object o)
        {
            JSONNode n = o as JSONNode;
            return o == null || !ReferenceEquals(n, null) && (n.t == null || n.t.Type == JTokenType.Null);
        }

        public static bool operator ==(JSONNode a, object b)
        {
            return ReferenceEquals(a, b) || (IsNull(a) ? IsNull(b) : a.Equals(b));
        }

        public static bool operator !=(JSONNode a, object b)
        {
            return !(a == b);
        }

        public override bool Equals(object o)
        {
            JSONNode n = o as JSONNode;
            return ReferenceEquals(this, o) || t != null && !ReferenceEquals(n, null) && n.t == t;
        }

        public override int GetHashCode()
        {
            return t == null ? 0 : t.GetHashCode();
        }

        public static implicit operator JSONNode(string s)
        {
            return Wrap(s == null ? JValue.CreateNull() : new JValue(s));
        }

        public static implicit operator JSONNode(int n)
        {
            return Wrap(new JValue(n));
        }

        public static implicit operator JSONNode(float n)
        {
            // Through the shortest float text, so 0.1f is written as 0.1
            return Wrap(new JValue(double.Parse(n.ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture)));
        }

        public static implicit operator JSONNode(bool b)
        {
            return Wrap(new JValue(b));
        }

        public static implicit operator string(JSONNode n)
        {
            return n == null ? null : n.Value;
        }

        public static implicit operator float(JSONNode n)
        {
            return n.AsFloat;
        }
    }
}
