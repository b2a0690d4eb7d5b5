/*
 * Work order states, numbered from Requested at 0 to Void at 3.
 */
using System;


namespace FenlaRa.Service.Contracts.BackOffice
{
    public enum WorkOrderStatus { Requested, In_Process, Fulfilled, Void }
}
