/*
 * Treats Guid.Empty and a missing nullable Guid as the same. ToGuidSafe turns null into
 * Guid.Empty. IsValid is true only for a present, non-empty value.
 */
using System;
namespace FenlaRa.Client.Helpers.Extensions
{
    public static class GuidExtensions
    {
        public static Guid ToGuidSafe(this Guid? from)
        {
            if (!from.HasValue)
            {
                return Guid.Empty;
            }

            return from.Value;
        }

        public static bool IsValid(this Guid? value)
        {
            return value.HasValue && value.Value != Guid.Empty;
        }

        public static bool IsValid(this Guid value)
        {
            return value != Guid.Empty;
        }
    }
}
