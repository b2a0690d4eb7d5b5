/*
 * Drives an on-screen keyboard that builds up DescriptionString. The key, space, backspace and
 * clear actions edit the string, the description action appends a whole phrase, and the caps-lock
 * action swaps which of two keyboard layouts is visible. The constructor loads hold descriptions
 * from IBackOfficeService synchronously into HoldDescriptionList and may seed the text with an
 * initial description. Every edit goes through the DescriptionString setter, which raises change
 * notices for both DescriptionString and TextBox1. Ok and Close only close the view, leaving the
 * text in DescriptionString.
 */
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;
using System.Collections.Generic;
using System.Windows;

namespace FenlaRa.Client.BackOffice.Wpf.Models.VirtualKeyboard
{
    public class VirtualKeyboardViewModel : ViewModel
    {
        private string _descriptionString;

        public VirtualKeyboardViewModel(string description = null)
        {
            Actions.Add(new CloseCurrentViewAction(this, "Close", true));

            // Each ViewAction passes its command parameter as o; only GetKey and GetDescription
            // use it.
            GetKey             = new ViewAction("key", false, (a, o) => AddCharacter(o), null);
            SwitchKeyboardCase = new ViewAction("CapsLock", false, (a, o) => SwitchKeyboard(), null);
            GetDescription     = new ViewAction("Description", false, (a, o) => AddHoldDescription(o), null);
            SpaceBarCmd        = new ViewAction("Space", false, (a, o) => AddSpace(), null);
            BackSpaceCmd       = new ViewAction("BackSpace", false, (a, o) => RemoveCharacter(), null);
            ClearCmd           = new ViewAction("key", false, (a, o) => ClearString(), null);
            OkCmd              = new ViewAction("", false, (a, o) => Ok(), null);
            // The hold descriptions are fetched before the constructor returns, so creating the
            // view waits on that service call. A failed call leaves HoldDescriptionList empty.
            LoadHoldDescriptions();
            // UpperCaseKeyBoardVisibility is never assigned here, so it keeps the enum default,
            // Visibility.Visible, and the upper-case layout shows first.
            LowerCaseKeyBoardVisibility = Visibility.Collapsed;
            // Without a description, DescriptionString stays null. The append methods still work
            // because concatenating null yields an empty string.
            if (description != null)
                DescriptionString = description;
        }

        private void Ok()
        {
            Controller.CloseViewForModel(this);
        }

        public ViewAction               BackSpaceCmd               { get; set; }
        public ViewAction               ClearCmd                   { get; set; }

        public string                   DescriptionString
        {
            get
            {
                return _descriptionString;
            }
            set
            {
                _descriptionString = value;
                NotifyChanged("DescriptionString");
                NotifyChanged("TextBox1");
            }
        }

        public ViewAction               GetDescription             { get; set; }
        public ViewAction               GetKey                     { get; set; }
        public List<HoldDescriptionDataViewModel>      HoldDescriptionList { get; set; }
        public bool                     IsClosed                   { get; set; }
        public Visibility               LowerCaseKeyBoardVisibility { get; set; }
        public ViewAction               OkCmd                      { get; set; }
        public HoldDescriptionDataViewModel        SelectedDescription { get; set; }
        public ViewAction               SpaceBarCmd                { get; set; }
        public ViewAction               SwitchKeyboardCase         { get; set; }
        public Visibility               UpperCaseKeyBoardVisibility { get; set; }

        private void AddCharacter(object o)
        {
            // A parameter that is not a string becomes null and appends nothing.
            DescriptionString += o as string;
        }

        private void AddHoldDescription(object o)
        {
            // A space goes before the phrase: "Wet" plus "Copper" gives "Wet Copper", while an
            // empty or null string gives " Copper" with a leading space.
            if (o is string)
            { DescriptionString = DescriptionString + " " + o; }
        }

        private void AddSpace()
        {
            DescriptionString += " ";
        }

        private void ClearString()
        {
            DescriptionString = string.Empty;
        }

        static GetHoldDescriptionsResponse GetHoldDescriptions(GetHoldDescriptionsRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetHoldDescriptions(request)) as GetHoldDescriptionsResponse ?? ServiceHelper.PopulateNullResponse<GetHoldDescriptionsResponse>();
            return response;
        }

        private void LoadHoldDescriptions()
        {
            HoldDescriptionList = new List<HoldDescriptionDataViewModel>();
            var response = GetHoldDescriptions(new GetHoldDescriptionsRequest());
            if (response.Success)
            {
                foreach (var holdDescription in response.HoldDescriptions)
                {
                    var description = new HoldDescriptionDataViewModel
                    {
                        Id          = holdDescription.Id,
                        Description = holdDescription.Description
                    };

                    HoldDescriptionList.Add(description);
                }
            }
        }

        private void RemoveCharacter()
        {
            // Drops the last character, so "abc" becomes "ab"; an empty or null string is left
            // unchanged.
            if (!string.IsNullOrEmpty(DescriptionString))
            {
                DescriptionString = DescriptionString.Remove(DescriptionString.Length - 1);
            }
        }

        private void SwitchKeyboard()
        {
            // Any value other than Collapsed counts as showing upper case, so the first press
            // switches to the lower-case layout.
            if (UpperCaseKeyBoardVisibility != Visibility.Collapsed)
            {
                UpperCaseKeyBoardVisibility = Visibility.Collapsed;
                LowerCaseKeyBoardVisibility = Visibility.Visible;
            }
            else
            {
                UpperCaseKeyBoardVisibility = Visibility.Visible;
                LowerCaseKeyBoardVisibility = Visibility.Collapsed;
            }

            // Both visibility properties are plain auto-properties, so they are announced here by
            // hand for the bindings to update.
            NotifyChanged("LowerCaseKeyBoardVisibility");
            NotifyChanged("UpperCaseKeyBoardVisibility");

        }
    }
} 
