/*
 * Forms a chain of checks over a model of type T. Each handler runs its check and then calls
 * Passed or Failed, which either hands the same model to the next handler set by SetHandlers or
 * raises the passed or failed delegate. Model is stored on each HandleRequest call so that Passed
 * and Failed can forward it. The optional callbacks given to the constructor are reached through
 * OnPassedHandler and OnFailedHandler, which are public fields, so other subscribers can be added.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.Procedure
{
    using System;
    using FenlaRa.Service.Contracts.BackOffice;

    public abstract class HandlerBase<T>
    {
        public EventHandler<ProcedurePassedEventArgs> OnPassedHandler;
        public EventHandler<ProcedureFailedEventArgs> OnFailedHandler;

        public T Model { get; set; }
        public bool ContinueOnFail { get; set; }

        private readonly Action<object, ProcedurePassedEventArgs> _onPassed;
        private readonly Action<object, ProcedureFailedEventArgs> _onFailed;

        protected HandlerBase<T> Pass { get; private set; }
        protected HandlerBase<T> Fail { get; private set; }
        protected abstract ProcedureType ProcedureType { get; }

        public HandlerBase(Action<object, ProcedurePassedEventArgs> onPassed = null
            , Action<object, ProcedureFailedEventArgs> onFailed = null)
        {
            _onPassed = onPassed;
            _onFailed = onFailed;
            OnPassedHandler += OnPassed;
            OnFailedHandler += OnFailed;
        }

        public void SetHandlers(HandlerBase<T> pass, HandlerBase<T> fail)
        {
            Pass = pass;
            Fail = fail;
        }

        public virtual void HandleRequest(ProcedureType type, T model)
        {
            Model = model;
            // When this handler's ProcedureType lacks a flag of type, the request is forwarded to
            // Pass. Derived handlers still run their own check after this returns.
            if (!CanHandle(type) && Pass != null)
            {
                Pass.HandleRequest(type, model);
            }
        }

        /// <summary>
        /// Enum.HasFlag is true when every bit of type is also set in this handler's ProcedureType,
        /// so a zero-valued type always matches.
        /// </summary>
        protected virtual bool CanHandle(ProcedureType type)
        {
            return ProcedureType.HasFlag(type);
        }

        private void OnFailed(object sender, ProcedureFailedEventArgs args)
        {
            if (_onFailed != null)
            {
                _onFailed(sender, args);
            }
        }

        private void OnPassed(object sender, ProcedurePassedEventArgs args)
        {
            if (_onPassed != null)
            {
                _onPassed(sender, args);
            }
        }

        /// <summary>
        /// The passed delegate is raised only by a handler with no Pass successor, so in a chain
        /// only the last handler reports success.
        /// </summary>
        public void Passed(ProcedureType type, ProcedurePassedEventArgs args = null)
        {
            if (Pass != null)
            {
                Pass.HandleRequest(type, Model);
                return;
            }

            if (OnPassedHandler != null)
            {
                OnPassedHandler(this, args ?? new ProcedurePassedEventArgs());
            }
        }

        /// <summary>
        /// Unlike Passed, the failed delegate is raised at every failing handler. With
        /// ContinueOnFail false, the Fail handler runs first; with it true, Fail is skipped and the
        /// chain resumes at Pass.
        /// </summary>
        public void Failed(ProcedureType type, ProcedureFailedEventArgs args = null)
        {
            if (Fail != null && !ContinueOnFail)
            {
                Fail.HandleRequest(type, Model);
            }
            if (OnFailedHandler != null)
            {
                OnFailedHandler(this, args ?? new ProcedureFailedEventArgs());
            }

            if (ContinueOnFail && Pass != null)
            {
                Pass.HandleRequest(type, Model);
            }
        }
    }
}
