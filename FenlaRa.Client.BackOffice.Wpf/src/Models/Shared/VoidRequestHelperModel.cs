/*
 * Holds the state of one void request: dialog texts, whether a reason is required, the reference
 * data, the final callback and the object that receives the reason.
 */
using System;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shared
{
	public class VoidRequestHelperModel
	{
        public string Disclaimer { get; set; }
        public string Label { get; set; }
        public string VoidFailed { get; set; }
        public bool ShouldForceVoidReason { get; set; }
		public VoidReferenceDataModel VoidReferenceDataModel { get; set; }
		public Action Action { get; set; }
		public object Object { get; set; }
	}
}
