/*
 * Opens the VirtualKeyboard Scale view with the given parameters. When that view closes, the
 * caller's action receives the resulting ScaleViewModel, unless the view was cancelled.
 */
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Models.VirtualKeyboard;
using System;
using System.Windows;
using FenlaRa.Client.BackOffice.Wpf.Models;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;

namespace FenlaRa.Client.BackOffice.Wpf.Models.VirtualKeyboard
{
    public class ScaleHelperViewModel : ViewModel
    {

        public static void CallScale(ScaleParameters scaleParameters, Action<IViewModelExtended> action)
        {
            ViewResultEventSinks sinks = new ViewResultEventSinks();
            // Runs when the view closes, and ignores results whose model is not a ScaleViewModel.
            sinks.ViewClosed += (o, s) =>
            {
                if (s.ViewResult != null)
                {
                    var model = s.ViewResult.Model as ScaleViewModel;
                    if (model != null)
                    {
                        CallAction(action, model);
                    }
                }
            };

            // The anonymous object's property name, scaleParameters, is the name the Scale action
            // receives the parameters under.
            var parameters = new { scaleParameters = scaleParameters };
            Controller.Action("VirtualKeyboard", "Scale", parameters, sinks);
        }

        private static void CallAction(Action<IViewModelExtended> action, IViewModelExtended viewModelExtended)
        {
            if (action != null)
            {
                // A cancelled view, or a null action, never reaches the callback.
                if (!viewModelExtended.IsCancel)
                {
                    action.Invoke(viewModelExtended);
                }
            }
        }
    }
}
