/*
 * Backs the license disclaimer view. It offers two actions: one opens the license PDF from the
 * application folder, and the other closes the view as acceptance. It also hides the on-screen
 * keyboard button.
 */
using System;
using System.Diagnostics;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using CODE.Framework.Wpf.Mvvm;

namespace FenlaRa.Client.BackOffice.Wpf.Models.User
{
    public class DisclaimerViewModel : ViewModel,IHaveKeyboardControl
    {
        public bool IsKeyboardButtonVisible { get; set; }
        //Constructor for Model
        public DisclaimerViewModel()
        {
            IsKeyboardButtonVisible = false;
            Initialize();
            //Internal Action Methods
            Actions.Add(new ViewAction("View license agreement", false, (a, o) => LaunchPdf()));
            // Accepting only closes the view through the controller; nothing here records the
            // acceptance.
            Actions.Add(new ViewAction("I accept the license agreement.", false, (a, o) => Controller.CloseViewForModel(this)));
        }

        //Region for Properties
        public bool ForceStandardLogin { get; set; }


        public void Initialize()
        {
            ForceStandardLogin = false;
        }


        private void LaunchPdf()
        {
            try
            {
                // The shell opens the PDF with its registered handler; any exception, such as for
                // a missing file, falls through to the message below.
                Process.Start(AppDomain.CurrentDomain.BaseDirectory + "\\FenlaRa Software License Agreement.pdf");
            }
            catch(System.Exception)
            {
                MessageBoxHelper.Show("License Agreement is missing, contact support@vendor.example for a copy.");
            }            
        }
    }
}
