/*
 * Holds one process-wide mutable static flag, false until code sets it.
 */
namespace ValreVex.Core
{
    public static class GarrezoStaticData
    {
        public static bool SendPidsToRedis=false;
    }
}
