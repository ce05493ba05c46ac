/*
 * Names the two sync requests, loading data and saving it.
 */
namespace SyncData.Base
{
    public enum RequestType
    {
        Load,
        Save
    }
}
