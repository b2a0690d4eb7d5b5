using System;
using System.Collections.Generic;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Report
{
    /// <summary>
    /// Class ReportViewModel.
    /// </summary>
    public class ReportViewModel : StandardViewModel
    {
        /// <summary>
        /// The _data member
        /// </summary>
        private string _dataMember;

        /// <summary>
        /// The _data source
        /// </summary>
        private string _dataSource;

        /// <summary>
        /// Holds the report definition text as stored; this class does not parse or check it.
        /// </summary>
        private string _definition;

        /// <summary>
        /// The _description
        /// </summary>
        private string _description;

        /// <summary>
        /// The _name
        /// </summary>
        private string _name;

        /// <summary>
        /// The _form type
        /// </summary>
        private FormType? _formType;

        /// <summary>
        /// The _id
        /// </summary>
        private Guid _id;

        /// <summary>
        /// The _last update
        /// </summary>
        private DateTime _lastUpdate;

        /// <summary>
        /// The _parameters id
        /// </summary>
        private Guid _parameters;

        /// <summary>
        /// The _report id
        /// </summary>
        private Guid _reportId;

        /// <summary>
        /// The _report name
        /// </summary>
        private string _reportName;

        /// <summary>
        /// The _type name
        /// </summary>
        private string _typeName = string.Empty;

        /// <summary>
        /// The _user created
        /// </summary>
        private bool _userCreated;

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportViewModel" /> class.
        /// </summary>
        public ReportViewModel()
        {
        }

        /// <summary>
        /// Category, FormParameterView, FormSetting and ParameterTypes are auto-properties, so
        /// assigning them raises no change notice and bound screens must be refreshed another way.
        /// </summary>
        public FormCategoryType Category { get; set; }

        /// <summary>
        /// Gets or sets the name of the data member.
        /// </summary>
        /// <value>The name of the data member.</value>
        public string DataMember
        {
            get
            {
                return _dataMember;
            }
            set
            {
                _dataMember = value;
                NotifyChanged("DataMember");
            }
        }

        /// <summary>
        /// Gets or sets the name of the data source.
        /// </summary>
        /// <value>The name of the data source.</value>
        public string DataSource
        {
            get
            {
                return _dataSource;
            }
            set
            {
                _dataSource = value;
                NotifyChanged("DataSource");
            }
        }

        public string Definition
        {
            get
            {
                return _definition;
            }
            set
            {
                _definition = value;
                NotifyChanged("Definition");
            }
        }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
                NotifyChanged("Description");
            }
        }

        /// <summary>
        /// Null until a caller assigns it; nothing in this class creates the parameter view.
        /// </summary>
        public FormCategoryParameterViewModel FormParameterView { get; set; }
        
        public FormSettingsModel FormSetting { get; set; }

        /// <summary>
        /// Gets or sets the type of the form.
        /// </summary>
        /// <value>The type of the form.</value>
        public FormType? FormType
        {
            get
            {
                return _formType;
            }
            // FormType is nullable, so null means no form type is chosen, which is distinct from
            // any enum member.
            set
            {
                _formType = value;
                NotifyChanged("FormType");
            }
        }

        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>The identifier.</value>
        public Guid Id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
                NotifyChanged("Id");
            }
        }

        /// <summary>
        /// Gets or sets the last update.
        /// </summary>
        /// <value>The last update.</value>
        public DateTime LastUpdate
        {
            get
            {
                return _lastUpdate;
            }
            set
            {
                _lastUpdate = value;
                NotifyChanged("LastUpdate");
            }
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
                NotifyChanged("Name");
            }
        }

        /// <summary>
        /// Gets or sets the parameters.
        /// </summary>
        /// <value>The parameters.</value>
        public Guid Parameters
        {
            get
            {
                return _parameters;
            }
            // Parameters holds a Guid that identifies a parameter set, not the parameters
            // themselves; Guid.Empty means none is linked.
            set
            {
                _parameters = value;
                NotifyChanged("Parameters");
            }
        }

        /// <summary>
        /// Null until assigned, since the constructor does not create the list; callers must check
        /// before enumerating.
        /// </summary>
        public List<FormParameterType> ParameterTypes { get; set; }

        /// <summary>
        /// Gets or sets the report identifier.
        /// </summary>
        /// <value>The report identifier.</value>
        public Guid ReportId
        {
            get
            {
                return _reportId;
            }
            set
            {
                _reportId = value;
                NotifyChanged("ReportId");
            }
        }

        /// <summary>
        /// Gets or sets the name of the report.
        /// </summary>
        /// <value>The name of the report.</value>
        public string ReportName
        {
            get
            {
                return _reportName;
            }
            set
            {
                _reportName = value;
                NotifyChanged("ReportName");
            }
        }

        /// <summary>
        /// Gets the text1.
        /// </summary>
        /// <value>The text1.</value>
        public override string Text1
        {
            get
            {
                // Falls back to Name when ReportName is null or empty, so the list shows Name for
                // a report with no report name. Neither name setter raises a notice for Text1, so
                // the shown text does not update on its own.
                return string.IsNullOrEmpty(ReportName) ? Name : ReportName;
            }
        }

        /// <summary>
        /// Gets the text2.
        /// </summary>
        /// <value>The text2.</value>
        public override string Text2
        {
            get
            {
                // Returns Description as is, so a report with no description shows an empty second
                // line; Description changes raise no notice for Text2.
                return Description;
            }
        }

        /// <summary>
        /// Gets or sets the type of the form type object.
        /// </summary>
        /// <value>The type of the object.</value>
        public string TypeName
        {
            // TypeName starts as an empty string rather than null, so callers can use string
            // operations on it before it is set.
            get
            {
                return _typeName;
            }
            set
            {
                _typeName = value;
                NotifyChanged("TypeName");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [user created].
        /// </summary>
        /// <value><c>true</c> if [user created]; otherwise, <c>false</c>.</value>
        public bool UserCreated
        {
            get
            {
                return _userCreated;
            }
            set
            {
                _userCreated = value;
                NotifyChanged("UserCreated");
            }
        }
    }
}
