/*
 * Reads and changes the reward fields of one customer, found by id. One method stores the
 * requested tier in AwardLevel and stamps the modification time; the other returns AwardBalance as
 * the points balance. Both return "Customer not found" and change nothing when no customer has the
 * id.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice;
using System.Linq;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region Customer Rewards
        public UpdateCustomerRewardTierResponse UpdateCustomerRewardTier(UpdateCustomerRewardTierRequest request)
        {
            return Run(request, context =>
            {
                var customer = context.Customers.FirstOrDefault(c => c.Id == request.CustomerId);
                if (customer == null) return new UpdateCustomerRewardTierResponse { FailureInformation = "Customer not found" };
                customer.AwardLevel = request.RewardTier;
                customer.LastModifiedDate = DateTime.Now;
                // With BypassSave set, the new tier and timestamp stay pending in the context and
                // are persisted only by a later SaveChanges on that same context.
                if (!request.BypassSave) context.SaveChanges();
                return new UpdateCustomerRewardTierResponse { Success = true };
            });
        }

        public GetCustomerRewardPointsBalanceResponse GetCustomerRewardPointsBalance(GetCustomerRewardPointsBalanceRequest request)
        {
            return Run(request, context =>
            {
                var customer = context.Customers.FirstOrDefault(c => c.Id == request.CustomerId);
                if (customer == null) return new GetCustomerRewardPointsBalanceResponse { FailureInformation = "Customer not found" };
                return new GetCustomerRewardPointsBalanceResponse { Success = true, PointsBalance = customer.AwardBalance };
            });
        }
        #endregion
    }
}
