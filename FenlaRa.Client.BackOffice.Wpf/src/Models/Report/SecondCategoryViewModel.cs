/*
 * Selectable list entry with a code, description and id; every setter stores its value and raises
 * a change notification under its property's name.
 */
using CODE.Framework.Wpf.Mvvm;
using System;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Report
{
	public class SecondCategoryViewModel : ViewModel
	{
		private string _codeValue;
		private string _description;
		private Guid _id;
		private bool _isSelected;

		public string CodeValue
		{
			get { return _codeValue; }
			set
			{
				_codeValue = value;
				NotifyChanged("CodeValue");
			}
		}

		/// <summary>
		/// Backed by _description but notified as ReportDescription, the name bindings must use.
		/// </summary>
		public string ReportDescription
		{
			get { return _description; }
			set
			{
				_description = value;
				NotifyChanged("ReportDescription");
			}
		}

		public Guid Id
		{
			get { return _id; }
			set
			{
				_id = value;
				NotifyChanged("Id");
			}
		}

		public bool IsSelected
		{
			get { return _isSelected; }
			set
			{
				_isSelected = value;
				NotifyChanged("IsSelected");
			}
		}
	}
}
