/*
 * Asks for one shortcut and its positions by ShortcutId. The empty constructor leaves ShortcutId
 * at the default Guid.Empty.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetShortcutAndPositionsRequest : BaseRequest
    {
        [DataMember( IsRequired = true )]
        public Guid ShortcutId
        {
            get;
            set;
        }

        public GetShortcutAndPositionsRequest()
        {

        }
    }
}
