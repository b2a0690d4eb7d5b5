/*
 * Reads and writes the system's settings and the next-number counters kept per yard and for
 * customers. Settings are matched by their variable type, never by Id, and counters by number type
 * plus yard, with the customer counter kept under a null yard. The save methods share three
 * private helpers that create or update tracked entities. They call SaveChanges once at the end
 * unless the request sets BypassSave, in which case that call writes nothing.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice;
using System.Collections.Generic;
using System.Linq;
using CODE.Framework.Core.Utilities;
using FenlaRa.MiddleTier;

namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region SystemVariable
        public GetSystemVariableResponse GetSystemVariable(GetSystemVariableRequest request)
        {
            return Run(request, context =>
            {
                var variable = context.SystemVariables.FirstOrDefault(v => v.VariableType == request.VariableType);
                // The enum cast only makes the failure message show the type's name, or the number
                // if the enum has no such member.
                if (variable == null) return new GetSystemVariableResponse { FailureInformation = "System variable " + (SystemVariableType)request.VariableType + " not found" };
                var response = new GetSystemVariableResponse { ServiceVersion = RegistryServiceVersion(), Success = true };
                Mapper.Map(variable, response.SystemVariable);
                return response;
            });
        }

        public GetSystemVariablesResponse GetSystemVariables(GetSystemVariablesRequest request)
        {
            return Run(request, context =>
            {
                var response = new GetSystemVariablesResponse { Success = true };
                // Materialized before mapping so each entity is copied in memory; the list comes
                // out ordered by variable type.
                foreach (var variable in context.SystemVariables.OrderBy(v => v.VariableType).ToList())
                {
                    var information = new SystemVariablesInformation();
                    Mapper.Map(variable, information);
                    response.SystemVariables.Add(information);
                }
                return response;
            });
        }

        public GetYardsAndVariablesResponse GetYardsAndVariables(GetYardsAndVariablesRequest request)
        {
            return Run(request, context =>
            {
                var response = new GetYardsAndVariablesResponse { Success = true };
                // All counters are loaded once and then filtered in memory, both for the customer
                // counter and for each yard.
                var numbers = context.UniqueNumbers.ToList();
                // The customer counter is the one with no yard; without it the response reports 0.
                var customer = numbers.FirstOrDefault(n => n.NumberType == (int)NextNumberType.Customer && n.YardId == null);
                response.CustomerNumber = customer != null ? customer.NextNumber : 0;
                // Only enabled yards are listed, by name, each with its counters sorted by type; a
                // yard with no counters gets an empty list.
                foreach (var yard in context.Yards.Where(y => !y.IsDisabled).OrderBy(y => y.Name).ToList())
                    response.Yards.Add(new YardsAndVariablesInformation
                    {
                        YardId = yard.Id,
                        YardName = yard.Name,
                        Numbers = numbers.Where(n => n.YardId == yard.Id).OrderBy(n => n.NumberType)
                            .Select(n => new YardNumberInformation { NumberType = (NextNumberType)n.NumberType, NextNumber = n.NextNumber }).ToList()
                    });
                return response;
            });
        }

        public SaveSystemVariableResponse SaveSystemVariable(SaveSystemVariableRequest request)
        {
            return Run(request, context =>
            {
                if (request.SystemVariable == null) return new SaveSystemVariableResponse { FailureInformation = "No system variable was sent" };
                // The variable is stored before the yard counters; both only change tracked
                // entities until the save below.
                SystemVariableStore(context, request.SystemVariable);
                SystemVariableStoreNumbers(context, request.Yards);
                if (!request.BypassSave) context.SaveChanges();
                return new SaveSystemVariableResponse { Success = true };
            });
        }

        public SaveSystemVariablesResponse SaveSystemVariables(SaveSystemVariablesRequest request)
        {
            return Run(request, context =>
            {
                foreach (var variable in request.SystemVariables ?? new List<SystemVariablesInformation>())
                    SystemVariableStore(context, variable);
                SystemVariableStoreNumbers(context, request.Yards);
                // The customer counter is written on every call, stored with no yard, which is
                // where GetYardsAndVariables reads it, using whatever value the request carries.
                SystemVariableStoreNumber(context, null, NextNumberType.Customer, request.CurrentCustomerNumber);
                if (!request.BypassSave) context.SaveChanges();
                return new SaveSystemVariablesResponse { Success = true };
            });
        }

        public InsertSystemVariableResponse InsertSystemVariable(InsertSystemVariableRequest request)
        {
            return Run(request, context =>
            {
                var information = request.SystemVariablesInformation;
                if (information == null) return new InsertSystemVariableResponse { FailureInformation = "No system variable was sent" };
                // Checked here because SystemVariableStore would otherwise update the existing
                // variable of that type instead of failing.
                if (context.SystemVariables.Any(v => v.VariableType == information.VariableType))
                    return new InsertSystemVariableResponse { FailureInformation = "System variable " + (SystemVariableType)information.VariableType + " already exists" };
                SystemVariableStore(context, information);
                if (!request.BypassSave) context.SaveChanges();
                return new InsertSystemVariableResponse { Success = true };
            });
        }

        public SaveSystemNumbersResponse SaveSystemNumbers(SaveSystemNumbersRequest request)
        {
            return Run(request, context =>
            {
                if (request.NumberType == NextNumberType.None) return new SaveSystemNumbersResponse { FailureInformation = "No number type was given" };
                // A customer counter, or one with an empty yard id, is stored with no yard; for
                // example Customer with yard X still updates the shared customer counter.
                SystemVariableStoreNumber(context, request.NumberType == NextNumberType.Customer || request.YardId == Guid.Empty ? null : request.YardId, request.NumberType, request.NextNumber);
                if (!request.BypassSave) context.SaveChanges();
                return new SaveSystemNumbersResponse { Success = true };
            });
        }

        private static void SystemVariableStore(FenlaRaEntities context, SystemVariablesInformation information)
        {
            // Upsert keyed on VariableType: the sent Id is used only when a new row is created,
            // and then an empty Id is replaced by a fresh one.
            var variable = context.SystemVariables.FirstOrDefault(v => v.VariableType == information.VariableType);
            if (variable == null)
            {
                variable = new SystemVariable { Id = information.Id == Guid.Empty ? Guid.NewGuid() : information.Id, VariableType = information.VariableType };
                context.SystemVariables.Add(variable);
            }
            // An empty name falls back to the enum name of the type.
            variable.Name = string.IsNullOrEmpty(information.Name) ? ((SystemVariableType)information.VariableType).ToString() : information.Name;
            variable.Value = information.Value;
            variable.ModifiedByUserId = information.ModifiedByUserId;
            // LastModified is set to local server time on every store, even when the value is
            // unchanged.
            variable.LastModified = DateTime.Now;
        }

        private static void SystemVariableStoreNumbers(FenlaRaEntities context, List<YardsAndVariablesInformation> yards)
        {
            // Null yard or number lists are skipped and None entries are ignored, so partial
            // payloads are accepted.
            foreach (var yard in yards ?? new List<YardsAndVariablesInformation>())
                foreach (var number in yard.Numbers ?? new List<YardNumberInformation>())
                    if (number.NumberType != NextNumberType.None)
                        SystemVariableStoreNumber(context, yard.YardId, number.NumberType, number.NextNumber);
        }

        private static void SystemVariableStoreNumber(FenlaRaEntities context, Guid? yardId, NextNumberType numberType, long nextNumber)
        {
            var type = (int)numberType;
            // Entities added earlier in the same request are looked up in Local first, because a
            // database query does not see them before SaveChanges; without this, a yard listed
            // twice would get two counters of one type.
            var number = context.UniqueNumbers.Local.FirstOrDefault(n => n.NumberType == type && n.YardId == yardId)
                         ?? context.UniqueNumbers.FirstOrDefault(n => n.NumberType == type && n.YardId == yardId);
            if (number == null)
            {
                // Type stores the enum name alongside its integer value.
                number = new UniqueNumber { Id = Guid.NewGuid(), YardId = yardId, NumberType = type, Type = numberType.ToString() };
                context.UniqueNumbers.Add(number);
            }
            // The sent value replaces the stored one as is, whether it is higher or lower.
            number.NextNumber = nextNumber;
        }
        #endregion
    }
}
