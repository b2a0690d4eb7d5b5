/*
 * Sent transfer states, numbered from Held at 0 to Submitted at 12.
 */
using System;


namespace FenlaRa.Service.Contracts.BackOffice
{
    public enum TransferSentStatus { Held, Closed, Sent, Void, Template, Active, Arrived, Completed, HeldTemplate, NothingUnloaded, Pending, Shipped, Submitted }
}
