namespace FenlaRa.Service.Contracts.BackOffice.Information.Shared
{
    using System;
    using RequestAndResponse;

    /// <summary>
    /// The asynchronous process information.
    /// </summary>
    public class AsyncProcessInformation
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AsyncProcessInformation"/> class.
        /// </summary>
        /// <param name="asyncAction">the asynchronous action.</param>
        /// <param name="onCompleteAction">the on complete action.</param>
        /// <param name="onFailureAction">the on failure action.</param>
        /// <param name="continueOnError">if set to <c>true</c> [continue on error].</param>
        public AsyncProcessInformation(Func<BaseResponse> asyncAction, Action<BaseResponse> onCompleteAction, Action<BaseResponse> onFailureAction = null, bool continueOnError = false)
        {
            // This overload fills only OnCompleteAction and leaves OnCompleteActionWithCallback
            // null, so a runner must check which of the two completion handlers is set.
            // OnFailureAction may be null when no failure handler is passed.
            this.AsyncAction = asyncAction;
            this.OnCompleteAction = onCompleteAction;
            this.OnFailureAction = onFailureAction;
            this.ContinueOnError = continueOnError;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AsyncProcessInformation"/> class.
        /// </summary>
        /// <param name="asyncAction">the asynchronous action.</param>
        /// <param name="onCompleteAction">the on complete action.</param>
        /// <param name="onFailureAction">the on failure action.</param>
        /// <param name="continueOnError">if set to <c>true</c> [continue on error].</param>
        public AsyncProcessInformation(Func<BaseResponse> asyncAction, Action<BaseResponse, Action> onCompleteAction, Action<BaseResponse> onFailureAction = null, bool continueOnError = false)
        {
            // This overload fills only OnCompleteActionWithCallback and leaves OnCompleteAction
            // null. The extra Action argument lets the handler tell the runner when it has
            // finished, so completion can itself be asynchronous.
            this.AsyncAction = asyncAction;
            this.OnCompleteActionWithCallback = onCompleteAction;
            this.OnFailureAction = onFailureAction;
            // ContinueOnError defaults to false in both overloads, so a caller has to opt in
            // explicitly.
            this.ContinueOnError = continueOnError;
        }

        /// <summary>
        /// Initializes a new instance with only the asynchronous action; no completion or failure
        /// handler is set.
        /// </summary>
        /// <param name="asyncAction">the asynchronous action.</param>
        public AsyncProcessInformation(Func<BaseResponse> asyncAction)
        {
            this.AsyncAction = asyncAction;
        }

        /// <summary>
        /// Gets or sets the asynchronous action.
        /// </summary>
        /// <value>
        /// The asynchronous action.
        /// </value>
        public Func<BaseResponse> AsyncAction { get; set; }

        /// <summary>
        /// Gets or sets the on failure action.
        /// </summary>
        /// <value>
        /// The on failure action.
        /// </value>
        public Action<BaseResponse> OnFailureAction { get; set; }

        /// <summary>
        /// Gets or sets the on complete action.
        /// </summary>
        /// <value>
        /// The on complete action.
        /// </value>
        public Action<BaseResponse> OnCompleteAction { get; set; }

        /// <summary>
        /// Gets or sets the on complete action with callback.
        /// </summary>
        public Action<BaseResponse,Action> OnCompleteActionWithCallback { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [continue on error].
        /// </summary>
        /// <value>
        /// <c>true</c> if [continue on error]; otherwise, <c>false</c>.
        /// </value>
        public bool ContinueOnError { get; set; }
    }
}
