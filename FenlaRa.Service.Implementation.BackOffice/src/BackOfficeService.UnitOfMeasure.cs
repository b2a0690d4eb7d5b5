/*
 * Reads and writes units of measure. Each unit has a code, NTEP and user factors for pounds and
 * kilograms, DefaultLarge and DefaultSmall values, and an active flag. Reading maps rows through
 * UnitsOfMeasureToInformation. Saving adds or updates one unit after checking that its code is set
 * and not used by another unit.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice;
using System.Linq;
using FenlaRa.MiddleTier;

namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region UnitOfMeasure
        public GetUnitsOfMeasureItemResponse GetUnitsOfMeasureItem(GetUnitsOfMeasureItemRequest request)
        {
            return Run(request, context =>
            {
                var unit = context.UnitsOfMeasures.FirstOrDefault(u => u.Id == request.Id);
                // An unknown Id gives a failed response.
                if (unit == null) return new GetUnitsOfMeasureItemResponse { FailureInformation = "Unit of measure not found" };
                return new GetUnitsOfMeasureItemResponse { Success = true, UnitsofMeasure = UnitsOfMeasureToInformation(unit) };
            });
        }

        public GetUnitsOfMeasureListResponse GetUnitsOfMeasureList(GetUnitsOfMeasureListRequest request)
        {
            return Run(request, context => new GetUnitsOfMeasureListResponse
            {
                Success = true,
                UnitsofMeasure = context.UnitsOfMeasures.OrderBy(u => u.Code).ToList().Select(UnitsOfMeasureToInformation).ToList()
            });
        }

        /// <summary>
        /// An active unit counts for the scale when either of its pound factors is non-zero. A unit
        /// with only kilogram factors is left out.
        /// </summary>
        public GetUnitsOfMeasureListForScaleResponse GetUnitsOfMeasureListForScale(GetUnitsOfMeasureListForScaleRequest request)
        {
            // A scale weighs in the active units that convert to pounds.
            return Run(request, context => new GetUnitsOfMeasureListForScaleResponse
            {
                Success = true,
                UnitsofMeasureForScale = context.UnitsOfMeasures.Where(u => u.IsActive && (u.NtepLbConv != 0 || u.UserLbConv != 0))
                    .OrderBy(u => u.Code).ToList().Select(UnitsOfMeasureToInformation).ToList()
            });
        }

        public SaveUnitsOfMeasureResponse SaveUnitsOfMeasure(SaveUnitsOfMeasureRequest request)
        {
            return Run(request, context =>
            {
                var information = request.UnitsofMeasure;
                // A blank or whitespace code is refused before anything is looked up.
                if (string.IsNullOrWhiteSpace(information.Code)) return new SaveUnitsOfMeasureResponse { FailureInformation = "A unit of measure needs a code" };
                // The duplicate check skips the unit's own Id, so resaving a unit with its own
                // code passes. Giving a new unit the code of another unit is refused.
                if (context.UnitsOfMeasures.Any(u => u.Code == information.Code && u.Id != information.Id))
                    return new SaveUnitsOfMeasureResponse { FailureInformation = "The unit code " + information.Code + " is already used" };
                var unit = context.UnitsOfMeasures.FirstOrDefault(u => u.Id == information.Id);
                if (unit == null)
                {
                    // An empty Id gets a fresh Guid; an unknown non-empty Id creates the unit
                    // under that Id.
                    unit = new UnitsOfMeasure { Id = information.Id == Guid.Empty ? Guid.NewGuid() : information.Id };
                    context.UnitsOfMeasures.Add(unit);
                }
                // Every field is overwritten from the request, so a zero or null there replaces
                // the stored value.
                unit.Code = information.Code;
                unit.Description = information.Description;
                unit.NtepCode = information.NtepCode;
                unit.NtepLbConv = information.NtepLbConv;
                unit.NtepKgConv = information.NtepKgConv;
                unit.UserCode = information.UserCode;
                unit.UserLbConv = information.UserLbConv;
                unit.UserKgConv = information.UserKgConv;
                unit.DefaultLarge = information.DefaultLarge;
                unit.DefaultSmall = information.DefaultSmall;
                unit.IsActive = information.IsActive;
                if (!request.BypassSave) context.SaveChanges();
                return new SaveUnitsOfMeasureResponse { Success = true };
            });
        }

        private static UnitsofMeasureInformation UnitsOfMeasureToInformation(UnitsOfMeasure unit)
        {
            return new UnitsofMeasureInformation
            {
                Id = unit.Id,
                Code = unit.Code,
                Description = unit.Description,
                NtepCode = unit.NtepCode,
                NtepLbConv = unit.NtepLbConv,
                NtepKgConv = unit.NtepKgConv,
                UserCode = unit.UserCode,
                UserLbConv = unit.UserLbConv,
                UserKgConv = unit.UserKgConv,
                DefaultLarge = unit.DefaultLarge,
                DefaultSmall = unit.DefaultSmall,
                IsActive = unit.IsActive
            };
        }
        #endregion
    }
}
