/*
 * Serves the attached-scale screens for a settings profile: listing, combo-box data, reading,
 * saving, copying scales to another profile, and name suggestions. Scale numbers are kept unique
 * within one profile. Saving and copying both enforce this, and the combo-list method reports
 * which numbers are already taken. The list and single-read methods flatten related rows (make,
 * unit of measure) to plain strings. The write methods stamp LastChanged and ChangedBy and honour
 * BypassSave.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice;
using System.Linq;
using CODE.Framework.Core.Utilities;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region AttachedScale
        public GetAttachedScalesListResponse GetAttachedScalesList(GetAttachedScalesListRequest request)
        {
            return Run(request, context =>
            {
                var scales = context.LocalComputerScales.Where(s => s.SettingsId == request.SettingsId);
                // An empty Id lists every scale in the profile. A real Id narrows the list to that
                // one scale.
                if (request.Id != Guid.Empty) scales = scales.Where(s => s.Id == request.Id);
                // All makes are loaded once and matched in memory, so there is not a query for
                // every scale.
                var makes = context.ScaleMakes.ToList();
                var response = new GetAttachedScalesListResponse { Success = true };
                foreach (var scale in scales.OrderBy(s => s.ScaleNumber).ToList())
                {
                    var information = new AttachedScalesListInformation();
                    Mapper.Map(scale, information);
                    var make = makes.FirstOrDefault(m => m.Id == scale.ScaleMakeId);
                    // A scale whose ScaleMakeId matches no make gets an empty Make rather than
                    // failing.
                    information.Make = make != null ? make.MakeType : string.Empty;
                    response.AttachedScalesList.Add(information);
                }
                return response;
            });
        }

        public GetAttachedScaleComboListsResponse GetAttachedScaleComboLists(GetAttachedScaleComboListsRequest request)
        {
            return Run(request, context =>
            {
                var response = new GetAttachedScaleComboListsResponse { Success = true };
                response.ScaleMake = context.ScaleMakes.OrderBy(m => m.MakeType).ToList().Select(m => new ScaleMakeTypeListInformation()).ToList();
                // Builds one entry for every 7-bit ASCII code from 0 to 127. Codes below 32 and
                // code 127 have no printable character, so they show an empty Character and a
                // "Control n" or "Delete" description. For example, 9 gives "" and "Control 9",
                // and 65 gives "A" and "A".
                for (var value = 0; value < 128; value++)
                    response.CharDisplayList.Add(new CharacterTypeListInformation { Character = value < 32 || value == 127 ? string.Empty : ((char)value).ToString(), CharacterValue = value, Description = value < 32 ? "Control " + value : value == 127 ? "Delete" : ((char)value).ToString() });
                response.ManualWeightList = GeneralOptionsListValues(context, UserDefinedType.ManualGrossOrTare);
                var scales = context.LocalComputerScales.Where(s => s.SettingsId == request.SettingsId).ToList();
                // The scale being edited is left out, so its own number is not reported as taken.
                // If the profile has scales 1, 2 and 3 and request.Id is scale 2, the list is [1,
                // 3] and UsedScaleNumber is 2.
                response.UsedScaleNumberList = scales.Where(s => s.Id != request.Id).Select(s => s.ScaleNumber).OrderBy(n => n).ToList();
                var current = scales.FirstOrDefault(s => s.Id == request.Id);
                // A new scale (no match for request.Id) reports 0 as its current number.
                response.UsedScaleNumber = current != null ? current.ScaleNumber : 0;
                return response;
            });
        }

        public GetAttachedScaleResponse GetAttachedScale(GetAttachedScaleRequest request)
        {
            return Run(request, context =>
            {
                // UnitsOfMeasure is eager-loaded so that AttachedScaleToInformation can read its
                // Code.
                var scale = context.LocalComputerScales.Include("UnitsOfMeasure").FirstOrDefault(s => s.Id == request.Id);
                if (scale == null)
                    return new GetAttachedScaleResponse { Success = request.SuppressRecordNotFound, FailureInformation = request.SuppressRecordNotFound ? string.Empty : "Attached scale not found" };
                return new GetAttachedScaleResponse { AttachedScale = AttachedScaleToInformation(scale), Success = true };
            });
        }

        public SaveAttachedScalesResponse SaveAttachedScales(SaveAttachedScalesRequest request)
        {
            return Run(request, context =>
            {
                var information = request.AttachedScale;
                // A scale has to belong to a settings profile; without a SettingsId nothing is
                // written.
                if (information == null || information.SettingsId == Guid.Empty) return new SaveAttachedScalesResponse { FailureInformation = "No scale was sent" };
                // An empty Id means a new scale. The id is fixed before the duplicate check so the
                // check can exclude the scale's own row when it is an update.
                var id = information.Id == Guid.Empty ? Guid.NewGuid() : information.Id;
                // Scale numbers are unique per profile. Saving a second scale numbered 2 into a
                // profile that already has a scale 2 is rejected, but re-saving that same scale 2
                // is allowed.
                if (context.LocalComputerScales.Any(s => s.SettingsId == information.SettingsId && s.Id != id && s.ScaleNumber == information.ScaleNumber))
                    return new SaveAttachedScalesResponse { FailureInformation = "Scale number " + information.ScaleNumber + " is already used" };
                var scale = context.LocalComputerScales.FirstOrDefault(s => s.Id == id);
                if (scale == null)
                {
                    // A new row starts with empty ScaleCode and Model, and the mapping below then
                    // copies the sent values over it.
                    scale = new LocalComputerScale { Id = id, ScaleCode = string.Empty, Model = string.Empty };
                    context.LocalComputerScales.Add(scale);
                }
                // Id is excluded so the generated or existing key is kept. UnitsOfMeasure is
                // excluded because on the information side it is a code string, while the entity
                // holds a related object.
                Mapper.Map(information, scale, new MappingOptions { ExcludedFields = { "Id", "UnitsOfMeasure" } });
                scale.LastChanged = DateTime.Now;
                scale.ChangedBy = request.UserName;
                // With BypassSave set, the change stays pending in the context.
                if (!request.BypassSave) context.SaveChanges();
                return new SaveAttachedScalesResponse { Success = true };
            });
        }

        public CopyAttachedScalesResponse CopyAttachedScales(CopyAttachedScalesRequest request)
        {
            return Run(request, context =>
            {
                // A copy needs a target profile that is set and differs from the source.
                if (request.NewSettingsId == Guid.Empty || request.NewSettingsId == request.OldSettingsId)
                    return new CopyAttachedScalesResponse { FailureInformation = "No other settings profile to copy the scales to" };
                var scales = context.LocalComputerScales.Where(s => s.SettingsId == request.OldSettingsId);
                if (request.Id != Guid.Empty) scales = scales.Where(s => s.Id == request.Id);
                // Scale numbers already present in the target profile are collected once, before
                // copying starts.
                var used = context.LocalComputerScales.Where(s => s.SettingsId == request.NewSettingsId).Select(s => s.ScaleNumber).ToList();
                // Source scales whose number is already taken in the target are skipped silently,
                // and the call still reports success. For example, copying scales 1, 2 and 3 into
                // a profile that has scale 2 adds only 1 and 3.
                foreach (var scale in scales.ToList().Where(s => !used.Contains(s.ScaleNumber)))
                {
                    var copy = new LocalComputerScale();
                    // Setting, TicketHeads and UnitsOfMeasure are left out of the copy. The Id and
                    // SettingsId set next make it a new row in the target profile.
                    Mapper.Map(scale, copy, new MappingOptions { ExcludedFields = { "Setting", "TicketHeads", "UnitsOfMeasure" } });
                    copy.Id = Guid.NewGuid();
                    copy.SettingsId = request.NewSettingsId;
                    copy.LastChanged = DateTime.Now;
                    copy.ChangedBy = request.User;
                    context.LocalComputerScales.Add(copy);
                }
                if (!request.BypassSave) context.SaveChanges();
                return new CopyAttachedScalesResponse { Success = true };
            });
        }

        public AutoCompleteSuggestionsResponse GetAttachedScaleAutoCompleteSuggestions(AutoCompleteSuggestionsRequest request)
        {
            return Run(request, context =>
            {
                // A null search text becomes empty, and every name starts with the empty string,
                // so all scale names become candidates.
                var text = request.SearchText ?? string.Empty;
                var response = new AutoCompleteSuggestionsResponse { Success = true };
                // Names are matched by prefix across all profiles, deduplicated, sorted, and then
                // cut to MaxReturn entries. A MaxReturn of 0 returns an empty list.
                response.AutoCompleteSuggestionsList = context.LocalComputerScales.Where(s => s.ScaleName.StartsWith(text)).Select(s => s.ScaleName).Distinct()
                    .OrderBy(n => n).Take(request.MaxReturn).ToList().Select(n => new AutoCompleteSuggestionsInformation { Suggestion = n }).ToList();
                return response;
            });
        }

        /// <summary>
        /// Copies the scale's fields and flattens the related unit of measure to its Code. If no
        /// unit is loaded or set, the Code is an empty string.
        /// </summary>
        private static AttachedScaleInformation AttachedScaleToInformation(LocalComputerScale scale)
        {
            var information = new AttachedScaleInformation();
            Mapper.Map(scale, information, new MappingOptions { ExcludedFields = { "UnitsOfMeasure" } });
            information.UnitsOfMeasure = scale.UnitsOfMeasure != null ? scale.UnitsOfMeasure.Code : string.Empty;
            return information;
        }
        #endregion
    }
}
