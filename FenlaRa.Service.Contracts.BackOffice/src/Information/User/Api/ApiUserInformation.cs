/*
 * User account with login and contact fields plus the name, phone and address of a yard, all as
 * strings; no constructor sets them, so every string is null on a new instance.
 */
using System;

namespace FenlaRa.Service.Contracts.BackOffice.Information.User.Api
{
    public class ApiUserInformation
    {
        public Guid Id { get; set; }
        public String Username { get; set; }
        public String Password { get; set; }
        public String FirstName { get; set; }
        public String LastName { get; set; }
        public String Email { get; set; }
        public String YardName { get; set; }
        public String YardPhone { get; set; }
        public String YardAddress1 { get; set; }
        public String YardAddress2 { get; set; }
        public String YardCity { get; set; }
        public String YardState { get; set; }
        public String YardZip { get; set; }
    }
}
