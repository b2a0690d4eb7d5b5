/*
 * Carries a truck's gross and tare weights, both starting at zero, and a UsePercent flag that
 * starts false.
 */
using FenlaRa.Client.BackOffice.Wpf.Models.Buy;

namespace FenlaRa.Client.BackOffice.Wpf.Models.VirtualKeyboard
{
    public class TruckWeightDataViewModel
    {
        public TruckWeightDataViewModel()
        {
            GrossWeight = decimal.Zero;
            Tareweight = decimal.Zero;
            UsePercent = false;
        }

        public decimal GrossWeight { get; set; }

        public decimal Tareweight { get; set; }

        public bool UsePercent { get; set; }
    }
} 
