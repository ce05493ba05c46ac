/*
 * Pairs an id with a saved data string, and is used by SaveRequest and LoadResponse.
 */
namespace SyncData
{
    public class SaveData
    {
        public string id;
        public string data;
        public SaveData()
        {
            
        }
        public SaveData(string id, string data)
        {
            this.id = id;
            this.data = data;
        }
    }
}
