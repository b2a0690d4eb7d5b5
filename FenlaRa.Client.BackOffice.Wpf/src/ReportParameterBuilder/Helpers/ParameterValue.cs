/*
 * Reads and writes typed values on report parameter lists, and fills a parameter's
 * AvailableOptions from a collection. Each lookup takes the first parameter whose ParameterType
 * matches the control type. When none matches, getters return a fallback instead of throwing and
 * setters do nothing. The commands call GetEnum, GetDateTime and SetEnumValue to move values
 * between the parameter list and view model properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Helpers
{
    public static class ParameterValue
    {
        /// <summary>
        /// Converts the stored integer EnumValue to T. A non-enum T throws ArgumentException before
        /// any lookup, and a missing parameter returns default(T), the enum's zero value.
        /// </summary>
        public static T GetEnum<T>(IEnumerable<ReportParameterViewModel> parameters, ReportParameterControlTypes type) where T : struct, IConvertible
        {
            if (!typeof(T).IsEnum)
            {
                throw new ArgumentException("T must be an enumerated type");
            }

            var parameter = parameters.FirstOrDefault(model => model.ParameterType == type);

            if (parameter == null)
            {
                return default(T);
            }

            return (T)Enum.ToObject(typeof(T), parameter.EnumValue);
        }

        /// <summary>
        /// Same steps as the overload above, applied to ReportParameterInformation items.
        /// </summary>
        public static T GetEnum<T>(IEnumerable<ReportParameterInformation> parameters, ReportParameterControlTypes type) where T : struct, IConvertible
        {
            if (!typeof(T).IsEnum)
            {
                throw new ArgumentException("T must be an enumerated type");
            }

            var parameter = parameters.FirstOrDefault(model => model.ParameterType == type);

            if (parameter == null)
            {
                return default(T);
            }

            return (T)Enum.ToObject(typeof(T), parameter.EnumValue);
        }

        public static Guid GetGuidValue(IEnumerable<ReportParameterViewModel> parameters, ReportParameterControlTypes type)
        {
            var parameter = parameters.FirstOrDefault(model => model.ParameterType == type);

            // A missing parameter reads as Guid.Empty, so callers cannot tell it from a stored
            // empty Guid.
            return parameter == null ? Guid.Empty : parameter.GuidValue;
        }

        /// <summary>
        /// Writes only to the first match; with no match the value is dropped without notice.
        /// </summary>
        public static void SetGuidValue(IEnumerable<ReportParameterViewModel> parameters, ReportParameterControlTypes type, Guid value)
        {
            var parameter = parameters.FirstOrDefault(model => model.ParameterType == type);

            if (parameter != null)
            {
                parameter.GuidValue = value;
            }
        }

        /// <summary>
        /// Returns the first option's TextValue, and an existing parameter with an empty options
        /// list returns "All". A missing parameter, null options or a null first TextValue all fall
        /// through to an empty string.
        /// </summary>
        public static string GetFirstTextValue(IEnumerable<ReportParameterViewModel> parameters, ReportParameterControlTypes type)
        {
            var parameter = parameters.FirstOrDefault(t => t.ParameterType == type);
            if (parameter?.AvailableOptions != null)
            {
                if (parameter.AvailableOptions.Any())
                {
                    if (parameter.AvailableOptions[0].TextValue != null)
                    {
                        return parameter.AvailableOptions[0].TextValue;
                    }
                }
                else
                {
                    return "All";
                }
            }

            return string.Empty;
        }

        public static DateTime GetDateTime(IEnumerable<ReportParameterViewModel> parameters, ReportParameterControlTypes type)
        {
            var parameter = parameters.FirstOrDefault(model => model.ParameterType == type);

            // Falls back to the local current time, not a fixed date, when no parameter matches.
            return parameter != null ? parameter.DateValue : DateTime.Now;
        }

        /// <summary>
        /// Only a parameter named NumberOfCustomers is checked: text "12" comes back as "12", while
        /// "abc" or null comes back as "0". Any other parameter returns its TextValue as stored,
        /// and a missing one returns null.
        /// </summary>
        public static string GetText(IEnumerable<ReportParameterViewModel> parameters, ReportParameterControlTypes type)
        {
            var parameter = parameters.FirstOrDefault(model => model.ParameterType == type);
            int numberOfCustomers = 0;
            if (parameter != null && parameter.ParameterName == "NumberOfCustomers")
            {
                return int.TryParse(parameter.TextValue, out numberOfCustomers) ? parameter.TextValue : "0";
            }
            return parameter?.TextValue;
        }
        /// <summary>
        /// Extension that rewrites a NumberOfCustomers parameter's TextValue in place, replacing
        /// non-integer text with "0"; other parameters are left untouched.
        /// </summary>
        public static void SetText(this IEnumerable<ReportParameterViewModel> parameters, ReportParameterControlTypes type)
        {
            var parameter = parameters.FirstOrDefault(model => model.ParameterType == type);
            int numberOfCustomers = 0;
            if (parameter != null && parameter.ParameterName == "NumberOfCustomers")
            {
                parameter.TextValue = int.TryParse(parameter.TextValue, out numberOfCustomers) ? parameter.TextValue : "0";
            }
        }
        /// <summary>
        /// Extension that stores value as an int via Convert.ToInt32, so an enum member outside the
        /// int range throws OverflowException; a missing parameter is left as is.
        /// </summary>
        public static void SetEnumValue(this IEnumerable<ReportParameterViewModel> parameters, ReportParameterControlTypes type, Enum value)
        {
            var parameter = parameters.FirstOrDefault(model => model.ParameterType == type);

            if (parameter != null)
            {
                parameter.EnumValue = Convert.ToInt32(value);
            }
        }

        /// <summary>
        /// This Guid's based on a string type. So when we select something, the textValue will be the name of the thing, and the guid will be the id 
        /// </summary>
        public static void SetGuidAvailableOptions<T>(ICollection<T> collection, IEnumerable<ReportParameterViewModel> parameters, ReportParameterControlTypes type,
            string manyLabel, Func<dynamic, string> singleLabelFunc)
        {
            // A null collection or missing parameter returns before Clear, so existing options
            // stay; an empty collection clears them and adds nothing.
            var parameter = parameters.FirstOrDefault(t => t.ParameterType == type);
            if (collection == null || parameter == null)
            {
                return;
            }

            parameter.AvailableOptions.Clear();

            foreach (var value in collection)
            {
                // dynamic binds Id at run time, so an item type without an Id property throws
                // RuntimeBinderException mid-loop, after earlier options were already added.
                dynamic tmpValue = value;
                string tmp;
                try
                {
                    // The label is taken from the first item on every pass, and any exception from
                    // singleLabelFunc becomes an empty label.
                    tmp = singleLabelFunc(collection.First());
                }
                catch
                {
                    tmp = "";
                }



                // For three items, three options are added, each with its own Id but all labelled
                // manyLabel; a single item gets the singleLabelFunc text.
                var labelText = collection.Count > 1 ? manyLabel : tmp;
                parameter.AvailableOptions.Add(new ReportParameterOptionViewModel { GuidValue = tmpValue.Id, TextValue = labelText });
            }
        }


        /// <summary>
        /// This method is used for when one of our types of lists is an enum. Such as "By entry or paid date, or the AR service history enums".
        /// So here we don't have an id, we have a value. And we have the same question when setting it. is it a string or an Enum
        /// </summary>
        /// <typeparam name="T">some enum type</typeparam>
        public static void SetEnumAvailableOptions<T>(ICollection<T> collection, IEnumerable<ReportParameterViewModel> parameters, ReportParameterControlTypes type,
            string manyLabel, Func<dynamic, string> singleLabelFunc)
        {
            // Same flow as SetGuidAvailableOptions, but each option gets EnumValue from the item's
            // Value property instead of an Id.
            var parameter = parameters.FirstOrDefault(t => t.ParameterType == type);
            if (collection == null || parameter == null)
            {
                return;
            }

            parameter.AvailableOptions.Clear();

            foreach (var value in collection)
            {
                // Value is bound at run time, so an item without that property, or whose value
                // cannot be assigned to EnumValue, throws RuntimeBinderException.
                dynamic tmpValue = value;
                string tmp;
                try
                {
                    tmp = singleLabelFunc(collection.First());
                }
                catch
                {
                    tmp = "";
                }
                // With more than one item every option shares manyLabel; with one, it gets the
                // singleLabelFunc result, or an empty string if that threw.
                var labelText = collection.Count > 1 ? manyLabel : tmp;
                parameter.AvailableOptions.Add(new ReportParameterOptionViewModel() { EnumValue = tmpValue.Value, TextValue = labelText });
            }
        }
    }
}
