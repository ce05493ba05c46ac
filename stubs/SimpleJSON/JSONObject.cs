// Stand-in for SimpleJSON's JSONObject and JSONArray: new empty JSON containers.
using Newtonsoft.Json.Linq;

namespace SimpleJSON
{
    public class JSONObject : JSONNode
    {
        public JSONObject()
        {
            t = new JObject();
        }
    }

    public class JSONArray : JSONNode
    {
        public JSONArray()
        {
            t = new JArray();
        }
    }
}
