/*
 * Request of type Save carrying a SaveData payload and the device type.
 */
using SyncData.Base;
namespace SyncData
{
    public class SaveRequest : BaseRequest
    {
        public SaveData data;

        public SaveRequest() : base(RequestType.Save)
        {

        }

        public DeviceType deviceType { get; set; }

    }
}
