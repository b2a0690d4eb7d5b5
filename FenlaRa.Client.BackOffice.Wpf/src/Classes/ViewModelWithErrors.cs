/*
 * Base view model that supplies IDataErrorInfo validation from data-annotation attributes, plus a
 * command that shows binding validation errors in a message box. The constructor marks every
 * public instance property as new in _newpropRecord. The first time WPF asks for a property's
 * error, that mark is cleared and no error is reported, so untouched fields do not appear invalid
 * on first display. Validate clears all the marks, checks the whole object and raises change
 * notification for each failing member, so bindings ask for their errors again.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    public class ViewModelWithErrors : ViewModel, IDataErrorInfo
    {
        /// <summary>
        /// Per-property flag that stays true until that property's error is requested once or
        /// Validate runs.
        /// </summary>
        private ConcurrentDictionary<string, bool> _newpropRecord;
         
        public ViewModelWithErrors()
        {
            var propNames = GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public).Select(x => x.Name);
            _newpropRecord = new ConcurrentDictionary<string, bool>();
            foreach (var propName in propNames)
            {
                    // AddOrUpdate keeps any existing value, so a name returned twice does not
                    // reset its flag.
                    _newpropRecord.AddOrUpdate(propName, true, (key, oldValue) => oldValue);
            }
            ShowErrorCommand = new ViewAction("Error Details", false, (a, o) => ShowErrorDetails(a, o));
        }

        [XmlIgnore]
        public ViewAction ShowErrorCommand { get; set; }

        private void ShowErrorDetails(IViewAction viewAction, object o)
        {
            var collection = o as ReadOnlyCollection<ValidationError>;
            if (collection == null)
            {
                return;
            }

            // Appends each error's content followed by a newline; for example, errors "Required"
            // and "Too long" give "Required\nToo long\n".
            var body = collection.Aggregate(string.Empty,
                (current, validationError) => current + string.Format("{0}\n", validationError.ErrorContent));
            var cap = "Input Error";
            MessageBoxHelper.ShowError(body, cap);
        }

        [XmlIgnore]
        public string Error
        {
            get
            {
                string result = string.Empty;

                return result;
            }
        }

        [XmlIgnore]
        string IDataErrorInfo.this[string propertyName]
        {
            get
            {
                return GetValidationError(propertyName);
            }
        }

        protected virtual string GetValidationError(string propertyName)
        {
            string error = string.Empty;
            // For example, a field bound at load gets an empty string on its first request, and
            // from the second request on it is actually validated.
            if (_newpropRecord[propertyName])
            {
                _newpropRecord[propertyName] = false;
                return error;
            }
            var pi = this.GetType().GetProperty(propertyName);
            var value = pi.GetValue(this, null);
            var results = new List<System.ComponentModel.DataAnnotations.ValidationResult>();
            // MemberName tells the validator which property's attributes to apply; only the first
            // failing message is returned.
            var context = new ValidationContext(this, null, null) { MemberName = propertyName };
            if (!Validator.TryValidateProperty(value, context, results))
            {
                error = results.First().ErrorMessage;
            }
            return error;
        }

        public ValidationInformation Validate()
        {
            foreach (var key in _newpropRecord.Keys)
            {
                _newpropRecord[key] = false;
            }
            var context = new ValidationContext(this, null, null);
            var validationResults = new List<System.ComponentModel.DataAnnotations.ValidationResult>();
            // The final true makes the validator check all attributes, not only Required.
            var result = Validator.TryValidateObject(this, context, validationResults, true);

            // Only results that carry a message are used, and a result naming several members
            // notifies each of them, so WPF re-reads their errors through the indexer.
            var namesToNotify = validationResults.Where(result1 => !string.IsNullOrEmpty(result1.ErrorMessage)).SelectMany(result1 => result1.MemberNames);
            foreach (var name in namesToNotify)
            {
                NotifyChanged(name);
            }
            return new ValidationInformation{IsValid = result, Results = validationResults};
        }
    }
}
