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
        #region Computer Profile, Scale Settings
        public GetSettingsItemResponse GetComputerProfileItem(GetSettingsItemRequest request)
        {
            return Run(request, context =>
            {
                var setting = context.Settings.FirstOrDefault(s => s.Id == request.Id);
                if (setting == null) return new GetSettingsItemResponse { FailureInformation = "Computer profile not found" };
                var response = new GetSettingsItemResponse { Success = true };
                Mapper.Map(setting, response.LocalComputerSettingsProfile);
                return response;
            });
        }

        public GetTicketViewFieldListResponse GetTicketViewFieldList(GetTicketViewFieldListRequest request)
        {
            return Run(request, context =>
            {
                var response = new GetTicketViewFieldListResponse { Success = true };
                foreach (var field in context.TicketViewListFields.OrderBy(f => f.Name).ToList())
                {
                    var information = new LocalComputerSettingsTicketFieldsInformation();
                    Mapper.Map(field, information);
                    response.Fields.Add(information);
                }
                return response;
            });
        }

        public GetSettingsListResponse GetComputerProfileList(GetSettingsListRequest request)
        {
            return Run(request, context =>
            {
                var settings = context.Settings.AsQueryable();
                if (request.Id != Guid.Empty) settings = settings.Where(s => s.Id == request.Id);
                var response = new GetSettingsListResponse { Success = true };
                foreach (var setting in settings.OrderBy(s => s.Name).ToList())
                {
                    var profile = new LocalComputerSettingsProfileInformation();
                    Mapper.Map(setting, profile);
                    response.ComputerProfile.Add(profile);
                }
                return response;
            });
        }

        public DeleteSettingsItemResponse DeleteComputerProfileItem(DeleteSettingsItemRequest request)
        {
            var removed = RemoveSetting(new FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.RemoveSettingRequest { Context = request.Context, BypassSave = request.BypassSave, SettingId = request.Id });
            return new DeleteSettingsItemResponse { Success = removed.Success, FailureInformation = removed.FailureInformation };
        }
        #endregion
    }
}
