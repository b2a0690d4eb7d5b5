using System;
using FenlaRa.Service.Contracts.BackOffice;
using System.Collections.Generic;
using System.Linq;
using CODE.Framework.Core.Utilities;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.AccountingParameter;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Check;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Commodity;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Customer;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Dispatch;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Dispatch.Api;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Drawer;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.FlatFile;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.GovernmentReport;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.GovernmentReportInvalidRequiredFieldLog;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.GovernmentReportTemplateFieldItemRequiredField;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.JpeggerSettings;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.LocalComputerSettings;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.PriceList;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Report;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Schema;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.BelmeVexService;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.FenlaRaHelp;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Sessions;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Shipping;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.TableLink;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.UnitOfMeasure;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Update;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.User;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.UserDefinedList;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.UserDefinedListValue;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.WorkOrder;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Yard;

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
                var anyWorkstation = string.IsNullOrEmpty(workstation);
                var sessions = context.Sessions.Include("SessionItems").Where(s => s.CreatedByUserId == request.UserId && (anyWorkstation || s.CreatedByWorkstation == workstation)).ToList();
                SessionRemoveSecurity(context, sessions, Guid.Empty, workstation);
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
                var license = context.YardLicenses.Include("YardLicenseModuleKeys").FirstOrDefault(l => l.YardId == reqeust.YardId);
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
                var hasAccount = context.YardLicenses.Any(l => l.AccountNumber != null && l.AccountNumber != "");
                return new GetYardAccountNumberResponse { Success = hasAccount, FailureInformation = hasAccount ? null : "No yard has an account number" };
            });
        }
        #endregion
    }
}
