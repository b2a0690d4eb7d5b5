using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Media;
using System.Xml.Serialization;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using CODE.Framework.Wpf.Mvvm;

namespace FenlaRa.Client.BackOffice.Wpf.Classes {
    [Serializable]
    public class ViewModelLite : INotifyPropertyChanged, IDataErrorInfo {

        /// <summary>
        /// Holds one flag per public instance property name. True means that property's next error
        /// check returns no error and clears the flag, so a fresh form shows no errors before
        /// input.
        /// </summary>
        private ConcurrentDictionary<string, bool> _newpropRecord;

        [XmlIgnore]
        public EventHandler<AlertEventArgs> Alert { get; set; }

        [XmlIgnore]
        public bool BypassAlert { get; set; }

        public void SendAlert(AlertType alertType) {
            SendAlert(alertType, Guid.Empty);
        }

        [XmlIgnore]
        public bool IsDirty { get; set; }

        public void SendAlert(AlertType alertType, Guid refId)
        {

            // BypassAlert silences all alert overloads without detaching the handler.
            if (Alert != null && !BypassAlert)
            {
                Alert(this,
                    new AlertEventArgs { RefId = refId, AlertType = alertType });
            }
        }

        public void SendAlert(AlertType alertType, object refObj)
        {
            if (Alert != null && !BypassAlert)
            {
                Alert(this,
                    new AlertEventArgs { RefObj = refObj, AlertType = alertType });
            }
        }

        /// <summary>
        /// Occurs when the value of a <see cref="INotifyPropertyChanged.PropertyChanged"/> event has changed
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Notifies that a <see cref="INotifyPropertyChanged.PropertyChanged"/> event has been fired for a given property
        /// </summary>
        /// <param name="property">The property.</param>
        public void NotifyChanged(string property) {
            if (PropertyChanged != null) {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
                // IsDirty is set only when someone listens, so changes announced with no
                // subscriber leave it unchanged.
                IsDirty = true;
            }
        } 
        /// <summary>
        /// Notifies that a <see cref="INotifyPropertyChanged.PropertyChanged"/> event has been fired for each public property
        /// </summary>
        public void NotifyChanged() {
            // This includes every public property, such as IsDirty and Error, and marks the model
            // dirty when listened to.
            foreach (var prop in GetType().GetProperties()) {
                NotifyChanged(prop.Name);
            }
        }
        /// <summary>
        /// Notifies that a <see cref="INotifyPropertyChanged.PropertyChanged"/> event has been fired for a given property
        /// This version uses an expression to check the class to make sure the property exists and uses refactoring friendly code
        /// </summary>
        /// <typeparam name="T">The type of the T.</typeparam>
        /// <param name="propertyExpression">The property expression.</param>
        /// <exception cref="ArgumentException">'propertyExpression' should be a member expression</exception>
        public void NotifyChanged<T>(System.Linq.Expressions.Expression<Func<T>> propertyExpression) {
            if (!(propertyExpression.Body is System.Linq.Expressions.MemberExpression)) {
                throw new ArgumentException("'propertyExpression' should be a member expression");
            }
            var expression = propertyExpression.Body as System.Linq.Expressions.MemberExpression;
            NotifyChanged(expression.Member.Name);
        }
        /// <summary>
        /// Notifies that a <see cref="INotifyPropertyChanged.PropertyChanged"/> event has been fired for each of the given properties
        /// </summary>
        /// <typeparam name="T">The type of the T.</typeparam>
        /// <param name="propertyExpressions">The property expressions.</param>
        /// <exception cref="ArgumentException">'propertyExpression' should be a member expression</exception>
        public void NotifyChanged<T>(params System.Linq.Expressions.Expression<Func<T>>[] propertyExpressions) {
            foreach (var propertyExpression in propertyExpressions) {
                NotifyChanged(propertyExpression);
            }
        }

        /// <summary>
        /// Gets the brush used by the resource name
        /// </summary>
        /// <param name="resourceName">Name of the resource.</param>
        /// <returns>Brush.</returns>
        public Brush GetBrushFromResource(string resourceName) {
            // A missing resource, a missing Application or a non-brush resource all yield null.
            try {
                var resource = Application.Current.FindResource(resourceName);
                // ReSharper disable once PossibleNullReferenceException
                if (resource == null) {
                    return null;
                }
                var brush = resource as Brush;
                if (brush == null) {
                    return null;
                }
                // The clone is unfrozen and independent, so the caller can change it without
                // touching the shared resource.
                return brush.Clone();
            }
            catch (Exception) {
                return null;
            }
        } 



        /// <summary>
        /// Initializes a new instance of the <see cref="ViewModelLite" /> class.
        /// </summary>
        public ViewModelLite() {
            // GetType() returns the runtime derived type, so the derived class's properties are
            // included even though this runs in the base constructor.
            IEnumerable<string> properties = this.GetType()
                                        .GetProperties(
                                            BindingFlags.Instance | BindingFlags.Public)
                                        .Select(x => x.Name);

            _newpropRecord = new ConcurrentDictionary<string, bool>();
            foreach (var prop in properties)
            {
                // If a name appears twice, for example from a hidden property, the first entry is
                // kept instead of throwing.
                _newpropRecord.AddOrUpdate(prop, true, (key, oldValue) => oldValue); 
            }


            ShowErrorCommand = new
              ViewAction("Error Details", false, ShowErrorDetails);

        }
        [XmlIgnore]
        public ViewAction ShowErrorCommand { get; set; }
        private void ShowErrorDetails(IViewAction viewAction, object o) {
            var validationErrors = o as ReadOnlyCollection<System.Windows.Controls.ValidationError>;
            if (validationErrors == null) {
                return;
            }
            // Each message goes on its own line. Two errors "A" and "B" give "A\nB\n".
            var message = validationErrors.Aggregate(string.Empty,
                                                     (current, validationError) =>
                                                     current +
                                                     string.Format("{0}\n",
                                                                   validationError.
                                                                       ErrorContent));
            var title = "Input Error";
            Client.BackOffice.Wpf.Classes.Helpers.MessageBoxHelper.ShowError(message, title);

        }
        /// <summary>
        /// Always empty; errors are reported per property through the indexer.
        /// </summary>
        [XmlIgnore]
        public string Error { get { return string.Empty; } }

        [XmlIgnore]
        string IDataErrorInfo.this[string propertyName] {
            get { return GetValidationError(propertyName); }
        }
        protected virtual string GetValidationError(string propertyName) {
            string error = string.Empty;


            // The name must be one recorded at construction, or the dictionary indexer throws
            // KeyNotFoundException.
            if (_newpropRecord[propertyName] == true)
            {
                _newpropRecord[propertyName] = false; 
                return error; 
            }
            object propValue = GetType().GetProperty(propertyName).GetValue(this, null);

            var validationResults = new List<ValidationResult>();
            var result = new ValidationContext(this, null, null) { MemberName = propertyName };
            if (!Validator.TryValidateProperty(propValue, result, validationResults)) {
                // Only the first failing rule's message is shown for the field.
                error = validationResults.First().ErrorMessage;
            }
            return error;
        }
        public ValidationInformation Validate() {
            // Clears every suppression flag, so later field checks report their errors too.
            foreach (var key in _newpropRecord.Keys)
            {
                _newpropRecord[key] = false; 
            }

            ValidationContext validationContext = new ValidationContext(this, null, null);
            List<ValidationResult> validationResults = new List<ValidationResult>();
            // Passing true checks every validation attribute, not only Required.
            Boolean isValid = Validator.TryValidateObject(this, validationContext, validationResults, true);
            // Only failures that have a message and name members are re-announced. A member named
            // by several results is announced once per result.
            List<string> notify = validationResults
                .Where(result => !string.IsNullOrEmpty(result.ErrorMessage))
                .SelectMany(result => result.MemberNames).ToList();

            foreach (var break1 in notify) {

                // The change notice makes bindings query the error indexer again, which now shows
                // the error. It also sets IsDirty when listeners exist.
                NotifyChanged(break1);
            }
                



            return new ValidationInformation { IsValid = isValid, Results = validationResults };
        }


    }
}
