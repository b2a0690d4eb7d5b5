

/*
 * Validation screen kinds. Normal is 0, so an unset value is Normal.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    public enum ValidationScreenType { Normal, Vehicle, VIN }
}
