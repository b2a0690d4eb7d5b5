/*
 * Points a weight record at its source by Guid and WeightLogReferenceType, starting as Guid.Empty
 * and NotSet until a caller assigns both.
 */
using FenlaRa.Service.Contracts.BackOffice;
using System;

namespace FenlaRa.Client.BackOffice.Wpf.Models.VirtualKeyboard
{
    public class WeightReferenceDataModel
    {
        public WeightReferenceDataModel()
        { 
            ReferenceId    = Guid.Empty;
            ReferenceType = WeightLogReferenceType.NotSet;
        }

        public Guid                   ReferenceId   { get; set; }
        public WeightLogReferenceType ReferenceType { get; set; }
    }
} 
