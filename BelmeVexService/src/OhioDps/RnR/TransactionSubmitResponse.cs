/*
 * Outcome of one transaction call; TranNumber echoes the request's, but stays empty when an
 * exception is caught.
 */
using System;
using BelmeVexService.OhioDps.Classes;

namespace BelmeVexService.OhioDps.RnR
{
    public class TransactionSubmitResponse : OhioDpsBelmeVexServiceBaseResponse
    {
        public string TranNumber { get; set; }

        public TransactionSubmitResponse()
        {
            this.TranNumber = String.Empty;
        }
    }
}
