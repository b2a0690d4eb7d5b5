/*
 * Lets the user pick why a record is being voided. The constructor maps the record's VoidType to a
 * reason list type, reads two role permissions, starts loading that list, and then adds actions.
 * Skip and Edit List are added only when the permissions allow, followed by OK and Cancel. Loading
 * fetches the list from the back office service and selects its first entry. Every non-null
 * selection rebuilds VoidReason from the reference and the picked entry, and after the view closes
 * the caller reads VoidReason and Skip.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shared
{
    public class VoidReasonViewModel : ViewModel, IViewModelExtended
    {
        #region Data

        private readonly VoidReferenceDataModel _reference;
        /// <summary>
        /// Stays null when the reference's VoidType has no case in the constructor's switch;
        /// LoadData then shows a message and closes the view instead of querying.
        /// </summary>
        private readonly UserDefinedType? _type;
        /// <summary>
        /// Set only by the Skip action, just before the view closes.
        /// </summary>
        public bool Skip;

        #endregion

        #region Role Based Security

        /// <summary>
        /// Both flags start false and change only in LoadRolePermissions, so a role missing from
        /// the response leaves its action out.
        /// </summary>
        private bool _bypassReasons;
        private bool _editReasons;

        #endregion

        #region Constructor
        public VoidReasonViewModel(VoidReferenceDataModel reference)
        {
            _reference = reference;
            // There is no default case: a VoidType.Receipt reference asks for ReceiptReasons,
            // while a type not listed here keeps _type null.
            switch (_reference.ReferenceType)
            {
                case VoidType.Adjustment:
                    _type = UserDefinedType.AdjustmentReason;
                    break;
                case VoidType.ReceiptLine:
                    _type = UserDefinedType.ReceiptLineReasons;
                    break;
                case VoidType.Receipt:
                    _type = UserDefinedType.ReceiptReasons;
                    break;
                case VoidType.Unknown:
                    _type = UserDefinedType.AccessReasons;
                    break;
                case VoidType.PayableCheck:
                    _type = UserDefinedType.PayableCheckReasons;
                    break;
                case VoidType.TransferSentHead:
                    _type = UserDefinedType.TransferSentVoidReason;
                    break;
                case VoidType.Payable:
                    _type = UserDefinedType.PayableReasons;
                    break;
                case VoidType.PayableBatch:
                    _type = UserDefinedType.PayableBatchReasons;
                    break;
                case VoidType.WorkOrder:
                    _type = UserDefinedType.WorkOrderReasons;
                    break;
            }

            // Permissions must load before the actions are built, since Skip and Edit List are
            // added only when those flags are true.
            LoadRolePermissions();
            LoadData();

            if (_bypassReasons)
            {
                //Add Skip Action
                Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Skip), false,
                                           (a, o) =>
                                           {
                                               Skip = true;
                                               Controller.CloseViewForModel(this);
                                           }) { Icon = "CODE.Framework-Icon-SkipAhead", Order = 10000 });
            }

            if (_editReasons)
            {
                Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.EditList), false, (a, o) => GetUserDefinedListEdit()) { Icon = "CODE.Framework-Icon-Edit", Order = 10000 });
            }

            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.OkButton), false, (a, o) =>
            {
                // Closes with whatever VoidReason was last built from the selection; it is still
                // null if no entry was ever selected.
                Controller.CloseViewForModel(this);
            }) { Icon = "CODE.Framework-Icon-Yes", Order = 10000 });
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Cancel), false, (a, o) => this.Cancel()) { Icon = "CODE.Framework-Icon-ClosePane", Order = 10000 });
        }
        #endregion

        #region Public Properties

        public ObservableCollection<UserDefinedComboListViewModel> VoidReasonList
        {
            get => _voidReasonList;
            set => _voidReasonList = value;
        }

        public UserDefinedComboListViewModel SelectedVoidReason
        {
            get => _selectedVoidReason;
            // A null value clears the selection but keeps the previous VoidReason. Any other value
            // builds a new VoidReasonDataModel, so each pick gets a fresh Id and the current
            // EntryDate.
            set
            {
                _selectedVoidReason = value;
                if (_selectedVoidReason == null) return;
                VoidReason = (new VoidReasonDataModel
                {
                    ReferenceId = _reference.Id,
                    UserListValueId = _selectedVoidReason.Id,
                    Description = _selectedVoidReason.CodeValue,
                    VoidType = _reference.ReferenceType
                });
            }
        }
        private ObservableCollection<UserDefinedComboListViewModel> _voidReasonList = new ObservableCollection<UserDefinedComboListViewModel>();
        private UserDefinedComboListViewModel _selectedVoidReason;

        public VoidReasonDataModel VoidReason { get; set; }

        
        public string ViewTitle
        {
            // The "<type>" placeholder in the text is replaced by the reference display, such as
            // "Receipt:1042".
            get { return Helper.GetTextOptionsText(TextBindingName.SelectVoidReasonType).Replace("<type>", _reference.ReferenceDisplay); }
        }
        public string SelectVoidReasonDisplay { get { return Helper.GetTextOptionsText(TextBindingName.SelectVoidReason); } }
        public bool IsCancel { get; set; }

        #endregion

        #region Role Based Security (Load)
        private void LoadRolePermissions()
        {
            var roleList = new System.Collections.Generic.List<int>
            {
                (int)RoleType.User_Defined_List_Edit,
                (int)RoleType.Bypass_Void_Reasons
            };
            var response = Helper.LoadRolesPermissions(roleList);
            // Only the two requested roles are matched; any other identifier in the response falls
            // through the switch unchanged.
            foreach (var role in response)
            {
                switch ((RoleType)role.RoleIdentifier)
                {
                    case RoleType.User_Defined_List_Edit:
                        _editReasons = role.RolePermission;
                        break;
                    case RoleType.Bypass_Void_Reasons:
                        _bypassReasons = role.RolePermission;
                        break;
                }
            }
            InvalidateAllActions();
        }
        #endregion

        #region IMaintainUserDefinedLists

        private void GetUserDefinedListEdit()
        {
            var view = Controller.Action("Maintenance", "EditUserDefinedListsModal").Result as ViewResult;
            // Reloads the reasons once the edit window closes, so changed entries appear in the
            // list; a null result adds no handler.
            if (view != null) view.ViewClosed += (s, e) => LoadData();
        }
        #endregion

        #region Get Void Reasons List 

        private static GetVoidReasonListResponse GetVoidReasonList(GetVoidReasonListRequest request)
        {
            var service = new ServiceHelper();
            var response = service.Call<IBackOfficeService>(svc => svc.GetVoidReasonList(request)) as GetVoidReasonListResponse;
            // A null reply is replaced by the object from PopulateNullResponse, so the handler in
            // LoadData never receives null.
            if (response == null) response = ServiceHelper.PopulateNullResponse<GetVoidReasonListResponse>();

            return response;
        }

        public void LoadData()

        {
            if (_type == null)
            {
                MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.PleaseSpecifyType), "");
                Controller.CloseViewForModel(this);
                return;
            }
            // The first delegate requests the list for _type, and its result is passed to the
            // second, which updates the collections.
            AsyncWorker.Execute(() =>
            {
                var voidReasonListRequest = new GetVoidReasonListRequest
                {
                    RequestType = (UserDefinedType)_type
                };

                return GetVoidReasonList(voidReasonListRequest);

            }, response =>
            {
                if (response.Success)
                {
                    // Clearing first keeps a reload after editing from duplicating entries.
                    VoidReasonList.Clear();
                    foreach (var voidReason in response.VoidReasonList)
                    {
                        VoidReasonList.Add(new UserDefinedComboListViewModel { Id = voidReason.Id, CodeValue = voidReason.CodeValue });
                    }
                    // Picking the first entry also fills VoidReason through the setter; an empty
                    // list gives null, which leaves VoidReason as it was.
                    SelectedVoidReason = VoidReasonList.FirstOrDefault();

                    // Needed because SelectedVoidReason and VoidReason raise no change themselves,
                    // so the view would not otherwise show the new selection.
                    NotifyChanged("");
                }
                else
                {
                    MessageBoxHelper.ShowError(response.FailureInformation);
                }
            }, this);
        }
        #endregion
    }
}
