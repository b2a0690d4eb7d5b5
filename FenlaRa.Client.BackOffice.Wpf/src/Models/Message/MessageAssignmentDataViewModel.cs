using System;
using CODE.Framework.Wpf.Mvvm;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Message
{
	/// <summary>
	/// Class MessageAssignmentDataViewModel.
	/// </summary>
	public class MessageAssignmentDataViewModel : ViewModel
	{
		private string _company;
		private Guid _customerId;
		private string _firstName;
		private Guid _id;
		private Boolean _isSelected;
		private string _lastName;
		private Guid _messageId;
		private Boolean _viewed;

		/// <summary>
		/// Initializes a new instance of the <see cref="MessageAssignmentDataViewModel"/> class.
		/// </summary>
		public MessageAssignmentDataViewModel()
		{
			// A fresh row gets its own new id while message and customer stay empty until the
			// caller fills them in, so rows built before saving never share an id.
			Id = Guid.NewGuid();
			MessageId = Guid.Empty;
			CustomerId = Guid.Empty;
			Viewed = false;
			// Names start empty rather than null so CustomerName and Text1 can test and join them
			// without null checks.
			Company = String.Empty;
			FirstName = String.Empty;
			LastName = String.Empty;
		}

		/// <summary>
		/// Gets or sets the company.
		/// </summary>
		/// <value>The company.</value>
		public string Company { get { return _company; } set { _company = value; NotifyChanged("Company"); } }

		/// <summary>
		/// Gets or sets the customer id.
		/// </summary>
		/// <value>The customer id.</value>
		public Guid CustomerId { get { return _customerId; } set { _customerId = value; NotifyChanged("CustomerId"); } }

		/// <summary>
		/// Gets the name of the customer.
		/// </summary>
		/// <value>The name of the customer.</value>
		public string CustomerName
		{
			// No change is raised for this computed value, so a binding to it is not refreshed
			// when FirstName or LastName changes later.
			get
			{
				// If either name is present both are joined, so only a last name "Smith" gives
				// "Smith, ", and only a first name "Ann" gives ", Ann".
				if (!String.IsNullOrEmpty(FirstName) || !String.IsNullOrEmpty(LastName))
					return LastName + ", " + FirstName;
				return String.Empty;
			}
		}

		/// <summary>
		/// Gets or sets the first name.
		/// </summary>
		/// <value>The first name.</value>
		public string FirstName { get { return _firstName; } set { _firstName = value; NotifyChanged("FirstName"); } }

		/// <summary>
		/// Gets or sets the id.
		/// </summary>
		/// <value>The id.</value>
		public Guid Id { get { return _id; } set { _id = value; NotifyChanged("Id"); } }

		/// <summary>
		/// Gets or sets a value indicating whether this instance is selected.
		/// </summary>
		/// <value><c>true</c> if this instance is selected; otherwise, <c>false</c>.</value>
		public Boolean IsSelected
		{
			get { return _isSelected; }
			set
			{
				// Setting the same value again raises no change notification, unlike the other
				// setters, which always notify.
				if (_isSelected == value)
				{
					return;
				}
				_isSelected = value;
				NotifyChanged("IsSelected");
			}
		}

		/// <summary>
		/// Gets or sets the last name.
		/// </summary>
		/// <value>The last name.</value>
		public string LastName { get { return _lastName; } set { _lastName = value; NotifyChanged("LastName"); } }

		/// <summary>
		/// Gets or sets the message id.
		/// </summary>
		/// <value>The message id.</value>
		public Guid MessageId { get { return _messageId; } set { _messageId = value; NotifyChanged("MessageId"); } }

		/// <summary>
		/// Gets the text1.
		/// </summary>
		/// <value>The text1.</value>
		public string Text1 { get { if (!string.IsNullOrEmpty(Company)) return Company; return CustomerName; } }

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="MessageAssignmentDataViewModel"/> is viewed.
		/// </summary>
		/// <value><c>true</c> if viewed; otherwise, <c>false</c>.</value>
		public Boolean Viewed { get { return _viewed; } set { _viewed = value; NotifyChanged("Viewed"); } }
	}
}
