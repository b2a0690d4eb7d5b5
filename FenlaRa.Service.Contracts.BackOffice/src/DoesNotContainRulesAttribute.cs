/*
 * Marker attribute with no data, so applying it records only its presence on the target.
 */
using System;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class DoesNotContainRulesAttribute : Attribute
    {
        public DoesNotContainRulesAttribute() { }
    }
}
