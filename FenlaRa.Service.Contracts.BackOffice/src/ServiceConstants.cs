/*
 * Shared constant Zero; as a const, callers compile its value in.
 */
namespace FenlaRa.Service.Contracts
{
    public static class ServiceConstants
    {
        public const int Zero = 0;
    }
}
