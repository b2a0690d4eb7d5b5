/*
 * Exposes the stored computer settings profiles and ticket view fields through request and
 * response objects. Each read runs inside Run against a data context and copies entity fields into
 * contract objects with Mapper.Map. Deletion does not use Run: it hands the request to
 * RemoveSetting and passes that call's outcome back.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice;
using System.Linq;
using CODE.Framework.Core.Utilities;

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
                // A missing profile gives a response that keeps its default Success value and
                // carries only a failure message.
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
                // Fields are read once, sorted by name, and each one is copied into a new
                // information object in that order.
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
                // Guid.Empty means no filter, so every profile is returned; any other Id narrows
                // the list to that profile, which may leave it empty.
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
            // The request's Id becomes SettingId, and Context and BypassSave pass through
            // unchanged, so the save behaviour is whatever RemoveSetting does with them.
            var removed = RemoveSetting(new FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting.RemoveSettingRequest { Context = request.Context, BypassSave = request.BypassSave, SettingId = request.Id });
            return new DeleteSettingsItemResponse { Success = removed.Success, FailureInformation = removed.FailureInformation };
        }
        #endregion
    }
}
