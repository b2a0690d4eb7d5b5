/*
 * Event data carrying a collection of government report validation result models.
 */
using System;
using System.Collections.Generic;
using FenlaRa.Client.BackOffice.Wpf.Models.Validation.Model;

namespace FenlaRa.Client.BackOffice.Wpf.Classes.Args
{
    public class GovernmentReportValidationCompletedArgs : EventArgs
    {
        /// <summary>Initializes a new instance of the <see cref="GovernmentReportValidationCompletedArgs" /> class.</summary>
        public GovernmentReportValidationCompletedArgs()

        {
            // Starting with an empty list lets handlers enumerate or add results without a null
            // check; the public setter can still replace it, including with null.
            GovernmentReportValidationResultCollection = new List<GovernmentReportValidationResultModel>();
        }

        public ICollection<GovernmentReportValidationResultModel> GovernmentReportValidationResultCollection { get; set; }
    }
}
