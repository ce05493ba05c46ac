/*
 * Load response that adds the returned SaveData to the inherited status.
 */
using SyncData.Base;
namespace SyncData
{
    public class LoadResponse : BaseResponse
    {
        public LoadResponse()
        {

        }

        public SaveData data { get; set; }
    }
}
