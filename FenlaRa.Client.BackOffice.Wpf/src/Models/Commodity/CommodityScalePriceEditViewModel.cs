/*
 * Holds one editable commodity row for the scale price grid. Each of the four price and unit
 * setters marks the row dirty unless IsLoading is set, and each raises an
 * InvalidateActionsRequired alert. The owner must clear IsLoading after filling the initial
 * values, or edits are never tracked. ExportCommodity is a flat record of the exported columns,
 * defaulting to empty strings and zero prices.
 */
using System;
using FenlaRa.Client.BackOffice.Wpf.Classes;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Commodity
{
    public class CommodityScalePriceEditViewModel : ViewModelLite
    {
        private decimal _scalePrice;
        private decimal _maxPrice;
        private Guid? _unitOfMeasureId;
        private Guid? _maxUnitId;

        public CommodityScalePriceEditViewModel()
        {
            // A fresh id is generated, and the owner overwrites it when the row comes from a
            // service record.
            Id = Guid.NewGuid();
            Code = string.Empty;
            PrintDescription = string.Empty;
            ScalePrice = 0M;
            ScaleUnit = string.Empty;
            MaxPrice = 0M;
            MaxUnit = string.Empty;
            MaxUnitId = null;
            UnitOfMeasureId = null;
            IsDirty = false;
            // Starts true so that values assigned during setup don't count as edits.
            IsLoading = true;
        }

        public Guid Id { get; set; }

        public string Code { get; set; }

        public string PrintDescription { get; set; }

        /// <summary>
        /// Marks the row dirty even when the new value equals the old one. The alert is sent even
        /// while loading.
        /// </summary>
        public decimal ScalePrice
        {
            get { return _scalePrice; }
            set
            {
                _scalePrice = value;

                if (!IsLoading)
                {
                    IsDirty = true;
                }

                SendAlert(AlertType.InvalidateActionsRequired);
            }
        }

        public string ScaleUnit { get; set; }

        public decimal MaxPrice
        {
            get { return _maxPrice; }
            set
            {
                _maxPrice = value;

                if (!IsLoading)
                {
                    IsDirty = true;
                }

                SendAlert(AlertType.InvalidateActionsRequired);
            }
        }

        public string MaxUnit { get; set; }

        /// <summary>
        /// A plain property: setting it raises no alert, so actions are not re-evaluated.
        /// </summary>
        public bool IsDirty { get; set; }

        public bool IsLoading { get; set; }

        public string Yard { get; set; }

        /// <summary>
        /// Null means no unit. The owning view model also sends Guid.Empty as null when saving.
        /// </summary>
        public Guid? UnitOfMeasureId
        {
            get { return _unitOfMeasureId; }
            set
            {
                _unitOfMeasureId = value;
                            
                if (!IsLoading)
                {
                    IsDirty = true;
                }

                SendAlert(AlertType.InvalidateActionsRequired);
            }
        }

        public Guid? MaxUnitId
        {
            get { return _maxUnitId; }
            set
            {
                _maxUnitId = value;

                if (!IsLoading)
                {
                    IsDirty = true;
                }

                SendAlert(AlertType.InvalidateActionsRequired);
            }
        }
    }

    public class ExportCommodity
    {
        public ExportCommodity()
        {
            Code = string.Empty;
            PrintDescription = string.Empty;
            ScalePrice = 0M;
            ScaleUnit = string.Empty;
            MaxPrice = 0M;
            MaxUnit = string.Empty;
        }

        public string Code { get; set; }

        public string PrintDescription { get; set; }

        public decimal ScalePrice { get; set; }

        public string ScaleUnit { get; set; }

        public decimal MaxPrice { get; set; }

        public string MaxUnit { get; set; }
    }
}
