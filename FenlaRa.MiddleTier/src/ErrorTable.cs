/*
 * Records one error message with the computer name, import source, date and a cleared flag.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class ErrorTable
    {
        public System.Guid Id { get; set; }
        public string ComputerName { get; set; }
        public string ImportSource { get; set; }
        public System.DateTime ErrorDate { get; set; }
        public string ErrorMessage { get; set; }
        /// <summary>
        /// IsCleared is a stored flag only.
        /// </summary>
        public bool IsCleared { get; set; }
    }
}
