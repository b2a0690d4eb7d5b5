/*
 * Reads and upserts a per-yard accounting parameter, a string value keyed by YardId and
 * ReferenceId. Both methods run their work through Run, which supplies the entity context.
 */
using System;
using System.Linq;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.AccountingParameter;

namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region AccountingParameter Methods
        public UpdateAccountingParameterResponse UpdateAccountingParameter(UpdateAccountingParameterRequest request)
        {
            return Run(request, context =>
            {
                // Yard and reference together act as the key. A missing pair is created here with
                // a new Id, so an update request also serves as an insert.
                var parameter = context.AccountingParameters.FirstOrDefault(p => p.YardId == request.YardId && p.ReferenceId == request.ReferenceId);
                if (parameter == null)
                {
                    parameter = new FenlaRa.MiddleTier.AccountingParameter { Id = Guid.NewGuid(), YardId = request.YardId, ReferenceId = request.ReferenceId };
                    context.AccountingParameters.Add(parameter);
                }
                // The value and the acting user are overwritten on every call, whether the row is
                // new or already existed.
                parameter.UserId = request.CurrentUserId;
                parameter.Value = request.Value;
                // With BypassSave set, the change is only staged in the context and is written by
                // whatever saves that context later.
                if (!request.BypassSave) context.SaveChanges();
                return new UpdateAccountingParameterResponse { Success = true };
            });
        }

        public GetAccountingParameterResponse GetAccountingParameter(GetAccountingParameterRequest request)
        {
            return Run(request, context =>
            {
                var parameter = context.AccountingParameters.FirstOrDefault(p => p.YardId == request.YardId && p.ReferenceId == request.ReferenceId);
                // A missing row is still a success. HasValue tells a caller apart "not stored"
                // from "stored as an empty string", since both return an empty Value.
                return new GetAccountingParameterResponse { Success = true, HasValue = parameter != null, Value = parameter == null ? string.Empty : parameter.Value };
            });
        }
        #endregion
    }
}
