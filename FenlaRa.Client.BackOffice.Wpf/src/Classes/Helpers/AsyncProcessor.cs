using System;
using System.Collections.Generic;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes.Args;
using FenlaRa.Service.Contracts.BackOffice.Information.Shared;

namespace FenlaRa.Client.BackOffice.Wpf.Classes.Helpers
{
    /// <summary>
    /// Runs service calls one after another off the UI thread and hands each response to its
    /// handler on the UI thread. A failed call stops the run unless it may continue on error;
    /// OnProcessComplete is raised once the run has got through every call.
    /// </summary>
    public class AsyncProcessor
    {
        private readonly ViewModel _viewModel;
        private readonly List<AsyncProcessInformation> _processes;

        public AsyncProcessor(ViewModel viewModel, List<AsyncProcessInformation> processes)
        {
            _viewModel = viewModel;
            _processes = processes;
        }

        public EventHandler OnProcessComplete;
        public EventHandler<ErrorArgs> OnProcessError;

        public void Add(AsyncProcessInformation process)
        {
            _processes.Add(process);
        }

        public void Process()
        {
            Run(0);
        }

        private void Run(int index)
        {
            if (index >= _processes.Count)
            {
                if (OnProcessComplete != null) OnProcessComplete(this, EventArgs.Empty);
                return;
            }
            var process = _processes[index];
            AsyncWorker.Execute(() => process.AsyncAction(), response =>
            {
                if (response != null && response.Success)
                {
                    if (process.OnCompleteActionWithCallback != null)
                    {
                        process.OnCompleteActionWithCallback(response, () => Run(index + 1));
                        return;
                    }
                    if (process.OnCompleteAction != null) process.OnCompleteAction(response);
                    Run(index + 1);
                    return;
                }
                if (process.OnFailureAction != null) process.OnFailureAction(response);
                if (OnProcessError != null)
                    OnProcessError(this, new ErrorArgs { Message = response == null ? string.Empty : response.FailureInformation });
                if (process.ContinueOnError) Run(index + 1);
            }, _viewModel);
        }
    }
}
