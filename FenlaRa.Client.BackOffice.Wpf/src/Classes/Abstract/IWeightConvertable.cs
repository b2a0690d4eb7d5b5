/*
 * Holds gross, tare and net weights, a converted copy of each, and the unit name the converted
 * values are expressed in.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Classes.Abstract
{
    public interface IWeightConvertable
    {
        decimal GrossWeight { get; set; }
        decimal TareWeight { get; set; }
        decimal NetWeight { get; set; }
        decimal ConvertedGross { get; set; }
        decimal ConvertedTare { get; set; }
        decimal ConvertedNet { get; set; }
        string ConvertedUnitOfMeasure { get; set; }
    }
}
