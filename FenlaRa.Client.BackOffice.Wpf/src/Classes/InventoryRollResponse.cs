/*
 * Result of one yard's inventory-roll check; the constructor starts it as failed, with no date and
 * an empty yard name.
 */
using System;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    public class InventoryRollResponse
    {
        public InventoryRollResponse() 
        {
            YardName = string.Empty;
            Success = false;
            CurrentInventoryDateTime = null;
        }
        public Boolean Success { get; set; }
        public DateTime? CurrentInventoryDateTime { get; set; }
        public string YardName { get; set; }
    }
}
