/*
 * Routes service calls written as lambdas of the form service => service.Method(request) through
 * the service client. Call extracts the request from the expression and fills blank identity
 * fields. It then validates the session, converts request DateTime values from local time to UTC,
 * invokes the same method on the client's service by reflection, clears the session on success,
 * and converts response dates back to local time. Failures come back as unsuccessful responses of
 * the method's declared return type instead of exceptions. The invalid-session action list is an
 * instance field, overwritten by each Call and read by the session callback.
 */
using CODE.Framework.Core.Utilities;
using CODE.Framework.Services.Client;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes.Args;
using FenlaRa.Client.BackOffice.Wpf.Classes.Sessions;
using FenlaRa.Client.BackOffice.Wpf.Models.User;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Sessions;
using FenlaRa.Service.Contracts.Security;
using FenlaRa.SqLite.Helpers;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    public class ServiceHelper
    {
        #region Constant Data
        /// <summary>
        /// Identity values refreshed by GetDelegate on every call and used to fill blank request
        /// fields.
        /// </summary>
        private static Guid _userId;
        private static string _username;
        private static string _workstation;
        #endregion

        #region Variable Declarations
        /// <summary>
        /// Set by each Call and read by OnIsSessionValidDetermined, which creates the list if none
        /// was supplied and appends to it.
        /// </summary>
        private List<IViewAction> _invalidSessionActions;
        /// <summary>
        /// Static, so a single subscriber receives invalid-session notifications from every
        /// ServiceHelper instance.
        /// </summary>
        public static EventHandler<InvalidSessionArgs> InvalidSessionHandler;
        #endregion

        #region Methods
        /// <summary>
        /// The expression body must be a method call whose first argument yields the request; only
        /// that argument is forwarded. If the body is not a method call, nothing is invoked and a
        /// fresh BaseResponse is returned unchanged.
        /// </summary>
        public BaseResponse Call<TService>(Expression<Func<TService, BaseResponse>> expression, bool bypassDateConversion = false, List<IViewAction> invalidSessionActions = null) where TService : class
        {
            var response = new BaseResponse();
            _invalidSessionActions = invalidSessionActions;
            var methodCall = expression.Body as MethodCallExpression;
            try
            {
                if (methodCall != null)
                {
                    var argument = GetArgument(methodCall);
                    if (argument == null) throw new Exception("Unable to process parameter: No parameter found");
                    var func = GetDelegate(argument);
                    // Evaluates the argument expression to obtain the request object itself, whose
                    // identity fields GetDelegate has already filled.
                    var result = func.DynamicInvoke();
                    if (result == null) throw new Exception("Unable to process parameter: Null result returned");

                    // The word 'Suppress' in this message makes the catch below set
                    // SuppressMessage.
                    if (!ValidateSession(result)) throw new Exception("Session is invalid. Suppress");

                    // Converts the request's DateTime properties to UTC in place before sending;
                    // bypassDateConversion skips both this step and the reverse conversion on the
                    // response.
                    if (!bypassDateConversion)
                        ProcessType(result, true);
                    ServiceClient.Call<TService>(service =>
                    {
                        // Invokes the interface method named in the lambda on the client's service
                        // instance, passing the evaluated request; a result that is not a
                        // BaseResponse leaves response null.
                        var m = methodCall.Method.Invoke(service, new[] { result });
                        response = m as BaseResponse;
                    });
                    if (response.Success)
                        ClearSession(result);
                    if (!bypassDateConversion)
                        ProcessType(response, false);
                }
            }
            catch (Exception exception)
            {
                LoggingMediator.Log(exception, LogEventType.Exception);
                if (methodCall != null)
                {
                    // Creates an empty instance of the called method's declared return type, so
                    // callers that cast to a specific response type still receive an object.
                    // SuppressMessage is set when the message contains 'suppress' in any letter
                    // case, as with the invalid-session exception above.
                    response = Activator.CreateInstance(methodCall.Method.ReturnType) as BaseResponse;
                    if (response != null)
                    {
                        response.Success = false;
                        response.FailureInformation = exception.Message;
                        response.SuppressMessage = exception.Message.ToLowerInvariant().Contains("suppress");
                    }
                }
            }
            return response;
        }

        public BaseResponse Call(Expression<Func<IBackOfficeService, BaseResponse>> expression, bool bypassDateConversion = false, List<IViewAction> invalidSessionActions = null)
        {
            return Call<IBackOfficeService>(expression, bypassDateConversion, invalidSessionActions);
        }

        public BaseResponse Call(Expression<Func<ISecurityService, BaseResponse>> expression, bool bypassDateConversion = false, List<IViewAction> invalidSessionActions = null)
        {
            return Call<ISecurityService>(expression, bypassDateConversion, invalidSessionActions);
        }

        public TResponse Call<TService, TResponse>(Expression<Func<TService, BaseResponse>> expression, bool bypassDateConversion = false, List<IViewAction> invalidSessionActions = null) where TService : class where TResponse : BaseResponse
        {
            // Casts with 'as', so a response of another type comes back as null.
            return Call<TService>(expression, bypassDateConversion, invalidSessionActions) as TResponse;
        }

        private void ClearSession(object result)
        {
            // Does nothing when sessions are off. Otherwise it asks SessionHandler to clear the
            // session tied to this request, with the invalid-session callback attached.
            var sessionHandler = new SessionHandler();
            if (sessionHandler.SessionsOff)
                return;
            sessionHandler.OnIsSessionValidDetermined += OnIsSessionValidDetermined;
            sessionHandler.ClearSession(result, false);
        }

        private bool ValidateSession(object result)
        {
            // Returns true when sessions are off, when SessionCheck reports that the request needs
            // no check, or when the session is valid. Only a checked request with an invalid
            // session returns false.
            var sessionHandler = new SessionHandler();
            if (sessionHandler.SessionsOff)
                return true;
            sessionHandler.OnIsSessionValidDetermined += OnIsSessionValidDetermined;
            return !sessionHandler.SessionCheck(result) || sessionHandler.GetIsSessionValid(result);
        }

        private void OnIsSessionValidDetermined(object sender, ValueArgs<GetIsSessionValidResponse> args)
        {
            // Valid sessions are ignored. For an invalid one, the sender is used as the action
            // list when Call supplied none, and a view action with the LabelValidSession text is
            // added. InvalidSessionHandler is then raised with the session's creator, workstation
            // and last activity.
            if (args.Value.IsSessionValid)
                return;
            var actions = sender as List<IViewAction>;
            if (_invalidSessionActions == null)
                _invalidSessionActions = actions ?? new List<IViewAction>();
            _invalidSessionActions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.LabelValidSession), false));
            if (InvalidSessionHandler != null)
            {
                InvalidSessionHandler(
                    this,
                    new InvalidSessionArgs()
                    {
                        IsSessionValid = false,
                        CreatedByUser = args.Value.CreatedByUser,
                        CreatedByWorkstation = args.Value.CreatedByWorkstation,
                        DateLastActive = args.Value.DateLastActive,
                        ViewActions = _invalidSessionActions
                    });
            }
        }

        private static Expression GetArgument(MethodCallExpression methodCall)
        {
            // Returns null for a parameterless method, which Call turns into an error.
            return methodCall.Arguments.Count > 0 ? methodCall.Arguments[0] : null;
        }

        private static object GetConvertedTime(object obj, bool isConvertToUtc)
        {
            // Round-trips the value through its string form; text that fails to parse returns
            // null, so the property stays unchanged. For example, 14:00 local in a zone two hours
            // ahead of UTC becomes 12:00 when converting to UTC, and 12:00 becomes 14:00 in the
            // other direction.
            DateTime dateTime;
            if (!DateTime.TryParse(obj.ToString(), out dateTime))
                return null;
            var zone = TimeZoneInfo.Local;
            return isConvertToUtc ? TimeZoneInfo.ConvertTimeToUtc(dateTime, zone) : TimeZoneInfo.ConvertTimeFromUtc(dateTime, zone);
        }

        private static Delegate GetDelegate(Expression argument)
        {
            // Blank identity fields are filled only when the argument reads a captured field, as
            // happens with a local variable used inside the lambda. Guid fields are replaced when
            // they equal Guid.Empty, and string fields only when exactly empty, so null strings
            // stay null. For other argument shapes, such as a request built inline, the checks
            // throw and the catch skips filling, but the argument is still compiled into a
            // parameterless delegate.
            try
            {
                _userId = FenlaRaPrincipal.CurrentUserId;
                _username = FenlaRaPrincipal.CurrentUserName;
                _workstation = Environment.MachineName;
                var member = argument as MemberExpression;
                if (!(argument is MemberExpression))
                    throw new Exception("Unable to process member: No member found");
                var fieldInfo = member.Member as FieldInfo;
                if (fieldInfo == null) throw new Exception("Unable to process field info: No field info found");
                var constant = member.Expression as ConstantExpression;
                if (constant == null) throw new Exception("Unable to process expression: No expression found");
                var baseRequest = fieldInfo.GetValue(constant.Value) as BaseRequest;
                if (baseRequest != null)
                {
                    baseRequest.UserId = baseRequest.UserId == Guid.Empty ? _userId : baseRequest.UserId;
                    baseRequest.CurrentUserId = baseRequest.CurrentUserId == Guid.Empty ? _userId : baseRequest.CurrentUserId;
                    baseRequest.CreatedByUserId = baseRequest.CreatedByUserId == Guid.Empty ? _userId : baseRequest.CreatedByUserId;
                    baseRequest.VoidedByUserId = baseRequest.VoidedByUserId == Guid.Empty ? _userId : baseRequest.VoidedByUserId;
                    baseRequest.UserName = baseRequest.UserName == string.Empty ? _username : baseRequest.UserName;
                    baseRequest.Workstation = baseRequest.Workstation == string.Empty ? _workstation : baseRequest.Workstation;
                    baseRequest.MachineName = baseRequest.MachineName == string.Empty ? _workstation : baseRequest.MachineName;
                }
                return Expression.Lambda(argument).Compile();
            }
            catch (Exception)
            {
                return Expression.Lambda(argument).Compile();
            }
        }

        public static T PopulateNullResponse<T>() where T : BaseResponse
        {
            // Requires a parameterless constructor on T; the result is marked failed and carries
            // the no-results text.
            var response = Activator.CreateInstance<T>();
            response.Success = false;
            response.FailureInformation = Helper.GetTextOptionsText(TextBindingName.ValueNoResults);
            return response;
        }

        public static void ProcessType(object obj, bool isConvertTo)
        {
            // Walks the properties reported by TypeHelper. Generic-list properties go to
            // ProcessList and all others to ProcessProperty; only a non-null result, which is
            // always a converted DateTime, is written back. isConvertTo true means local to UTC,
            // false means UTC to local.
            if (obj == null)
                return;
            foreach (var property in TypeHelper.GetPropertyInformation(obj.GetType()))
            {
                var type = TypeHelper.GetType(property.PropertyType);
                if (TypeHelper.IsGenericList(type))
                {
                    ProcessList(obj, type, isConvertTo);
                    continue;
                }
                var value = ProcessProperty(property.GetValue(obj, null), isConvertTo);
                if (value != null)
                    property.SetValue(obj, value, null);
            }
        }

        private static void ProcessList(object obj, Type type, bool isConvertTo)
        {
            // Does nothing unless obj is an IList and the type belongs to a FenlaRa namespace;
            // otherwise each item is processed in place.
            var list = obj as IList;
            if (list == null || !TypeHelper.TypeContainsCustomNamespace(type, "FenlaRa")) return;
            foreach (var item in list)
            {
                ProcessType(item, isConvertTo);
            }
        }

        private static object ProcessProperty(object obj, bool isConvertTo)
        {
            // FenlaRa-namespace values are processed recursively in place and return null, so the
            // owning property is not reassigned. DateTime values return their converted value, and
            // anything else returns null.
            if (obj == null) return null;
            var type = TypeHelper.GetType(obj.GetType());
            if (TypeHelper.TypeContainsCustomNamespace(type, "FenlaRa"))
            {
                if (TypeHelper.IsGenericList(obj.GetType()))
                    ProcessList(obj, type, isConvertTo);
                else if (TypeHelper.IsArray(obj.GetType()))
                    ProcessArray(obj, type, isConvertTo);
                else
                    ProcessType(obj, isConvertTo);
            }
            if (type == typeof(DateTime))
                return GetConvertedTime(obj, isConvertTo);
            return null;
        }

        private static void ProcessArray(object obj, Type type, bool isConvertTo)
        {
            // Array counterpart of ProcessList, with the same namespace check.
            var array = obj as Array;
            if (array == null || !TypeHelper.TypeContainsCustomNamespace(type, "FenlaRa")) return;
            foreach (var item in array)
            {
                ProcessType(item, isConvertTo);
            }
        }
        #endregion
    }
}
