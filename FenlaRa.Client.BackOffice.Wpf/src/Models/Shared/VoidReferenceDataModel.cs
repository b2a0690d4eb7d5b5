/*
 * Describes the record being voided; the void reason view maps ReferenceType to a reason list and
 * shows ReferenceDisplay in its title.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shared
{
    public class VoidReferenceDataModel
    {
        #region Constructors
        public VoidReferenceDataModel()
        {
            Id = Guid.Empty;
            ReferenceNumber = string.Empty;
            ReferenceType = VoidType.Unknown;
        }
        #endregion

        #region Simple Properties

        public Guid Id { get; set; }
        public string ReferenceNumber { get; set; }
        public VoidType ReferenceType { get; set; }
        public RoleType? RoleIdentifier { get; set; }
        /// <summary>
        /// Joins the enum name, a colon and the number: Receipt with "1042" gives "Receipt:1042".
        /// </summary>
        public string ReferenceDisplay { get { return ReferenceType + ":" + ReferenceNumber; } }
        #endregion
    }
}
