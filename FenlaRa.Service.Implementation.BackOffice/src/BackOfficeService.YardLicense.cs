/*
 * Handles the back-office calls for a user's edit sessions and a yard's licence. Each call runs
 * through Run, which supplies the entity context and turns an exception into a failed response.
 * Releasing locks is the only operation here that writes: it loads the user's sessions, hands them
 * to SessionRemoveSecurity and saves. The licence operations only read licence rows to choose a
 * failure message or a result. They report every module as unlicensed whether or not the yard has
 * a licence row.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice;
using System.Linq;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region YardLicense
        public ReleaseAllUserLocksResponse ReleaseAllUserLocks(ReleaseAllUserLocksRequest request)
        {
            return Run(request, context =>
            {
                // The edit sessions (record locks) the user holds on this workstation.
                var workstation = SessionWorkstationSecurity(request.Workstation, request.MachineName);
                // A null or empty workstation drops the workstation filter, so all of the user's
                // sessions are taken, whichever workstation created them.
                var anyWorkstation = string.IsNullOrEmpty(workstation);
                // Include loads each session's SessionItems in the same query, so the sessions
                // reach SessionRemoveSecurity with their items already loaded.
                var sessions = context.Sessions.Include("SessionItems").Where(s => s.CreatedByUserId == request.UserId && (anyWorkstation || s.CreatedByWorkstation == workstation)).ToList();
                SessionRemoveSecurity(context, sessions, Guid.Empty, workstation);
                // This saves whatever SessionRemoveSecurity changed on the context. On a context
                // shared through the request, it also saves any changes the caller still has
                // pending there.
                context.SaveChanges();
                return new ReleaseAllUserLocksResponse { Success = true };
            });
        }

        /// <summary>
        /// The licence stays in force: a module is licensed only by a key that the licence issuer's check accepts,
        /// and that check is not part of this installation, so no stored key is taken as valid and every module
        /// answers without a licence.
        /// </summary>
        public GetYardLicenseResponse GetYardLicense(GetYardLicenseRequest reqeust)
        {
            return Run(reqeust, context =>
            {
                // The row only decides which of the two failure texts is returned. Its module keys
                // are loaded but not read.
                var license = context.YardLicenses.Include("YardLicenseModuleKeys").FirstOrDefault(l => l.YardId == reqeust.YardId);
                // Every value of SoftwareModule gets one entry, named by its enum name, with
                // HasLicense false and no expiry date.
                var response = new GetYardLicenseResponse
                {
                    FailureInformation = license == null ? "The yard has no licence" : "The licence key of the yard could not be verified",
                    LicenseList = Enum.GetValues(typeof(SoftwareModule)).Cast<SoftwareModule>().Select(m => new LicenseModuleInformation
                    {
                        SoftwareType = m,
                        SoftwareName = m.ToString(),
                        HasLicense = false,
                        ExpireDate = null
                    }).ToList()
                };
                return response;
            });
        }

        public UpdateYardLicenseDataResponse UpdateYardLicenseData(UpdateYardLicenseDataRequest request)
        {
            return Run(request, context =>
            {
                // Nothing is written back. The lookup only selects the failure message.
                var license = context.YardLicenses.FirstOrDefault(l => l.YardId == request.YardId);
                return new UpdateYardLicenseDataResponse
                {
                    FailureInformation = license == null ? "The yard has no licence" : "The licence data of the yard could not be obtained from the licence issuer"
                };
            });
        }

        public GetYardAccountNumberResponse GetYardAccountNumber(GetYardAccountNumberRequest request)
        {
            return Run(request, context =>
            {
                // This checks the licences of all yards, not one yard from the request. An account
                // number that is null or "" doesn't count, so Success is true as soon as any row
                // has a non-empty one.
                var hasAccount = context.YardLicenses.Any(l => l.AccountNumber != null && l.AccountNumber != "");
                return new GetYardAccountNumberResponse { Success = hasAccount, FailureInformation = hasAccount ? null : "No yard has an account number" };
            });
        }
        #endregion
    }
}
