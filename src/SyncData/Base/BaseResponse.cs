/*
 * Common response shape holding the numeric status shared by every response.
 */
namespace SyncData.Base
{
    public class BaseResponse
    {
        public BaseResponse()
        {

        }

        public int status { get; set; }
    }
}
