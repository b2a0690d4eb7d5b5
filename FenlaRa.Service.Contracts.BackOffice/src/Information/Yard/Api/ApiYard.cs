/*
 * Plain yard record with identity, name, address and division; it carries no serialization
 * attributes.
 */
using System;

namespace FenlaRa.Service.Contracts.BackOffice.Information.Yard.Api
{
    public class ApiYard
    {
        /// <summary>
        /// Strings start empty and Id is set to Guid.Empty; DefaultCurrencyId is not assigned here,
        /// so it also holds Guid.Empty.
        /// </summary>
        public ApiYard()
        {
            Id = Guid.Empty;
            Name = String.Empty;
            Address1 = String.Empty;
            Address2 = String.Empty;
            City = String.Empty;
            State = String.Empty;
            Division = String.Empty;
        }
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Division { get; set; }
        public Guid DefaultCurrencyId { get; set; }
    }
}
