/*
 * Holds one form category entry for a selection list: each setter stores its value and raises a
 * change notification under its property's own name, and Text1 shows CodeValue as the item's text.
 */
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Service.Contracts.BackOffice;
using System;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Report
{
	public class CategoryViewModel : StandardViewModel
	{
		private FormCategoryType _category;
		private string _codeValue;
		private FormType _formType;
		private Guid _id;

		public FormCategoryType Category
		{

			get { return _category; }
			set
			{
				_category = value;
				NotifyChanged("Category");
			}
		}

		public string CodeValue
		{

			get { return _codeValue; }
			set
			{
				_codeValue = value;
				NotifyChanged("CodeValue");
			}
		}

		public FormType FormType
		{
			get { return _formType; }
			set
			{
				_formType = value;
				NotifyChanged("FormType");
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

		public bool IsFormType { get; set; }

		/// <summary>
		/// Read-only; it mirrors CodeValue in the standard view model's text slot.
		/// </summary>
		public override string Text1

		{
			get { return CodeValue; }
		}
	}
}
