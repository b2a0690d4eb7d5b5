/*
 * Lists the items of one contract head. The request's ContractHeadId is looked up inside Run, and
 * a head that is not found gives a response with only FailureInformation. Otherwise every entry of
 * ShippingContractInfo(context, contract, false).ContractItems is copied into
 * InformationCollection.
 */
using System.Linq;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region ContractItem
        public GetContractItemCollectionResponse GetContractItemCollection(GetContractItemCollectionRequest request)
        {
            return Run(request, context =>
            {
                var response = new GetContractItemCollectionResponse { Success = true };
                var contract = context.ContractHeads.FirstOrDefault(c => c.Id == request.ContractHeadId);
                if (contract == null) return new GetContractItemCollectionResponse { FailureInformation = "Contract not found" };
                foreach (var item in ShippingContractInfo(context, contract, false).ContractItems) response.InformationCollection.Add(item);
                return response;
            });
        }
        #endregion
    }
}
