/*
 * Save response that adds nothing beyond the inherited status.
 */
using SyncData.Base;
namespace SyncData
{
    public class SaveResponse : BaseResponse
    {
        public SaveResponse()
        {

        }


    }
}
