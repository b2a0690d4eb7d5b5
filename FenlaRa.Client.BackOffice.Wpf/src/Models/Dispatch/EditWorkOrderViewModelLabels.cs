/*
 * Supplies display labels for the edit work order view. Each read-only property looks up localized
 * text through Helper.GetTextOptionsText with a TextBindingName key. Some labels add punctuation
 * or join several lookups. Nothing is cached, so every read performs a fresh lookup. The class
 * raises no change notifications, so a bound label shows the text that was current when the
 * binding first read it.
 */
using System;

using System.ComponentModel;
using System.Runtime.CompilerServices;
using CODE.Framework.Core.Utilities;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;


namespace FenlaRa.Client.BackOffice.Wpf.Models.Dispatch
{
	/// <summary>
	/// Holds no state. Every property is a getter that builds its string from text lookups when it
	/// is read.
	/// </summary>
	public class EditWorkOrderViewModelLabels
	{
		public String AddressDisplay
		{
			get { return Helper.GetTextOptionsText(TextBindingName.Address); }
		}

		public String AgreementDisplay
		{
			get { return Helper.GetTextOptionsText(TextBindingName.Agreement); }
		}

		/// <summary>
		/// Joins three separate lookups, City, State and Zip, with ", " between them. For texts
		/// "City", "State" and "Zip" the result is "City, State, Zip".
		/// </summary>
		public String CityStateZipDisplay
		{
			get { return Helper.GetTextOptionsText(TextBindingName.City) + ", " + Helper.GetTextOptionsText(TextBindingName.State) + ", " + Helper.GetTextOptionsText(TextBindingName.Zip); } 
		}

		public String CommodityDisplay
		{
			get { return Helper.GetTextOptionsText(TextBindingName.Commodity); }
		}

		public String CompanyDisplay
		{
			get { return Helper.GetTextOptionsText(TextBindingName.Company); }
		}

		public String ContactDisplay
		{
			get { return Helper.GetTextOptionsText(TextBindingName.Contact); }
		}

		public String ContainerDisplay
		{
			get { return Helper.GetTextOptionsText(TextBindingName.Container); }
		}

		public String ContainerTypeDisplay
		{
			get { return Helper.GetTextOptionsText(TextBindingName.ContainerType); }
		}

		public String CreatedByDisplay
		{
			get { return Helper.GetTextOptionsText(TextBindingName.CreatedBy); }
		}

		public String CustomerDisplay
		{
			get { return Helper.GetTextOptionsText(TextBindingName.Customer); }
		}

		public String CustomerNameDisplay
		{
			get { return Helper.GetTextOptionsText(TextBindingName.CustomerName); }
		}

		public String DateCalledDisplay
		{
			get { return Helper.GetTextOptionsText(TextBindingName.DateCalled); }
		}

		public String DateCreatedDisplay
		{
			get { return Helper.GetTextOptionsText(TextBindingName.DateCreated); }
		}

		/// <summary>
		/// Appends a space and "#" to the looked-up text, so a text of "Day Interval" displays as
		/// "Day Interval #".
		/// </summary>
		public String DayIntervalDisplay
		{
			get { return Helper.GetTextOptionsText(TextBindingName.DayInterval) + " #"; }
		}

		public String DispatchDisplay
		{
			get { return Helper.GetTextOptionsText(TextBindingName.Dispatch); }
		}

		public String GeneralDisplay
		{
			get { return Helper.GetTextOptionsText(TextBindingName.General); }
		}

		public String InstructionsDisplay
		{
			get { return Helper.GetTextOptionsText(TextBindingName.Instructions); }
		}

		public String IsRecurringDisplay
		{
			get { return Helper.GetTextOptionsText(TextBindingName.IsRecurring); }
		}

		public String NameOfPersonCallingDisplay
		{
			get { return Helper.GetTextOptionsText(TextBindingName.NameOfPersonCalling); }
		}

		public String NotesDisplay
		{
			get { return Helper.GetTextOptionsText(TextBindingName.Notes); }
		}

		public String PhoneDisplay
		{
			get { return Helper.GetTextOptionsText(TextBindingName.Phone); }
		}

		public String PriorityDisplay
		{
			get { return Helper.GetTextOptionsText(TextBindingName.Priority); }
		}

		public String ReferenceNumberDisplay
		{
			get { return Helper.GetTextOptionsText(TextBindingName.ReferenceNumber); }
		}

		public String RequestedDateDisplay
		{
			get { return Helper.GetTextOptionsText(TextBindingName.RequestedDate); }
		}

		public String SelectYardDisplay
		{
			get { return Helper.GetTextOptionsText(TextBindingName.SelectYard); }
		}


		public String ShipmentDisplay
		{
			get { return Helper.GetTextOptionsText(TextBindingName.Shipment); }
		}

		public String SourceDisplay
		{
			get { return Helper.GetTextOptionsText(TextBindingName.Source); }
		}

		public String TaskDisplay
		{
			get { return Helper.GetTextOptionsText(TextBindingName.Task); }
		}

		public String TimeDisplay
		{
			get { return Helper.GetTextOptionsText(TextBindingName.Time); }
		}

		/// <summary>
		/// Adds the same " #" suffix as DayIntervalDisplay and WorkOrderNumberDisplay.
		/// </summary>
		public String UserNumberDisplay
		{
			get { return Helper.GetTextOptionsText(TextBindingName.UserNumber) + " #"; }
		}

		/// <summary>
		/// The view title comes from the EditWorkOrder key, not from a label key ending in Display
		/// like the other properties.
		/// </summary>
		public String ViewTitle
		{
			get { return Helper.GetTextOptionsText(TextBindingName.EditWorkOrder); }
		}

		public String WorkOrderNumberDisplay
		{
			get { return Helper.GetTextOptionsText(TextBindingName.WorkOrderNumber) + " #"; }
		}
		/// <summary>
		/// Appends ":" with no space, so a text of "Type" displays as "Type:".
		/// </summary>
		public String WorkOrderTypeDisplay
		{
			get { return Helper.GetTextOptionsText(TextBindingName.WorkOrderType)+":"; }
		}

	}

}
