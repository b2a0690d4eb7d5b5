/*
 * One transaction to send, possibly alongside others through ParallelTransactionSubmitAsync.
 */
using BelmeVexService.OhioDps.Classes;

namespace BelmeVexService.OhioDps.RnR
{
    public class TransactionSubmitRequest : OhioDpsBelmeVexServiceBaseRequest
    {
        public TransactionData TransactionData { get; set; }

        /// <summary>
        /// True posts to v1/Transaction/Validate instead of v1/Transaction/Submit; the default
        /// false means submit.
        /// </summary>
        public bool Validate { get; set; }

        public TransactionSubmitRequest()
        {
            this.TransactionData = new TransactionData();
            this.Validate = false;
        }
    }
}
