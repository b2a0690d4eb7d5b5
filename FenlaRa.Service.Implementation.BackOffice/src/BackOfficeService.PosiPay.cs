/*
 * Marks as transferred, with one shared timestamp, the checks whose numbers are given, limited to
 * PosiPay accounts and to checks not yet marked.
 */
using System;
using System.Linq;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region PosiPay
        public PosiPayCheckTransferResponse PosiPayCheckTransfer(PosiPayCheckTransferRequest request)
        {
            return Run(request, context =>
            {
                var numbers = request.CheckNumbers.ToList();
                var now = DateTime.Now;
                // Checks match by number alone across all PosiPay accounts; checks already
                // transferred keep their first date.
                foreach (var check in context.AccountsPayableChecks.Where(c => numbers.Contains(c.CheckNumber) && c.CheckAccount.PosiPay && !c.PosiPayTransferred).ToList())
                {
                    check.PosiPayTransferred = true;
                    check.PosiPayTransferredDate = now;
                }
                if (!request.BypassSave) context.SaveChanges();
                return new PosiPayCheckTransferResponse { Success = true };
            });
        }
        #endregion
    }
}
