/*
 * Links one user to one position through their Guid keys, with virtual navigation properties to
 * both.
 */
using System;

namespace FenlaRa.MiddleTier
{
    public class UserAndPositionXLink
    {
        public Guid Id { get; set; }

        public Guid UserId { get; set; }

        public Guid PositionId { get; set; }

        public virtual Position Position { get; set; }

        public virtual User User { get; set; }
    }
}
