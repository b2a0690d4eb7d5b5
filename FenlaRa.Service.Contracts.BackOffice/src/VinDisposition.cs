/*
 * VIN dispositions. None is 2, so an unset value is Destroy (0), not None.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    public enum VinDisposition { Destroy, Resell, None }
}
