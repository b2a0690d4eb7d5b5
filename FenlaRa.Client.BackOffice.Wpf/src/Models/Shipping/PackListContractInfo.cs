/*
 * Holds one contract's pack list header: its identifiers, unit of measure, whether extra items are
 * allowed, and its item rows.
 */
using System;
using System.Collections.Generic;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping {
  public class PackListContractInfo {
    /// <summary>
    /// Starts ContractItems as an empty list so rows can be added without a null check; YardId
    /// stays Guid.Empty and AllowAdditionalItems false.
    /// </summary>
    public PackListContractInfo() {
      ContractId = Guid.Empty;
      UnitOfMeasure = string.Empty;
      UnitOfMeasureId = Guid.Empty;
      ContractItems = new List<PackListContractItemInfo>();
    }

    public bool AllowAdditionalItems { get; set; }

    public Guid ContractId { get; set; }

    public List<PackListContractItemInfo> ContractItems { get; set; }

    public string UnitOfMeasure { get; set; }

    public Guid UnitOfMeasureId { get; set; }

    public Guid YardId { get; set; }
  }
}
