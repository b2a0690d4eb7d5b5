/*
 * Converts a model's gross and tare weights from FromUnit to ToUnit, rounds each to four decimals,
 * and sets net as their difference. The unit strings are mapped to converter enums by
 * UnitOfMeasureHelper on every visit. Transfer sent items get an extra step that also converts
 * their average cost.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.TransferWizard;

namespace FenlaRa.Client.BackOffice.Wpf.Classes.Visitors
{
  public class WeightConversionVisitor : IWeightConversionVisitor
  {
    public string FromUnit { get; set; }
    public string ToUnit { get; set; }

    public WeightConversionVisitor(string fromUnit, string toUnit)
    {
      this.FromUnit = fromUnit;
      this.ToUnit = toUnit;
    }

    public void Visit(TransferSentItemDataModel model)
    {
      var fromUnit = UnitOfMeasureHelper.GetConversionWeightEnum(FromUnit);
      var toUnit = UnitOfMeasureHelper.GetConversionWeightEnum(ToUnit);

      model.ConvertedGross = Math.Round(UnitConverter.ConvertToUnit(model.GrossWeight, fromUnit, toUnit), 4);
      model.ConvertedTare = Math.Round(UnitConverter.ConvertToUnit(model.TareWeight, fromUnit, toUnit), 4);
      // Net is taken from the already rounded values, so it always equals Gross minus Tare as
      // shown.
      model.ConvertedNet = model.ConvertedGross - model.ConvertedTare;

      // Average cost is converted from the yard's default scale weight unit to the model's own
      // UnitOfMeasure, not to ToUnit.
      var costConversionUnit = UnitOfMeasureHelper.GetConversionWeightEnum(YardOptions.DefaultScaleWeight.ToString());
      var averageCostUnit = UnitOfMeasureHelper.GetConversionWeightEnum(model.UnitOfMeasure);
      model.ConvertedAverageCost = Math.Round(UnitConverter.ConvertToUnit(model.AverageCost, costConversionUnit, averageCostUnit, true), 4);

      model.ConvertedUnitOfMeasure = ToUnit;
    }

    /// <summary>
    /// The general path converts weights only and leaves any cost untouched.
    /// </summary>
    public void Visit(IWeightConvertable model)
    {
      var fromUnit = UnitOfMeasureHelper.GetConversionWeightEnum(FromUnit);
      var toUnit = UnitOfMeasureHelper.GetConversionWeightEnum(ToUnit);

      model.ConvertedGross = Math.Round(UnitConverter.ConvertToUnit(model.GrossWeight, fromUnit, toUnit), 4);
      model.ConvertedTare = Math.Round(UnitConverter.ConvertToUnit(model.TareWeight, fromUnit, toUnit), 4);
      model.ConvertedNet = model.ConvertedGross - model.ConvertedTare;
      model.ConvertedUnitOfMeasure = ToUnit;
    }
  }
}
