/*
 * Coordinates edit sessions between the client and the back-office service and keeps
 * CurrentSessions in step with what the service grants or releases. Requests deriving from
 * SessionUpdateRequest are recognised through reflection. For these, GetIsSessionValid either
 * obtains a new session or asks the service whether the existing one still holds. ClearSession and
 * the Inactivate methods release whole sessions or single items. Every service call goes through a
 * private wrapper, and outcomes the user must act on are raised through static handlers that carry
 * view actions such as Close and Override.
 */
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes.Args;
using FenlaRa.Client.BackOffice.Wpf.Models.User;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information.Session;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Sessions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;

namespace FenlaRa.Client.BackOffice.Wpf.Classes.Sessions
{
    public class SessionHandler
    {
        /// <summary>
        /// When true, SessionCheck treats no request as session-bound, and ClearAllSessions returns
        /// true without calling the service.
        /// </summary>
        public bool SessionsOff = false;
        /// <summary>
        /// Raised by GetIsSessionValid after the service check, with the view action list passed as
        /// the sender argument and the service response in the args.
        /// </summary>
        public EventHandler<ValueArgs<GetIsSessionValidResponse>> OnIsSessionValidDetermined;
        public static EventHandler<InvalidSessionArgs> InvalidSessionHandler;
        public static EventHandler<InvalidSessionArgs> UnableToObtainSessionHandler;
        public static EventHandler<SessionErrorArgs> SessionHandlerError;

        public static AddSessionResponse AddNewSession(CurrentSession session)
        {
            // Only the session type and this machine's name are sent; none of the session's ids go
            // into the request.
            return AddSession(
                new AddSessionRequest
                {
                    CreatedByWorkstation = Environment.MachineName,
                    SessionType = (int)session.SessionType,
                });
        }
        public static bool InactivateSession(Guid modelId, Action<string> onError = null)
        {
            // Parent lookup is off, so only a session opened for this exact model is released,
            // never an ancestor's.
            var session = CurrentSessions.Instance.GetModelSession(modelId, false);
            if (session == null)
                return false;

            var request = new RemoveSessionRequest { SessionId = session.SessionId };
            var response = InactivateSession(request);

            // Without an onError callback, the local session is dropped and true is returned even
            // when the service reports failure. With one, the failure text is passed to it and the
            // local session is kept.
            if (response.Success || onError == null)
            {
                CurrentSessions.Instance.RemoveModelSession(modelId);
                return true;
            }
            onError.Invoke(response.FailureInformation);
            return false;
        }
        public static bool InactivateSessions(List<CurrentSession> sessions)
        {
            // Sessions are released from last to first. The first service failure stops the loop
            // and returns false, so later entries are already removed locally while earlier ones
            // stay registered.
            for (var x = sessions.Count - 1; x >= 0; x--)
            {
                var request = new RemoveSessionRequest { SessionId = sessions[x].SessionId };
                var response = InactivateSession(request);
                if (response.Success)
                    CurrentSessions.Instance.RemoveModelSession(sessions[x].ModelId);
                else
                    return false;
            }
            return true;
        }
        public static bool ObtainSession(SessionUpdateRequest request, Action closeAction, Action overrideAction = null, bool isSessionTakeover = false, Action<string> errorAction = null)
        {
            // First throws if the request carries no item ids, so callers must supply at least
            // one.
            var itemId = request.CurrentSession.ItemIds.First();
            var sessionType = (SessionType)request.CurrentSession.SessionType;
            var sessionItemType = (SessionItemType)request.SessionItemType;
            var currentSession = CurrentSessions.Instance.GetModelSession(request.CurrentSession.ModelId);
            if (currentSession == null)
                return false;

            // A session already added for this model or an ancestor only needs the item registered
            // on it; no new session is requested.
            if (currentSession.IsAdded)
                return ActivateSessionItem(currentSession.SessionId, itemId, sessionItemType);

            var sessionRequest = new GetNewSessionRequest
            {
                ItemId = itemId,
                SessionItemType = (int)sessionItemType,
                SessionType = (int)sessionType,
                IsSessionTakeover = isSessionTakeover,
                UserId = FenlaRaPrincipal.CurrentUserId,
                WorkstationName = Environment.MachineName
            };

            var response = GetNewSession(sessionRequest);
            if (!response.Success)
            {
                // A service failure goes to errorAction when one is given; otherwise
                // SessionHandlerError is raised with a single Close action that runs closeAction.
                if (errorAction != null)
                    errorAction(response.FailureInformation);
                else
                    SessionHandlerError(
                        null,
                        new SessionErrorArgs
                        {
                            ViewActions = new List<IViewAction>
                                        {
                                            new ViewAction(Helper.GetTextOptionsText(TextBindingName.Close), false, (action, o) => closeAction())
                                        }
                        });

                return false;
            }

            if (!response.WasSessionObtained || !response.SessionId.HasValue)
            {
                // UnableToObtainSessionHandler is the one raised, so it is the one checked.
                if (UnableToObtainSessionHandler != null)
                {
                    var viewActions = new List<IViewAction>();
                    // Override is offered only when an overrideAction exists and the response has
                    // no TimeUntilExpired. A Close action is always added and does nothing when
                    // closeAction is null.
                    if (overrideAction != null && response.TimeUntilExpired == null)
                        viewActions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.OVERRIDE), false, (action, o) => overrideAction()));

                    if (closeAction != null)
                        viewActions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Close), false, (action, o) => closeAction()));
                    else
                        viewActions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Close), false, (action, o) => { }));

                    UnableToObtainSessionHandler(
                        null,
                        new InvalidSessionArgs
                        {
                            CreatedByUser = response.CreatedByUser,
                            CreatedByWorkstation = response.CreatedByWorkstation,
                            DateLastActive = response.DateLastActive,
                            ExpirationDate = response.ExpirationDate,
                            IsSessionValid = false,
                            ViewActions = viewActions
                        });
                }
                return false;
            }
            // The granted id is stored on the shared local session, and GetIsSessionValid copies
            // it back into the request from there.
            currentSession.SessionId = response.SessionId.Value;
            return true;
        }
        public static bool ActivateSessionItem(Guid sessionId, Guid itemId, SessionItemType sessionItemType)
        {
            var addSessionRequest = new AddSessionItemRequest
            {
                SessionId = sessionId,
                ItemId = itemId,
                SessionItemType = (int)sessionItemType
            };

            var response = AddSessionItem(addSessionRequest);
            // When the service refuses the item, InvalidSessionHandler is told who holds the
            // session and from which workstation, and is given an Override action that does
            // nothing. The item is recorded locally only after the service accepts it.
            if (!response.WasItemAdded)
            {
                if (InvalidSessionHandler != null)
                    InvalidSessionHandler(
                        null,
                        new InvalidSessionArgs
                        {
                            CreatedByUser = response.CreatedByUser,
                            CreatedByWorkstation = response.CreatedByWorkstation,
                            DateLastActive = response.DateLastActive,
                            IsSessionValid = false,
                            ViewActions = new List<IViewAction>
                                            {
                                                new ViewAction(Helper.GetTextOptionsText(TextBindingName.OVERRIDE), false, (action, o) => {})
                                            }
                        });
                return false;
            }
            CurrentSessions.Instance.AddSessionItem(sessionId, itemId);
            return true;
        }
        public bool ClearSession(object result, bool bypassSessionCheck = false)
        {
            var resultObjectType = result.GetType();
            // True here means nothing needed clearing. Requests outside session handling, without
            // session information, with an empty session id, or of any type other than
            // Edit_Release all return true without a service call.
            if (!bypassSessionCheck && !SessionCheck(result))
                return true;

            // The CurrentSession property is read by reflection because result is typed only as
            // object.
            var request = resultObjectType.GetProperty("CurrentSession").GetValue(result, null) as CurrentSessionInformation;
            if (request == null)
                return true;
            if (request.SessionId == Guid.Empty)
                return true;
            if (request.SessionType != (int)SessionType.Edit_Release)
                return true;

            return InactivateSession(request.ModelId);
        }
        public bool ClearAllSessions(List<CurrentSession> sessions)
        {
            if (SessionsOff)
                return true;

            return InactivateSessions(sessions);
        }
        public bool ClearSessionItems(CurrentSessionInformation session, List<Guid> itemIds)
        {
            return InactivateSessionItems(session.ModelId, itemIds);
        }
        public static bool InactivateSessionItems(Guid modelId, List<Guid> itemIds)
        {
            // Parent lookup is on, so a child model's items are removed from the session its
            // ancestor holds.
            var currentSession = CurrentSessions.Instance.GetModelSession(modelId);

            var request = new RemoveSessionItemRequest
            {
                SessionId = currentSession.SessionId,
                ItemIds = itemIds
            };

            var response = RemoveSessionItem(request);
            if (!response.Success)
                return false;

            // RemoveSessionItems drops the whole local session once its item set is empty. The
            // null check below detects this and then releases the session on the service as well,
            // ignoring the result of that call.
            CurrentSessions.Instance.RemoveSessionItems(currentSession.SessionId, itemIds);

            if (CurrentSessions.Instance.GetModelSession(modelId) == null)
                InactivateSession(new RemoveSessionRequest { SessionId = currentSession.SessionId });

            return true;
        }
        public bool GetIsSessionValid(object result)
        {
            var resultObjectType = result.GetType();
            // Requests that are not subject to client-side session checks count as valid.
            if (!SessionCheck(result))
                return true;

            var request = resultObjectType.GetProperty("CurrentSession").GetValue(result, null) as CurrentSessionInformation;
            if (request == null)
                return false;
            // Missing session information or an empty item list is treated as invalid rather than
            // skipped.
            if (!request.ItemIds.Any())
                return false;

            var currentSession = CurrentSessions.Instance.GetModelSession(request.ModelId);
            if (currentSession == null)
                return false;
            // The request's session type is copied onto the shared local session before any
            // service call.
            currentSession.SessionType = (SessionType)request.SessionType;

            var updateRequest = result as SessionUpdateRequest;
            if (updateRequest == null)
                return false;

            // An empty session id means no session has been obtained yet. ObtainSession requests
            // one, and on success its id is written back into the request's session information,
            // so later checks go to the service instead.
            if (request.SessionId == Guid.Empty)
            {
                var response = ObtainSession(updateRequest, currentSession.CloseModel);
                if (response)
                    request.SessionId = currentSession.SessionId;
                return response;
            }

            var sessionCheck = new GetIsSessionValidRequest
            {
                CurrentSession = request,
                SessionItemType = updateRequest.SessionItemType
            };

            // With an existing id, the service decides validity; listeners are given a Close
            // action that closes the model.
            var outPut = GetIsSessionValid(sessionCheck);
            if (OnIsSessionValidDetermined != null)
                OnIsSessionValidDetermined(new List<IViewAction>
                            {
                                new ViewAction(Helper.GetTextOptionsText(TextBindingName.Close), false, (action, o) => currentSession.CloseModel() )
                            }, new ValueArgs<GetIsSessionValidResponse> { Value = outPut });

            return outPut.IsSessionValid;
        }

        public bool IsClientSessionBased(Type subClass)
        {
            // Walks the base-type chain comparing generic type definitions, so a class deriving
            // from SessionUpdateRequest<T> matches for any T. For class X :
            // SessionUpdateRequest<Y>, X itself fails, then its base SessionUpdateRequest<Y>
            // reduces to SessionUpdateRequest<> and the method returns true.
            while (subClass != typeof(Object) && subClass != null)
            {
                var current = subClass.IsGenericType ? subClass.GetGenericTypeDefinition() : subClass;
                if (typeof(SessionUpdateRequest<>) == current || typeof(SessionUpdateRequest) == current)
                    return true;
                subClass = subClass.BaseType;
            }
            return false;
        }
        public bool IsSessionBasedClientSide(object result)
        {
            var sessionUpdateRequest = result as SessionUpdateRequest;
            if (sessionUpdateRequest == null)
                return false;
            // Requests validated on the service side, or flagged to skip validation, are excluded
            // from client-side session checks.
            if (sessionUpdateRequest.IsServiceSideValidator || sessionUpdateRequest.SkipSessionValidation)
                return false;
            return true;
        }
        public bool SessionCheck(object result)
        {
            // All three conditions must hold for a request to go through client-side session
            // handling.
            return IsClientSessionBased(result.GetType()) && IsSessionBasedClientSide(result) && !SessionsOff; 
        }

        private static GetIsSessionValidResponse GetIsSessionValid(GetIsSessionValidRequest request)
        {
            // A response that is null after the cast is replaced by one from PopulateNullResponse,
            // so callers read Success and the other fields without null checks. The other service
            // wrappers below follow the same pattern.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetIsSessionValid(request)) as GetIsSessionValidResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetIsSessionValidResponse>();
            return response;
        }
        private static GetNewSessionResponse GetNewSession(GetNewSessionRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetNewSession(request)) as GetNewSessionResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetNewSessionResponse>();
            return response;
        }
        private static AddSessionResponse AddSession(AddSessionRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.AddSession(request)) as AddSessionResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<AddSessionResponse>();
            return response;
        }
        private static RemoveSessionResponse InactivateSession(RemoveSessionRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.RemoveSession(request)) as RemoveSessionResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<RemoveSessionResponse>();
            return response;
        }
        private static AddSessionItemResponse AddSessionItem(AddSessionItemRequest request)
        {
            var response =
                new ServiceHelper().Call<IBackOfficeService>(service => service.AddSessionItem(request)) as AddSessionItemResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<AddSessionItemResponse>();
            return response;
        }
        private static RemoveSessionItemResponse RemoveSessionItem(RemoveSessionItemRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.RemoveSessionItem(request)) as RemoveSessionItemResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<RemoveSessionItemResponse>();
            return response;
        }
    }
}
