/*
 * Request of type Load carrying an id and a device type.
 */
using SyncData.Base;
namespace SyncData
{
    public class LoadRequest : BaseRequest
    {
        public LoadRequest() : base(RequestType.Load)
        {

        }

        public string id { get; set; }
        public DeviceType deviceType { get; set; }
    }
}
