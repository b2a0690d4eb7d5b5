/*
 * Carries one translated text for a language and binding, with the binding code, its enum name as
 * a string, and the English text beside it.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class ApplicationTextTranslationInformation
    {
        /// <summary>
        /// Every member is required and no constructor sets defaults, so a string left unset goes
        /// out as null.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Guid LanguageId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid ApplicationBindingId { get; set; }

        [DataMember(IsRequired = true)]
        public string BindingCode { get; set; }

        [DataMember(IsRequired = true)]
        public string BindingCodeEnum { get; set; }

        [DataMember(IsRequired = true)]
        public string Text { get; set; }

        [DataMember(IsRequired = true)]
        public string EnglishTranslation { get; set; }
    }
}
