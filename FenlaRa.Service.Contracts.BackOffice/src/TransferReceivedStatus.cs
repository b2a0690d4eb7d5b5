/*
 * Received transfer states by position: Open is 0, Received is 1 and Void is 2.
 */
using System;


namespace FenlaRa.Service.Contracts.BackOffice
{
    public enum TransferReceivedStatus { Open, Received, Void }
}
