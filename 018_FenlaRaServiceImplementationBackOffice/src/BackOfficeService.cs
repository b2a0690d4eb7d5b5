using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Service.Implementation.BackOffice
{
    /// <summary>
    /// The implementation of IBackOfficeService that the client calls in process (ServiceClient:IBackOfficeService
    /// in its App.config). One file a top-level region of the interface.
    /// </summary>
    public partial class BackOfficeService : IBackOfficeService
    {
    }
}
