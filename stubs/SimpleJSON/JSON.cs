// Stand-in for SimpleJSON's JSON: parsing entry point.
namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string json)
        {
            return JSONNode.Parse(json);
        }
    }
}
