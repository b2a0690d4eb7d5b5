/*
 * Bundles the inputs for a scale reading in public fields rather than properties: the style, the
 * last option chosen, reference, ticket and truck weight data, a gross or quantity value, and a
 * camera callback. The constructor sets the style to Net and the value to zero, and leaves every
 * reference null, including OnPostCameraFire. Each reference must therefore be set or checked
 * before use.
 */
using FenlaRa.Client.BackOffice.Wpf.Classes.Args;
using FenlaRa.Client.BackOffice.Wpf.Models.Buy;
using FenlaRa.Service.Contracts.BackOffice;
using System;

namespace FenlaRa.Client.BackOffice.Wpf.Models.VirtualKeyboard
{
    public class ScaleParameters
    {
        public decimal                                                          GrossOrQuantityValue;
        public ScaleOptionDataViewModel                                         LastScaleSelected;
        public WeightReferenceDataModel                                         ReferenceData;
        public ScaleStyle                                                       ScaleStyle;
        public JpeggerCaptureDataModel                                          TicketData;
        public TruckWeightDataViewModel                                         TruckWeightData;
        public EventHandler<ValueArgs<JpeggerCameraCaptureInformation>>         OnPostCameraFire;

        public ScaleParameters()
        {
            ScaleStyle        = ScaleStyle.Net;
            LastScaleSelected = null;
            TicketData        = null;
            TruckWeightData   = null;
            GrossOrQuantityValue    = decimal.Zero;
            ReferenceData     = null;
        }
    }    
} 
