/*
 * Wraps a single 64-bit number value in an object.
 */
namespace FenlaRa.Service.Contracts.BackOffice.Information.UniqueNumber.Api
{
    public class ApiUniqueNumber
    {
        public long Value { get; set; }
    }
}
