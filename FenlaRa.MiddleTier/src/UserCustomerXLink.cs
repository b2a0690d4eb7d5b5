/*
 * Links a user to a customer by Guid keys alone, with no navigation properties.
 */
using System;

namespace FenlaRa.MiddleTier
{
    public class UserCustomerXLink
    {
        public Guid Id { get; set; }

        public Guid UserId { get; set; }

        public Guid CustomerId { get; set; }
    }
}
