/*
 * Common request shape, where every request carries a RequestType set by its subclass constructor.
 */
namespace SyncData.Base
{
    public class BaseRequest
    {
        public BaseRequest(RequestType requestType)
        {
            this.type = requestType;
        }
        public RequestType type { get; set; }
    }
}
