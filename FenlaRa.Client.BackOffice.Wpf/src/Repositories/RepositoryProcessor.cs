/*
 * Schedules repository service calls on AsyncProcessor instances tied to a view model. A call
 * marked as part of a group run is queued on one shared processor and runs only when Process is
 * called. Any other call gets a processor of its own and starts at once. The completion handler
 * given to the constructor is attached only to the shared processor.
 */
using System;
using System.Collections.Generic;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice.Information.Shared;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Repositories
{
    public class RepositoryProcessor
    {
        private readonly ViewModel _viewModel;
        private readonly AsyncProcessor _processor;
        private EventHandler onProcessComplete;

        public RepositoryProcessor(
            ViewModel viewModel, 
            Action<object, EventArgs> onProcessComplete = null)
        {
            _viewModel = viewModel;

            // This empty list is the group queue that AddProcess fills and Process runs.
            _processor = new AsyncProcessor(viewModel, new List<AsyncProcessInformation>());

            if (onProcessComplete != null)
            {
                _processor.OnProcessComplete += new EventHandler(onProcessComplete.Invoke);
            }
        }

        public void Process()
        {
            _processor?.Process();
        }

        public void AddProcess(
            Func<BaseResponse> action,
            Action<BaseResponse> onComplete,
            Action<BaseResponse> onError,
            bool isPartOfGroupRun = false)
        {
            // With continueOnError on, a failing call in a group does not stop the rest, and each
            // reports through its own onError.
            var asyncProcessInfo = new AsyncProcessInformation(
                action,
                onComplete,
                onError,
                continueOnError: true);

            if (isPartOfGroupRun)
            {
                _processor.Add(asyncProcessInfo);
                return;
            }

            // A one-off processor with the same view model; the group's OnProcessComplete handler
            // is not attached to it, so standalone calls do not raise it.
            var processor = new AsyncProcessor(
                _viewModel,
                new List<AsyncProcessInformation>
                {
                    asyncProcessInfo
                });

            processor.Process();
        }
    }
}
