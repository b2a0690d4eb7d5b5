/*
 * Saves and reads the bill of lading settings of a settings profile (LocalBillOfLadingSettings
 * rows), each tied to a profile by SettingsId and named by a user-defined list value. The save
 * validates the input, then inserts or updates by Id and copies the contract onto the row. The
 * readers load rows with their Report and UserDefinedListValue navigations and turn them into
 * contract objects through LocalComputerSettingsBillOfLadingToInformation; the list is sorted by
 * name. GetBillOfLadingItem can also hand back a blank item of a profile, so an editor can start a
 * new one.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice;
using System.Linq;
using FenlaRa.MiddleTier;

namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region BillOfLading
        public SaveBillOfLadingResponse SaveBillOfLading(SaveBillOfLadingRequest request)
        {
            return Run(request, context =>
            {
                var information = request.BillOfLading;
                if (information == null || information.SettingsId == Guid.Empty) return new SaveBillOfLadingResponse { FailureInformation = "No bill of lading was sent" };
                if (information.NameUdlvId == Guid.Empty) return new SaveBillOfLadingResponse { FailureInformation = "The bill of lading needs a name" };
                // An empty Id means a new row, so a fresh Guid is chosen before the duplicate
                // check, and that check compares against the final Id.
                var id = information.Id == Guid.Empty ? Guid.NewGuid() : information.Id;
                // A profile may hold a given name only once. Another row with the same SettingsId
                // and NameUdlvId but a different Id blocks the save, while re-saving the same row
                // passes.
                if (context.LocalBillOfLadingSettings.Any(b => b.SettingsId == information.SettingsId && b.NameUdlvId == information.NameUdlvId && b.Id != id))
                    return new SaveBillOfLadingResponse { FailureInformation = "This bill of lading is already set up for the profile" };
                var billOfLading = context.LocalBillOfLadingSettings.FirstOrDefault(b => b.Id == id);
                if (billOfLading == null)
                {
                    billOfLading = new LocalBillOfLadingSetting { Id = id };
                    context.LocalBillOfLadingSettings.Add(billOfLading);
                }
                billOfLading.SettingsId = information.SettingsId;
                billOfLading.NameUdlvId = information.NameUdlvId;
                // An empty report Guid is stored as null, so the row has no report attached.
                billOfLading.PrintReportId = information.PrintReportId == Guid.Empty ? null : information.PrintReportId;
                billOfLading.Description = information.Description;
                billOfLading.Printer = information.Printer;
                billOfLading.PrintCopies = information.PrintCopies;
                billOfLading.PrintLines = information.PrintLines;
                billOfLading.PdfToJpegger = information.PdfToJpegger;
                // With BypassSave the row is still added to or changed in the context; it is just
                // not written here.
                if (!request.BypassSave) context.SaveChanges();
                return new SaveBillOfLadingResponse { Success = true };
            });
        }

        public GetBillOfLadingListResponse GetBillOfLadingList(GetBillOfLadingListRequest request)
        {
            return Run(request, context =>
            {
                var billsOfLading = context.LocalBillOfLadingSettings.Include("Report").Include("UserDefinedListValue").Where(b => b.SettingsId == request.SettingsId);
                if (request.Id != Guid.Empty) billsOfLading = billsOfLading.Where(b => b.Id == request.Id);
                var response = new GetBillOfLadingListResponse { Success = true };
                // ToList runs the database query first, so the mapping method and the sort by Name
                // run in memory over the mapped objects.
                response.BillOfLadingList = billsOfLading.ToList().Select(LocalComputerSettingsBillOfLadingToInformation).OrderBy(b => b.Name).ToList();
                return response;
            });
        }

        public GetBillOfLadingItemResponse GetBillOfLadingItem(GetBillOfLadingItemRequest request)
        {
            return Run(request, context =>
            {
                var billOfLading = context.LocalBillOfLadingSettings.Include("Report").Include("UserDefinedListValue").FirstOrDefault(b => b.Id == request.Id);
                if (billOfLading != null) return new GetBillOfLadingItemResponse { BillOfLading = LocalComputerSettingsBillOfLadingToInformation(billOfLading), Success = true };
                // A new bill of lading: the editor starts from an empty one of the profile.
                if (request.SettingsId == Guid.Empty) return new GetBillOfLadingItemResponse { FailureInformation = "Bill of lading not found" };
                // The blank item keeps the requested Id, which may itself be empty, and has no
                // report.
                return new GetBillOfLadingItemResponse { BillOfLading = new LocalComputerSettingsBillOfLadingInformation { Id = request.Id, SettingsId = request.SettingsId, PrintReportId = null }, Success = true };
            });
        }
        #endregion
    }
}
