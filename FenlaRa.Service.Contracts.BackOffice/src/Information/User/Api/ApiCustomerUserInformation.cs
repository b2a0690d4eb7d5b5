/*
 * Customer user account holding a login, contact details, a yard and a list of customer ids; with
 * no constructor, the list is null until assigned.
 */
using System;
using System.Collections.Generic;

namespace FenlaRa.Service.Contracts.BackOffice.Information.User.Api
{
    public class ApiCustomerUserInformation
    {
        public Guid Id { get; set; }
        public String Username { get; set; }
        public String Password { get; set; }
        public String FirstName { get; set; }
        public String LastName { get; set; }
        public String Email { get; set; }
        public Guid YardId { get; set; }
        public List<Guid> CustomerIdCollection { get; set; }
    }
}
