/*
 * Identifies an inventory item by Id, Code and the description used for printing, with empty
 * defaults so new instances carry no null strings.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.Information.Inventory
{
  public class BasicInventoryInformation
  {
    public BasicInventoryInformation()
    {
      Id = Guid.Empty;
      Code = String.Empty;
      PrintDescription = String.Empty;
    }

    #region Properties
    [DataMember(IsRequired = true)]
    public Guid Id { get; set; }

    [DataMember(IsRequired = true)]
    public string Code { get; set; }

    [DataMember(IsRequired = true)]
    public string PrintDescription { get; set; }
    #endregion
  }
}
