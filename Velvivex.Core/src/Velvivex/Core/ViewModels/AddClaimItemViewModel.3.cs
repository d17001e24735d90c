/*
 * Drives a form for adding, editing or viewing one claim item of type OT, Allowance or Transport.
 * Prepare picks the mode from the navigation input, copies the code lists into pickers with a
 * leading "--" entry, and loads an existing item's values. LoadData then fetches the user's OT
 * requests in the background. Picker and date commands update the selection and the flags derived
 * from it, and picking a Transport type can pull mileage defaults from the API. Add and Update
 * validate the fields of the chosen type, build a ClaimItem, send it to the API or keep it local,
 * then publish a ClaimItemMessage and close.
 */
using System;
using System.Collections.Generic;
using MvvmCross.Core.ViewModels;
using System.Threading.Tasks;
using MvvmCross.Platform;
using MvvmCross.Core.Navigation;
using velvivex.core.Services;
using velvivex.core.Models;
using velvivex.core.Helpers;
using Plugin.Settings;
using Newtonsoft.Json;
using velvivex.core.Exceptions;
using System.Linq;
using velvivex.core.Messengers;
using MvvmCross.Plugins.Messenger;
using Plugin.Connectivity;


namespace velvivex.core.ViewModels
{
    /// <summary>
    /// Bindable state lives in the m-prefixed fields at the end of the class, and each field is
    /// exposed through a property that raises change notification. Several setters also derive
    /// other properties, so assign through the property rather than the field to keep the view and
    /// the derived values in step.
    /// </summary>
    public class AddClaimItemViewModel : BaseViewModel<InputAddClaimItem>
    {
        /// <summary>
        /// Every list and text collection starts as an empty instance. This lets setters that clear
        /// or search them, such as AllowanceType and OTRequests, run before any data arrives. The
        /// constructor also arms the four first-call flags that the picker commands use on touch
        /// platforms.
        /// </summary>
        public AddClaimItemViewModel(IMvxNavigationService navigationService,
                                  IMessageboxService messageboxService,
                                  IPlatformService platformService,
                                  IProgressService progressService,
                                  IApiService apiService,
                                  ICacheService cacheService)
            : base(navigationService, messageboxService, progressService, platformService, apiService, cacheService)
        {
            mViewMode = AddClaimItemMode.Add;
            // These three strings are matched literally in ClaimTypeItemClick, Prepare,
            // AddClickAsync and UpdateClickAsync, so renaming one here needs the same change in
            // each of those switches and comparisons.
            mClaimTypes = new List<string> { "OT", "Allowance", "Transport" };
            mOTRequests = new List<OTRequest>();
            mOTRequestNames = new List<string>();
            mAllowanceType = new List<Code>();
            // The text collections are observable and are cleared and refilled in place by the
            // type setters, never replaced, so a view bound to this instance sees the new entries.
            mAllowanceTypeText = new MvxObservableCollection<string>();
            mTransportTypes = new List<Code>();
            mTransportTypesText = new MvxObservableCollection<string>();
            isFirstOTRequestLoading = true;
            isFirstClaimTypeLoading = true;
            isFirstAllowanceTypeLoading = true;
            isFirstTransportTypeLoading = true;
        }

        /// <summary>
        /// Set from the view side. The date picker commands do nothing while it is null.
        /// </summary>
        public IAddClaimItemView View { get; set; }

        public BriefClaim Claim
        {
            get { return mClaim; }
            set
            {
                mClaim = value;
                RaisePropertyChanged(() => Claim);
            }
        }

        public ClaimItem ClaimItem
        {
            get { return mClaimItem; }
            set
            {
                mClaimItem = value;
                RaisePropertyChanged(() => ClaimItem);
            }
        }

        public AddClaimItemMode ViewMode
        {
            get { return mViewMode; }
            set
            {
                mViewMode = value;
                RaisePropertyChanged(() => ViewMode);
            }
        }

        /// <summary>
        /// Also drives IsAmountEditable and IsDistanceEditable. Both follow IsEditable except for
        /// mileage, where both stay false because Distance is computed from the odometers. The
        /// IsMileage setter applies the same rule, so the result does not depend on which of the
        /// two properties is set last.
        /// </summary>
        public bool IsEditable
        {
            get { return mIsEditable; }
            set
            {
                mIsEditable = value;
                RaisePropertyChanged(() => IsEditable);
                if (IsMileage)
                {
                    IsAmountEditable = false;
                    IsDistanceEditable = false;
                }
                else
                {
                    IsAmountEditable = mIsEditable;
                    IsDistanceEditable = mIsEditable;
                }
            }
        }

        /// <summary>
        /// True only when Prepare received an input without a ClaimItem. TransportTypeClick uses it
        /// so that mileage defaults are fetched only for brand new items.
        /// </summary>
        public bool IsNew
        {
            get { return mIsNew; }
            set
            {
                mIsNew = value;
                RaisePropertyChanged(() => IsNew);
            }
        }

        public List<string> ClaimTypes
        {
            get { return mClaimTypes; }
            set
            {
                mClaimTypes = value;
                RaisePropertyChanged(() => ClaimTypes);
            }
        }

        public string SelectedClaimType
        {
            get { return mSelectedClaimType; }
            set
            {
                mSelectedClaimType = value;
                RaisePropertyChanged(() => SelectedClaimType);
            }
        }

        public bool IsOTClaim
        {
            get { return mIsOTClaim; }
            set
            {
                mIsOTClaim = value;
                RaisePropertyChanged(() => IsOTClaim);
            }
        }

        public bool IsAllowanceClaim
        {
            get { return mIsAllowanceClaim; }
            set
            {
                mIsAllowanceClaim = value;
                RaisePropertyChanged(() => IsAllowanceClaim);
            }
        }

        public bool IsTransportClaim
        {
            get { return mIsTransportClaim; }
            set
            {
                mIsTransportClaim = value;
                RaisePropertyChanged(() => IsTransportClaim);
            }
        }

        public string Remarks
        {
            get { return mRemarks; }
            set
            {
                mRemarks = value;
                RaisePropertyChanged(() => Remarks);
            }
        }

        public bool HasUpdateBtn
        {
            get { return mHasUpdateBtn; }
            set
            {
                mHasUpdateBtn = value;
                RaisePropertyChanged(() => HasUpdateBtn);
            }
        }

        public bool HasAddBtn
        {
            get { return mHasAddBtn; }
            set
            {
                mHasAddBtn = value;
                RaisePropertyChanged(() => HasAddBtn);
            }
        }

        /// <summary>
        /// Keeps OTRequestNames as a parallel list of ObjectNumber values in the same order, so an
        /// index found in the names is valid in OTRequests. Assigning null empties the names in
        /// place.
        /// </summary>
        public List<OTRequest> OTRequests
        {
            get { return mOTRequests; }
            set
            {
                mOTRequests = value;

                if (value != null)
                {
                    OTRequestNames = value.Select(item => item.ObjectNumber).ToList();
                }
                else
                {
                    // The existing names list is cleared rather than replaced. The change is
                    // raised explicitly because Clear does not go through the OTRequestNames
                    // setter.
                    OTRequestNames.Clear();
                    RaisePropertyChanged(() => OTRequestNames);
                }

                RaisePropertyChanged(() => OTRequests);
            }
        }

        public List<string> OTRequestNames
        {
            get { return mOTRequestNames; }
            set
            {
                mOTRequestNames = value;
                RaisePropertyChanged(() => OTRequestNames);
            }
        }

        /// <summary>
        /// Null means the "--" placeholder is chosen. AddClickAsync and UpdateClickAsync refuse to
        /// save an OT claim in that state.
        /// </summary>
        public OTRequest SelectedOTRequest
        {
            get { return mSelectedOTRequest; }
            set
            {
                mSelectedOTRequest = value;
                RaisePropertyChanged(() => SelectedOTRequest);
            }
        }

        public string OTType
        {
            get { return mOTType; }
            set
            {
                mOTType = value;
                RaisePropertyChanged(() => OTType);
            }
        }

        public string OTJobType
        {
            get { return mOTJobType; }
            set
            {
                mOTJobType = value;
                RaisePropertyChanged(() => OTJobType);
            }
        }

        public string Reason
        {
            get { return mReason; }
            set
            {
                mReason = value;
                RaisePropertyChanged(() => Reason);
            }
        }

        public bool IsChargeableToCustomer
        {
            get { return mIsChargeableToCustomer; }
            set
            {
                mIsChargeableToCustomer = value;
                RaisePropertyChanged(() => IsChargeableToCustomer);
            }
        }

        /// <summary>
        /// Display-only text filled by HandleOTRequestNumber, holding either a formatted date or
        /// "--". The dates that get saved come from SelectedOTRequest, not from these strings.
        /// </summary>
        public string OTStartDateTime
        {
            get { return mOTStartDateTime; }
            set
            {
                mOTStartDateTime = value;
                RaisePropertyChanged(() => OTStartDateTime);
            }
        }

        public string OTEndDateTime
        {
            get { return mOTEndDateTime; }
            set
            {
                mOTEndDateTime = value;
                RaisePropertyChanged(() => OTEndDateTime);
            }
        }

        /// <summary>
        /// Each assignment also refreshes AllowanceStartDateTimeText through
        /// DateHelper.ToDateTimeString, or sets it to an empty string when the value is null. The
        /// nullable value is the source, and the text only mirrors it for display.
        /// </summary>
        public DateTime? AllowanceStartDateTime
        {
            get { return mAllowanceStartDateTime; }
            set
            {
                mAllowanceStartDateTime = value;
                AllowanceStartDateTimeText = mAllowanceStartDateTime != null ? DateHelper.ToDateTimeString(mAllowanceStartDateTime) : string.Empty;
                RaisePropertyChanged(() => AllowanceStartDateTime);
            }
        }

        /// <summary>
        /// Prepare may overwrite this with "--" for display. Validation in Add and Update reads
        /// only the DateTime value, never this text.
        /// </summary>
        public string AllowanceStartDateTimeText
        {
            get { return mAllowanceStartDateTimeText; }
            set
            {
                mAllowanceStartDateTimeText = value;
                RaisePropertyChanged(() => AllowanceStartDateTimeText);
            }
        }

        public DateTime? AllowanceEndDateTime
        {
            get { return mAllowanceEndDateTime; }
            set
            {
                mAllowanceEndDateTime = value;
                AllowanceEndDateTimeText = mAllowanceEndDateTime != null ? DateHelper.ToDateTimeString(mAllowanceEndDateTime) : string.Empty;
                RaisePropertyChanged(() => AllowanceEndDateTime);
            }
        }

        public string AllowanceEndDateTimeText
        {
            get { return mAllowanceEndDateTimeText; }
            set
            {
                mAllowanceEndDateTimeText = value;
                RaisePropertyChanged(() => AllowanceEndDateTimeText);
            }
        }

        /// <summary>
        /// Rebuilds AllowanceTypeText from the codes' ObjectName values, skipping empty names. The
        /// click handler and Prepare map a text position back to this list by index, so the two
        /// lists line up position for position only while every code carries a name.
        /// </summary>
        public List<Code> AllowanceType
        {
            get { return mAllowanceType; }
            set
            {
                mAllowanceType = value;
                RaisePropertyChanged(() => AllowanceType);

                // The text collection is cleared before the null check, so assigning null leaves
                // an empty picker rather than stale names.
                AllowanceTypeText.Clear();

                if (mAllowanceType != null)
                {
                    AllowanceTypeText.AddRange(mAllowanceType.Where(item => !string.IsNullOrEmpty(item.ObjectName))
                                                             .Select(item => item.ObjectName));
                }
            }
        }

        public MvxObservableCollection<string> AllowanceTypeText
        {
            get { return mAllowanceTypeText; }
            set
            {
                mAllowanceTypeText = value;
                RaisePropertyChanged(() => AllowanceTypeText);
            }
        }

        public Code SelectedAllowanceType
        {
            get { return mSelectedAllowanceType; }
            set
            {
                mSelectedAllowanceType = value;
                RaisePropertyChanged(() => SelectedAllowanceType);
            }
        }

        /// <summary>
        /// Same pattern as AllowanceStartDateTime: the setter keeps TransportStartDateTimeText in
        /// step, or empty when the value is null.
        /// </summary>
        public DateTime? TransportStartDateTime
        {
            get { return mTransportStartDateTime; }
            set
            {
                mTransportStartDateTime = value;
                TransportStartDateTimeText = mTransportStartDateTime != null ? DateHelper.ToDateTimeString(mTransportStartDateTime) : string.Empty;
                RaisePropertyChanged(() => TransportStartDateTime);
            }
        }

        public string TransportStartDateTimeText
        {
            get { return mTransportStartDateTimeText; }
            set
            {
                mTransportStartDateTimeText = value;
                RaisePropertyChanged(() => TransportStartDateTimeText);
            }
        }

        public DateTime? TransportEndDateTime
        {
            get { return mTransportEndDateTime; }
            set
            {
                mTransportEndDateTime = value;
                TransportEndDateTimeText = mTransportEndDateTime != null ? DateHelper.ToDateTimeString(mTransportEndDateTime) : string.Empty;
                RaisePropertyChanged(() => TransportEndDateTime);
            }
        }

        public string TransportEndDateTimeText
        {
            get { return mTransportEndDateTimeText; }
            set
            {
                mTransportEndDateTimeText = value;
                RaisePropertyChanged(() => TransportEndDateTimeText);
            }
        }

        /// <summary>
        /// Mirrors AllowanceType. The observable TransportTypesText is refilled in place with the
        /// non-empty ObjectName values, and TransportTypeClick and Prepare rely on positions
        /// matching between the two lists.
        /// </summary>
        public List<Code> TransportTypes
        {
            get { return mTransportTypes; }
            set
            {
                mTransportTypes = value;
                RaisePropertyChanged(() => TransportTypes);

                TransportTypesText.Clear();

                if (mTransportTypes != null)
                {
                    TransportTypesText.AddRange(mTransportTypes.Where(item => !string.IsNullOrEmpty(item.ObjectName))
                                                               .Select(item => item.ObjectName));
                }
            }
        }

        public MvxObservableCollection<string> TransportTypesText
        {
            get { return mTransportTypesText; }
            set
            {
                mTransportTypesText = value;
                RaisePropertyChanged(() => TransportTypesText);
            }
        }

        public Code SelectedTransportType
        {
            get { return mSelectedTransportType; }
            set
            {
                mSelectedTransportType = value;
                RaisePropertyChanged(() => SelectedTransportType);
            }
        }

        /// <summary>
        /// Held as text. Only the non-mileage Transport path parses it, with double.TryParse, when
        /// saving. Mileage claims always save an amount of 0.
        /// </summary>
        public string ClaimAmount
        {
            get { return mClaimAmount; }
            set
            {
                mClaimAmount = value;
                RaisePropertyChanged(() => ClaimAmount);
            }
        }

        public string DestinationFrom
        {
            get { return mDestinationFrom; }
            set
            {
                mDestinationFrom = value;
                RaisePropertyChanged(() => DestinationFrom);
            }
        }

        public string DestinationTo
        {
            get { return mDestinationTo; }
            set
            {
                mDestinationTo = value;
                RaisePropertyChanged(() => DestinationTo);
            }
        }

        /// <summary>
        /// Typed by the user for non-mileage transport. For mileage, the odometer setters overwrite
        /// it. An empty value is saved as 0.
        /// </summary>
        public string Distance
        {
            get { return mDistance; }
            set
            {
                mDistance = value;
                RaisePropertyChanged(() => Distance);
            }
        }

        public string VehicleNumber
        {
            get { return mVehicleNumber; }
            set
            {
                mVehicleNumber = value;
                RaisePropertyChanged(() => VehicleNumber);
            }
        }

        /// <summary>
        /// On touch platforms the input is trimmed and kept only if it is empty or parses as a
        /// long. Anything else is dropped and the previous value stays. For example, with "1200"
        /// stored, typing "12a" leaves "1200". Other platforms store the value unchecked.
        /// </summary>
        public string OdometerFrom
        {
            get
            {
                return mOdometerFrom;
            }
            set
            {
                if (mPlatformService.OS == OS.Touch)
                {
                    if (value != null)
                    {
                        value = value.Trim();
                    }

                    if (string.IsNullOrEmpty(value))
                    {
                        mOdometerFrom = string.Empty;
                    }
                    else
                    {
                        long parseValue = 0;

                        if (long.TryParse(value, out parseValue))
                        {
                            mOdometerFrom = value;
                        }
                    }

                    // Raised even when the input was rejected, so the bound field re-reads
                    // mOdometerFrom and shows the kept value instead of the rejected text.
                    RaisePropertyChanged(() => OdometerFrom);
                }
                else
                {
                    mOdometerFrom = value;
                    RaisePropertyChanged(() => OdometerFrom);
                }

                // For mileage claims, Distance is recomputed as To minus From after every change,
                // and a reading that fails int.TryParse counts as 0. For example, From "1200" and
                // To "1250" give "50"; with To still empty the result is "-1200".
                if (IsMileage)
                {
                    int startKM = 0;
                    int endKM = 0;

                    int.TryParse(OdometerFrom, out startKM);
                    int.TryParse(OdometerTo, out endKM);

                    Distance = (endKM - startKM).ToString() ?? "";
                }
            }
        }

        /// <summary>
        /// Same touch-platform filtering and mileage Distance recalculation as OdometerFrom,
        /// applied to the end reading.
        /// </summary>
        public string OdometerTo
        {
            get
            {
                return mOdometerTo;
            }
            set
            {
                if (mPlatformService.OS == OS.Touch)
                {
                    if (value != null)
                    {
                        value = value.Trim();
                    }

                    if (string.IsNullOrEmpty(value))
                    {
                        mOdometerTo = string.Empty;
                    }
                    else
                    {
                        long parseValue = 0;

                        if (long.TryParse(value, out parseValue))
                        {
                            mOdometerTo = value;
                        }
                    }

                    RaisePropertyChanged(() => OdometerTo);
                }
                else
                {
                    mOdometerTo = value;
                    RaisePropertyChanged(() => OdometerTo);
                }

                if (IsMileage)
                {
                    int startKM = 0;
                    int endKM = 0;

                    int.TryParse(OdometerFrom, out startKM);
                    int.TryParse(OdometerTo, out endKM);

                    Distance = (endKM - startKM).ToString() ?? "";
                }
            }
        }

        /// <summary>
        /// Switching mileage on locks the amount and distance fields; switching it off returns
        /// their editability to IsEditable. Prepare and TransportTypeClick set it from the
        /// transport code's CodeName.
        /// </summary>
        public bool IsMileage
        {
            get { return mIsMileage; }
            set
            {
                mIsMileage = value;
                RaisePropertyChanged(() => IsMileage);

                if (value)
                {
                    IsAmountEditable = false;
                    IsDistanceEditable = false;
                }
                else
                {
                    IsAmountEditable = IsEditable;
                    IsDistanceEditable = IsEditable;
                }
            }
        }

        public bool IsDistanceEditable
        {
            get { return mIsDistanceEditable; }
            set
            {
                mIsDistanceEditable = value;
                RaisePropertyChanged(() => IsDistanceEditable);
            }
        }

        public bool IsAmountEditable
        {
            get { return mIsAmountEditable; }
            set
            {
                mIsAmountEditable = value;
                RaisePropertyChanged(() => IsAmountEditable);
            }
        }

        /// <summary>
        /// When true, the non-mileage Transport validation also requires both destinations. Prepare
        /// resets it to false before the mode is applied.
        /// </summary>
        public bool IsBus
        {
            get { return mIsBus; }
            set
            {
                mIsBus = value;
                RaisePropertyChanged(() => IsBus);
            }
        }

        /// <summary>
        /// Receives the navigation input before the view is shown. No input, or an input without
        /// ClaimItem, gives Add. A ClaimItem with IsEditable gives Edit, and one without it gives
        /// View. The code lists are then copied with a "--" entry at position 0, and for Edit and
        /// View the item's fields are loaded according to ClaimType 0, 1 or 2.
        /// </summary>
        public override void Prepare(InputAddClaimItem parameter)
        {
            if (parameter != null)
            {
                Claim = parameter.Claim;
                ClaimItem = parameter.ClaimItem;
                // Assigned before ViewMode is chosen, because the Edit or View decision just below
                // reads it back.
                IsEditable = parameter.IsEditable;

                if (ClaimItem != null)
                {
                    if (IsEditable)
                    {
                        ViewMode = AddClaimItemMode.Edit;
                    }
                    else
                    {
                        ViewMode = AddClaimItemMode.View;
                    }
                }
                else
                {
                    // A new item is always editable and marked IsNew, whatever the input's
                    // IsEditable said.
                    IsEditable = true;
                    IsNew = true;
                    ViewMode = AddClaimItemMode.Add;
                }
            }
            else
            {
                ClaimItem = null;
                IsEditable = true;
                ViewMode = AddClaimItemMode.Add;
            }

            // New lists are made so that inserting the placeholder does not change
            // us.AllowanceTypes or us.TransportTypes themselves.
            var allowanceTypes = new List<Code>(us.AllowanceTypes);
            var transportTypes = new List<Code>(us.TransportTypes);

            // The "--" entry takes index 0 in both the code list and its text list. Choosing it in
            // a picker leads the click handlers to a null selection.
            allowanceTypes.Insert(0, new Code { ObjectName = "--" });
            transportTypes.Insert(0, new Code { ObjectName = "--" });

            // Assigning through the properties fills AllowanceTypeText and TransportTypesText,
            // which the Edit and View branch below searches by name, so these lines must run
            // before the switch.
            AllowanceType = allowanceTypes;
            TransportTypes = transportTypes;

            IsBus = false;

            // A mode other than Add, View or Edit leaves the claim type flags and buttons
            // untouched.
            switch (ViewMode)
            {
                default:
                    return;
                case AddClaimItemMode.Add:
                    {
                        // Add starts on OT with no allowance or transport selection. The OT
                        // request itself is settled later by GetOTRequestsAsync, which selects the
                        // "--" placeholder.
                        SelectedClaimType = "OT";
                        IsOTClaim = true;
                        IsAllowanceClaim = false;
                        IsTransportClaim = false;
                        HasAddBtn = true;
                        HasUpdateBtn = false;
                        SelectedAllowanceType = null;
                        SelectedTransportType = null;
                    }
                    return;
                case AddClaimItemMode.View:
                case AddClaimItemMode.Edit:
                    {
                        // View and Edit share the loading below. They differ only in which button
                        // is shown: Update for Edit, and none for View.
                        Remarks = ClaimItem.Remarks;

                        if (ViewMode == AddClaimItemMode.Edit)
                        {
                            HasAddBtn = false;
                            HasUpdateBtn = true;
                        }
                        else
                        {
                            HasAddBtn = false;
                            HasUpdateBtn = false;
                        }

                        // ClaimType 0 is OT, 1 Allowance and 2 Transport, the same values
                        // AddClickAsync writes. Any other value stops once Remarks and the buttons
                        // are set.
                        switch (ClaimItem.ClaimType)
                        {
                            default:
                                return;
                            case 0:
                                {
                                    // The other OT values come later. GetOTRequestsAsync finds
                                    // ClaimItem.OTRequest in the fetched list and fills the
                                    // display fields.
                                    SelectedClaimType = "OT";
                                    IsOTClaim = true;
                                    IsAllowanceClaim = false;
                                    IsTransportClaim = false;
                                    return;
                                }
                            case 1:
                                {
                                    SelectedClaimType = "Allowance";
                                    IsOTClaim = false;
                                    IsAllowanceClaim = true;
                                    IsTransportClaim = false;

                                    // The setters format the text fields. The next two lines
                                    // replace empty text, which means a null date, with "--".
                                    AllowanceStartDateTime = ClaimItem.StartDateTime;
                                    AllowanceEndDateTime = ClaimItem.EndDateTime;

                                    AllowanceStartDateTimeText = string.IsNullOrEmpty(AllowanceStartDateTimeText) ? "--": AllowanceStartDateTimeText;
                                    AllowanceEndDateTimeText = string.IsNullOrEmpty(AllowanceEndDateTimeText) ? "--": AllowanceEndDateTimeText;

                                    // Selected Allowance Type
                                    if (ClaimItem.AllowanceType != null && !string.IsNullOrEmpty(ClaimItem.AllowanceType.ObjectName))
                                    {
                                        // The saved allowance is found by name in
                                        // AllowanceTypeText, and the code at the same position
                                        // becomes the selection. A name missing from the current
                                        // list leaves the selection null.
                                        var indexOfAllowanceType = AllowanceTypeText.IndexOf(ClaimItem.AllowanceType.ObjectName);

                                        if (indexOfAllowanceType >= 0)
                                        {
                                            SelectedAllowanceType = AllowanceType[indexOfAllowanceType];
                                        }
                                        else
                                        {
                                            SelectedAllowanceType = null;
                                        }
                                    }
                                    else
                                    {
                                        SelectedAllowanceType = null;
                                    }

                                    return;
                                }
                            case 2:
                                {
                                    SelectedClaimType = "Transport";
                                    IsOTClaim = false;
                                    IsAllowanceClaim = false;
                                    IsTransportClaim = true;

                                    TransportStartDateTime = ClaimItem.StartDateTime;
                                    TransportEndDateTime = ClaimItem.EndDateTime;

                                    TransportStartDateTimeText = string.IsNullOrEmpty(TransportStartDateTimeText) ? "--": TransportStartDateTimeText;
                                    TransportEndDateTimeText = string.IsNullOrEmpty(TransportEndDateTimeText) ? "--": TransportEndDateTimeText;

                                    // Empty destinations stay empty while the item is editable so
                                    // the user can type, but show "--" in read-only View mode.
                                    DestinationFrom = string.IsNullOrEmpty(ClaimItem.DestinationFrom) ? (IsEditable ? "" : "--") : ClaimItem.DestinationFrom;
                                    DestinationTo = string.IsNullOrEmpty(ClaimItem.DestinationTo) ? (IsEditable ? "" : "--") : ClaimItem.DestinationTo;

                                    // Both values are rounded to two places, with null treated as
                                    // 0, before becoming text. For example, an Amount of 12.3456
                                    // becomes 12.35 before formatting.
                                    ClaimAmount = Math.Round(ClaimItem.Amount ?? 0, 2).ToString();
                                    Distance = Math.Round(ClaimItem.Distance ?? 0, 2).ToString();

                                    // Selected Transport Type
                                    if (ClaimItem.TransportType != null && !string.IsNullOrEmpty(ClaimItem.TransportType.ObjectName))
                                    {
                                        var indexOfTransportType = TransportTypesText.IndexOf(ClaimItem.TransportType.ObjectName);
                                        if (indexOfTransportType >= 0)
                                        {
                                            SelectedTransportType = TransportTypes[indexOfTransportType];
                                        }
                                        else
                                        {
                                            SelectedTransportType = null;
                                        }
                                    }
                                    else
                                    {
                                        SelectedTransportType = null;
                                    }

                                    // The kind of transport comes from CodeName by
                                    // case-insensitive substring. "mileage" marks mileage, and
                                    // "bus", "mrt" or "taxi" mark IsBus. For example, a CodeName
                                    // of "Taxi Fare" sets IsBus and not IsMileage.
                                    IsMileage = SelectedTransportType != null && SelectedTransportType.CodeName.ToLower().Contains("mileage");
                                    IsBus = SelectedTransportType != null && (SelectedTransportType.CodeName.ToLower().Contains("bus") || SelectedTransportType.CodeName.ToLower().Contains("mrt") || SelectedTransportType.CodeName.ToLower().Contains("taxi"));

                                    // IsMileage is already set, so for mileage items these
                                    // assignments recompute Distance from the odometers and
                                    // replace the rounded Distance loaded above. From is set
                                    // first, so Distance briefly holds minus From until To
                                    // arrives. With readings 1000 and 1040 the final Distance is
                                    // "40".
                                    OdometerFrom = ClaimItem.OdometerFrom.HasValue ? ClaimItem.OdometerFrom.ToString() ?? "" : "";
                                    OdometerTo = ClaimItem.OdometerTo.HasValue ? ClaimItem.OdometerTo.ToString() ?? "" : "";

                                    VehicleNumber = ClaimItem.VehicleNumber;

                                    return;
                                }
                        }
                    }
            }
        }

        /// <summary>
        /// Adds nothing beyond the base initialization.
        /// </summary>
        public override async Task Initialize()
        {
            await base.Initialize();
        }

        /// <summary>
        /// GetOTRequestsAsync is async void and is not awaited, so LoadData returns before the OT
        /// list arrives.
        /// </summary>
        protected override void LoadData()
        {
            base.LoadData();

            GetOTRequestsAsync();
        }

        private MvxCommand<string> mOTRequestItemClickCommand;
        /// <summary>
        /// Created on first read and cached, so every binding to this property shares one command
        /// instance. The other command properties below follow the same pattern.
        /// </summary>
        public MvxCommand<string> OTRequestItemClickCommand
        {
            get
            {
                return mOTRequestItemClickCommand ?? (mOTRequestItemClickCommand = new MvxCommand<string>(OTRequestItemClick));
            }
        }
        // OT Request
        private void OTRequestItemClick(string request)
        {
            // On touch platforms, the first call after construction is dropped and the flag is
            // cleared. From the second call on, and on every call on other platforms, the chosen
            // number is applied. Without this, the first touch call would replace whatever
            // selection GetOTRequestsAsync made.
            if (isFirstOTRequestLoading)
            {
                if (mPlatformService.OS == OS.Touch)
                {
                    isFirstOTRequestLoading = false;
                    return;
                }
            }

            HandleOTRequestNumber(request);
        }

        /// <summary>
        /// Turns a picker string into the selected request and its display fields. "--" clears the
        /// selection and shows "--" everywhere. Any other string is looked up in OTRequestNames and
        /// the request at the same index is used, so OTRequests must already hold the list the name
        /// came from.
        /// </summary>
        private void HandleOTRequestNumber(string requestNumber)
        {
            if (requestNumber.Equals("--"))
            {
                SelectedOTRequest = null;
                Reason = "--";
                OTJobType = "--";
                OTType = "--";
                OTStartDateTime = "--";
                OTEndDateTime = "--";
                IsChargeableToCustomer = false;
            }
            else
            {
                var index = OTRequestNames.IndexOf(requestNumber);
                SelectedOTRequest = OTRequests[index];
                Reason = SelectedOTRequest.ReasonForOT != null ? SelectedOTRequest.ReasonForOT.ObjectName : "--";
                OTJobType = SelectedOTRequest.ReasonForOT != null ? SelectedOTRequest.ReasonForOT.ObjectName : "--";
                OTType = SelectedOTRequest.OTType;
                // Any value other than the exact string "No" counts as chargeable, so "Yes" gives
                // true and "No" gives false. ChargeableToCustomerClick can flip the flag
                // afterwards.
                IsChargeableToCustomer = !SelectedOTRequest.IsChargeableToCustomer.Equals("No");
                // Null dates show "--". Other dates go through DateHelper.ToDateTimeString.
                OTStartDateTime = SelectedOTRequest.StartDateTime == null ? "--" : DateHelper.ToDateTimeString(SelectedOTRequest.StartDateTime);
                OTEndDateTime = SelectedOTRequest.EndDateTime == null ? "--" : DateHelper.ToDateTimeString(SelectedOTRequest.EndDateTime);
            }
        }

        // Allowance
        private MvxCommand mAllowanceStartDateTimeClickCommand;
        public MvxCommand AllowanceStartDateTimeClickCommand
        {
            get
            {
                return mAllowanceStartDateTimeClickCommand ?? (mAllowanceStartDateTimeClickCommand = new MvxCommand(AllowanceStartDateTimeClick));
            }
        }
        /// <summary>
        /// Opens the view's picker, seeded with the current value, only when a view is attached and
        /// the form is editable. The callback assigns through the property, so the display text
        /// follows.
        /// </summary>
        private void AllowanceStartDateTimeClick()
        {
            if (View != null && IsEditable)
            {
                View.ShowDateTimePicker(AllowanceStartDateTime, (datetime) =>
                {
                    AllowanceStartDateTime = datetime;
                });
            }
        }

        private MvxCommand mAllowanceEndDateTimeClickCommand;
        public MvxCommand AllowanceEndDateTimeClickCommand
        {
            get
            {

                return mAllowanceEndDateTimeClickCommand ?? (mAllowanceEndDateTimeClickCommand = new MvxCommand(AllowanceEndDateTimeClick));
            }
        }
        /// <summary>
        /// Same guard and callback pattern as AllowanceStartDateTimeClick, applied to the allowance
        /// end date.
        /// </summary>
        private void AllowanceEndDateTimeClick()
        {
            if (View != null && IsEditable)
            {
                View.ShowDateTimePicker(AllowanceEndDateTime, (datetime) =>
                {
                    AllowanceEndDateTime = datetime;
                });
            }
        }

        private MvxCommand mTransportStartDateTimeClickCommand;
        public MvxCommand TransportStartDateTimeClickCommand
        {
            get
            {
                return mTransportStartDateTimeClickCommand ?? (mTransportStartDateTimeClickCommand = new MvxCommand(TransportStartDateTimeClick));
            }
        }
        /// <summary>
        /// Same guard and callback pattern as the allowance date commands, for the transport start
        /// date and its text.
        /// </summary>
        private void TransportStartDateTimeClick()
        {
            if (View != null && IsEditable)
            {
                View.ShowDateTimePicker(TransportStartDateTime, (datetime) =>
                {
                    TransportStartDateTime = datetime;
                });
            }
        }

        private MvxCommand mTransportEndDateTimeClickCommand;
        public MvxCommand TransportEndDateTimeClickCommand
        {
            get
            {
                return mTransportEndDateTimeClickCommand ?? (mTransportEndDateTimeClickCommand = new MvxCommand(TransportEndDateTimeClick));
            }
        }
        /// <summary>
        /// Same guard and callback pattern, for the transport end date.
        /// </summary>
        private void TransportEndDateTimeClick()
        {
            if (View != null && IsEditable)
            {
                View.ShowDateTimePicker(TransportEndDateTime, (datetime) =>
                {
                    TransportEndDateTime = datetime;
                });
            }
        }

        private MvxCommand<string> mClaimTypeItemClickCommand;
        public MvxCommand<string> ClaimTypeItemClickCommand
        {
            get
            {
                return mClaimTypeItemClickCommand ?? (mClaimTypeItemClickCommand = new MvxCommand<string>(ClaimTypeItemClick));
            }
        }
        /// <summary>
        /// Switches which section is active by setting exactly one of the three claim flags for a
        /// known type. Values already entered in the other sections are kept, but only the selected
        /// type's fields are read on save.
        /// </summary>
        private void ClaimTypeItemClick(string item)
        {
            // Same first-call rule on touch platforms as OTRequestItemClick, so the type chosen in
            // Prepare survives that first call.
            if (isFirstClaimTypeLoading)
            {
                if (mPlatformService.OS == OS.Touch)
                {
                    isFirstClaimTypeLoading = false;
                    return;
                }
            }

            // A string outside the three known types is still stored but changes no flag.
            SelectedClaimType = item;

            if (item == "OT")
            {
                IsOTClaim = true;
                IsAllowanceClaim = false;
                IsTransportClaim = false;
            }
            else if (item == "Allowance")
            {
                IsOTClaim = false;
                IsAllowanceClaim = true;
                IsTransportClaim = false;
            }
            else if (item == "Transport")
            {
                IsOTClaim = false;
                IsAllowanceClaim = false;
                IsTransportClaim = true;
            }
        }

        private MvxCommand<string> mAllowanceTypeClickCommand;
        public MvxCommand<string> AllowanceTypeClickCommand
        {
            get
            {
                return mAllowanceTypeClickCommand ?? (mAllowanceTypeClickCommand = new MvxCommand<string>(AllowanceTypeClick));
            }
        }
        /// <summary>
        /// Applies the same first-call rule, then maps the picked name back to its Code by index in
        /// AllowanceTypeText. "--" clears the selection, which a later save reports as a missing
        /// allowance type.
        /// </summary>
        private void AllowanceTypeClick(string item)
        {
            if (isFirstAllowanceTypeLoading)
            {
                if (mPlatformService.OS == OS.Touch)
                {
                    isFirstAllowanceTypeLoading = false;
                    return;
                }
            }

            if (item.Equals("--"))
            {
                SelectedAllowanceType = null;
            }
            else
            {
                var index = AllowanceTypeText.IndexOf(item);
                SelectedAllowanceType = AllowanceType[index];
            }
        }

        private MvxCommand<string> mTransportTypeClickCommand;
        public MvxCommand<string> TransportTypeClickCommand
        {
            get
            {
                return mTransportTypeClickCommand ?? (mTransportTypeClickCommand = new MvxCommand<string>(TransportTypeClick));
            }
        }

        /// <summary>
        /// Besides selecting the transport code, recomputes IsMileage and IsBus from its CodeName.
        /// For a new mileage item it also loads defaults from the API. It is async void, so callers
        /// carry on while the request is pending.
        /// </summary>
        private async void TransportTypeClick(string item)
        {
            if (isFirstTransportTypeLoading)
            {
                if (mPlatformService.OS == OS.Touch)
                {
                    isFirstTransportTypeLoading = false;
                    return;
                }
            }

            // Choosing "--" clears both kind flags. Through the IsMileage setter, this also
            // restores amount and distance editing to IsEditable.
            if (item.Equals("--"))
            {
                SelectedTransportType = null;
                IsMileage = false;
                IsBus = false;
            }
            else
            {
                var index = TransportTypesText.IndexOf(item);
                SelectedTransportType = TransportTypes[index];
                IsMileage = SelectedTransportType.CodeName.ToLower().Contains("mileage");
                IsBus = SelectedTransportType.CodeName.ToLower().Contains("bus") || SelectedTransportType.CodeName.ToLower().Contains("mrt") || SelectedTransportType.CodeName.ToLower().Contains("taxi");

                // Defaults are fetched only for new items, so editing an existing mileage item
                // keeps its stored odometer and vehicle.
                if (IsMileage && IsNew)
                {
                    // If ShowProgress returns false, the fetch is skipped and the method returns
                    // before the destination handling below.
                    if (!mProgressService.ShowProgress())
                        return;

                    mPlatformService.ShowNetworkIndicator();
                    try
                    {
                        var defaultInfo = await mApiService.GetTransportClaimDefault(SelectedTransportType.CodeName);

                        if (defaultInfo != null)
                        {
                            // A missing DefaultOdometer becomes "0". Setting OdometerFrom
                            // recomputes Distance, because IsMileage is already true at this
                            // point.
                            OdometerFrom = defaultInfo.DefaultOdometer.GetValueOrDefault().ToString() ?? "";
                            VehicleNumber = defaultInfo.DefaultVehicleNumber;
                            // The default origin is kept in a field so that a later switch to a
                            // non-mileage type can recognise it and clear it.
                            mDefaultDestinationFrom = defaultInfo.DestinationFrom;
                        }
                    }
                    catch (SessionExpiredException)
                    {
                        HandleSessionExpiredAsync();
                    }
                    finally
                    {
                        // Runs on success, on session expiry and on any other exception, so the
                        // progress display and network indicator never stay up after the fetch.
                        mProgressService.HideProgress();
                        mPlatformService.HideNetworkIndicator();
                    }
                }

                // For mileage, DestinationFrom is filled with the remembered default only when it
                // is empty. On switching to another type, it is cleared only if it still equals
                // that default. Example: default "A" fills an empty origin with "A"; moving to a
                // taxi type then clears "A", but an origin the user typed as "B" stays.
                if (!string.IsNullOrEmpty(mDefaultDestinationFrom))
                {
                    if (IsMileage)
                    {
                        if (string.IsNullOrEmpty(DestinationFrom))
                        {
                            DestinationFrom = mDefaultDestinationFrom;
                        }
                    }
                    else
                    {
                        if (mDefaultDestinationFrom.Equals(DestinationFrom))
                        {
                            DestinationFrom = "";
                        }
                    }
                }
            }
        }

        private MvxCommand mAddClickCommand;
        public MvxCommand AddClickCommand
        {
            get
            {
                return mAddClickCommand ?? (mAddClickCommand = new MvxCommand(AddClickAsync));
            }
        }

        /// <summary>
        /// Builds a fresh ClaimItem from the form and validates the fields of SelectedClaimType. It
        /// stops at the first failed check with a toast, so only one problem is reported per tap. A
        /// valid item goes only to listeners when there is no parent Claim, and to the API first
        /// when the claim exists.
        /// </summary>
        private async void AddClickAsync()
        {
            var n = new ClaimItem();
            // CreatedDateTime is stamped locally at the moment of the tap.
            n.CreatedDateTime = DateTime.Now;
            n.ClaimTypeText = SelectedClaimType;
            n.Remarks = Remarks;

            switch (SelectedClaimType)
            {
                case "OT":
                    {
                        // An OT claim copies its ID and dates from the selected request. Nothing
                        // is read from the OT display strings.
                        if (SelectedOTRequest == null)
                        {
                            mMessageboxService.ShowToast("OT Request is required", 1500);
                            return;
                        }

                        n.ClaimType = 0;
                        n.OTRequest = SelectedOTRequest;
                        n.ClaimTypeID = SelectedOTRequest.ObjectID;
                        n.StartDateTime = SelectedOTRequest.StartDateTime;
                        n.EndDateTime = SelectedOTRequest.EndDateTime;
                    }
                    break;
                case "Allowance":
                    {
                        if (AllowanceStartDateTime == null)
                        {
                            mMessageboxService.ShowToast("Start Date is required", 1500);
                            return;
                        }

                        if (AllowanceEndDateTime == null)
                        {
                            mMessageboxService.ShowToast("End Date is required", 1500);
                            return;
                        }

                        // The range check is strict and bounded by now: start must be before end,
                        // and end must not be later than DateTime.Now. For example, a start of
                        // 09:00 and an end of 09:00 on the same day are rejected as not greater.
                        if (AllowanceStartDateTime.Value.CompareTo(AllowanceEndDateTime.Value) >= 0)
                        {
                            mMessageboxService.ShowToast("End Date must be greater than Start Date", 1500);
                            return;
                        }

                        if (AllowanceEndDateTime.Value.CompareTo(DateTime.Now) > 0)
                        {
                            mMessageboxService.ShowToast("End Date can't be future date", 1500);
                            return;
                        }

                        if (SelectedAllowanceType == null)
                        {
                            mMessageboxService.ShowToast("Allowance Type is required", 1500);
                            return;
                        }

                        n.ClaimType = 1;
                        // A new AllowanceType is built from the selected code's name and ID, and
                        // ClaimTypeID carries the same ID for the API call.
                        n.AllowanceType = new AllowanceType { ObjectName= SelectedAllowanceType.ObjectName, ObjectID = SelectedAllowanceType.ObjectID };
                        n.ClaimTypeID = SelectedAllowanceType.ObjectID;
                        n.StartDateTime = AllowanceStartDateTime;
                        n.EndDateTime = AllowanceEndDateTime;
                    }
                    break;
                case "Transport":
                    {
                        // These locals start at 0 and keep that value for any field the chosen
                        // branch does not parse: the amount for mileage, and the odometers for
                        // other transport.
                        double amount = 0;
                        double distance = 0;
                        int odometerFrom = 0;
                        int odometerTo = 0;

                        // Mileage claims need a vehicle number, both odometer readings as integers
                        // with To strictly above From, and both destinations. No amount is
                        // checked.
                        if (IsMileage)
                        {
                            if (SelectedTransportType == null)
                            {
                                mMessageboxService.ShowToast("Transport Type is required", 1500);
                                return;
                            }

                            if (TransportStartDateTime == null)
                            {
                                mMessageboxService.ShowToast("Start Date is required", 1500);
                                return;
                            }

                            if (TransportEndDateTime == null)
                            {
                                mMessageboxService.ShowToast("End Date is required", 1500);
                                return;
                            }

                            // Same date rules as the allowance branch: start strictly before end,
                            // and end not after now.
                            if (TransportStartDateTime.Value.CompareTo(TransportEndDateTime.Value) >= 0)
                            {
                                mMessageboxService.ShowToast("End Date must be greater than Start Date", 1500);
                                return;
                            }

                            if (TransportEndDateTime.Value.CompareTo(DateTime.Now) > 0)
                            {
                                mMessageboxService.ShowToast("End Date can't be future date", 1500);
                                return;
                            }

                            if (string.IsNullOrEmpty(VehicleNumber))
                            {
                                mMessageboxService.ShowToast("Vehicle Number is required", 1500);
                                return;
                            }

                            if (string.IsNullOrEmpty(OdometerFrom))
                            {
                                mMessageboxService.ShowToast("Odometer From is required", 1500);
                                return;
                            }

                            if (!int.TryParse(OdometerFrom, out odometerFrom))
                            {
                                mMessageboxService.ShowToast("Odometer From is invalid", 1500);
                                return;
                            }

                            if (string.IsNullOrEmpty(OdometerTo))
                            {
                                mMessageboxService.ShowToast("Odometer To is required", 1500);
                                return;
                            }

                            if (!int.TryParse(OdometerTo, out odometerTo))
                            {
                                mMessageboxService.ShowToast("Odometer To is invalid", 1500);
                                return;
                            }

                            // Equal readings are rejected: 1000 to 1000 fails, while 1000 to 1001
                            // passes.
                            if (odometerFrom >= odometerTo)
                            {
                                mMessageboxService.ShowToast("Odometer To must be greater than Odometer From", 1500);
                                return;
                            }

                            if (string.IsNullOrEmpty(DestinationFrom))
                            {
                                mMessageboxService.ShowToast("Destination From is required", 1500);
                                return;
                            }

                            if (string.IsNullOrEmpty(DestinationTo))
                            {
                                mMessageboxService.ShowToast("Destination To is required", 1500);
                                return;
                            }

                            // For mileage, Distance is derived from the odometers, so text that
                            // does not parse falls back to 0 instead of failing.
                            if (string.IsNullOrEmpty(Distance))
                            {
                                distance = 0;
                            }
                            else if (!double.TryParse(Distance, out distance))
                            {
                                distance = 0;
                            }
                        }
                        else
                        {
                            // Other transport types need an amount that parses as a double.
                            // Distance is optional but must parse if given, and destinations are
                            // required only when IsBus is set.
                            if (SelectedTransportType == null)
                            {
                                mMessageboxService.ShowToast("Transport Type is required", 1500);
                                return;
                            }

                            if (TransportStartDateTime == null)
                            {
                                mMessageboxService.ShowToast("Start Date is required", 1500);
                                return;
                            }

                            if (TransportEndDateTime == null)
                            {
                                mMessageboxService.ShowToast("End Date is required", 1500);
                                return;
                            }

                            if (TransportStartDateTime.Value.CompareTo(TransportEndDateTime.Value) >= 0)
                            {
                                mMessageboxService.ShowToast("End Date must be greater than Start Date", 1500);
                                return;
                            }

                            if (TransportEndDateTime.Value.CompareTo(DateTime.Now) > 0)
                            {
                                mMessageboxService.ShowToast("End Date can't be future date", 1500);
                                return;
                            }

                            // if bus
                            if (IsBus)
                            {
                                if (string.IsNullOrEmpty(DestinationFrom))
                                {
                                    mMessageboxService.ShowToast("Destination From is required", 1500);
                                    return;
                                }

                                if (string.IsNullOrEmpty(DestinationTo))
                                {
                                    mMessageboxService.ShowToast("Destination To is required", 1500);
                                    return;
                                }
                            }

                            if (string.IsNullOrEmpty(ClaimAmount))
                            {
                                mMessageboxService.ShowToast("Amount is required", 1500);
                                return;
                            }

                            if (!double.TryParse(ClaimAmount, out amount))
                            {
                                mMessageboxService.ShowToast("Amount is invalid", 1500);
                                return;
                            }

                            // An empty Distance is allowed here and is saved as 0.
                            if (!string.IsNullOrEmpty(Distance))
                            {
                                if (!double.TryParse(Distance, out distance))
                                {
                                    mMessageboxService.ShowToast("Distance is invalid", 1500);
                                    return;
                                }
                            }
                        }

                        // Reached only after the branch's checks pass, so SelectedTransportType is
                        // non-null here.
                        n.ClaimType = 2;
                        n.TransportType = new TransportType { ObjectName= SelectedTransportType.ObjectName, ObjectID = SelectedTransportType.ObjectID };
                        n.ClaimTypeID = SelectedTransportType.ObjectID;
                        n.StartDateTime = TransportStartDateTime;
                        n.EndDateTime = TransportEndDateTime;

                        n.DestinationTo = DestinationTo;
                        n.DestinationFrom = DestinationFrom;
                        n.Distance = distance;
                        n.Amount = amount;

                        n.OdometerFrom = odometerFrom;
                        n.OdometerTo = odometerTo;
                        n.VehicleNumber = VehicleNumber;
                    }
                    break;
                default:
                    break;
            }

            // With no parent Claim, the item is only handed to listeners through the messenger,
            // with no API call.
            if (Claim == null) // create
            {
                Mvx.Resolve<IMvxMessenger>().Publish(new ClaimItemMessage(this, n, ClaimItemType.Add, null, null));
                await mNavigationService.Close(this);
            }
            else // edit claim
            {
                // Without connectivity, only a toast is shown and the form stays open with its
                // values.
                if (!CrossConnectivity.Current.IsConnected)
                {
                    Mvx.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
                }
                else
                {
                    mPlatformService.ShowNetworkIndicator();

                    if (!mProgressService.ShowProgress())
                    {
                        return;
                    }

                    try
                    {
                        // Null distance, amount and odometer values are sent as 0. For the OT and
                        // Allowance types those fields are never set on n, so the API receives 0
                        // for them.
                        var claimItem = await mApiService.AddClaimItem(Claim.ObjectID,
                                                                    n.ClaimType, n.ClaimTypeID,
                                                                    n.DestinationFrom, n.DestinationTo,
                                                                    n.Distance ?? 0, n.Amount ?? 0,
                                                                    n.StartDateTime, n.EndDateTime,
                                                                    n.Remarks, n.VehicleNumber,
                                                                    n.OdometerFrom ?? 0, n.OdometerTo ?? 0);

                        // The published message carries the item returned by the server rather
                        // than the local n. A null result shows nothing and leaves the form open.
                        if (claimItem != null)
                        {
                            mMessageboxService.ShowToast("Added claim item successfully", 1500);

                            Mvx.Resolve<IMvxMessenger>().Publish(new ClaimItemMessage(this, claimItem, ClaimItemType.Add, null, null));
                            await mNavigationService.Close(this);
                        }
                    }
                    catch (SessionExpiredException)
                    {
                        HandleSessionExpiredAsync();
                    }

                    mPlatformService.HideNetworkIndicator();
                    mProgressService.HideProgress();
                }
            }
        }

        private MvxCommand mUpdateClickCommand;
        public MvxCommand UpdateClickCommand
        {
            get
            {
                return mUpdateClickCommand ?? (mUpdateClickCommand = new MvxCommand(UpdateClickAsync));
            }
        }

        /// <summary>
        /// Applies the same validation and ClaimItem construction as AddClickAsync, then replaces
        /// the item being edited. The route depends on whether ClaimItem already has an ObjectID.
        /// </summary>
        private async void UpdateClickAsync()
        {
            var n = new ClaimItem();
            n.CreatedDateTime = DateTime.Now;
            n.ClaimTypeText = SelectedClaimType;
            n.Remarks = Remarks;

            // This switch duplicates the one in AddClickAsync, so a change to any validation rule
            // has to be made in both methods.
            switch (SelectedClaimType)
            {
                case "OT":
                    {
                        if (SelectedOTRequest == null)
                        {
                            mMessageboxService.ShowToast("OT Request is required", 1500);
                            return;
                        }

                        n.ClaimType = 0;
                        n.OTRequest = SelectedOTRequest;
                        n.ClaimTypeID = SelectedOTRequest.ObjectID;
                        n.StartDateTime = SelectedOTRequest.StartDateTime;
                        n.EndDateTime = SelectedOTRequest.EndDateTime;
                    }
                    break;
                case "Allowance":
                    {
                        if (AllowanceStartDateTime == null)
                        {
                            mMessageboxService.ShowToast("Start Date is required", 1500);
                            return;
                        }

                        if (AllowanceEndDateTime == null)
                        {
                            mMessageboxService.ShowToast("End Date is required", 1500);
                            return;
                        }

                        if (AllowanceStartDateTime.Value.CompareTo(AllowanceEndDateTime.Value) >= 0)
                        {
                            mMessageboxService.ShowToast("End Date must be greater than Start Date", 1500);
                            return;
                        }

                        if (AllowanceEndDateTime.Value.CompareTo(DateTime.Now) > 0)
                        {
                            mMessageboxService.ShowToast("End Date can't be future date", 1500);
                            return;
                        }

                        if (SelectedAllowanceType == null)
                        {
                            mMessageboxService.ShowToast("Allowance Type is required", 1500);
                            return;
                        }

                        n.ClaimType = 1;
                        n.AllowanceType = new AllowanceType { ObjectName = SelectedAllowanceType.ObjectName, ObjectID = SelectedAllowanceType.ObjectID };
                        n.ClaimTypeID = SelectedAllowanceType.ObjectID;
                        n.StartDateTime = AllowanceStartDateTime;
                        n.EndDateTime = AllowanceEndDateTime;
                    }
                    break;
                case "Transport":
                    {
                        double amount = 0;
                        double distance = 0;
                        int odometerFrom = 0;
                        int odometerTo = 0;

                        if (IsMileage)
                        {
                            if (SelectedTransportType == null)
                            {
                                mMessageboxService.ShowToast("Transport Type is required", 1500);
                                return;
                            }

                            if (TransportStartDateTime == null)
                            {
                                mMessageboxService.ShowToast("Start Date is required", 1500);
                                return;
                            }

                            if (TransportEndDateTime == null)
                            {
                                mMessageboxService.ShowToast("End Date is required", 1500);
                                return;
                            }

                            if (TransportStartDateTime.Value.CompareTo(TransportEndDateTime.Value) >= 0)
                            {
                                mMessageboxService.ShowToast("End Date must be greater than Start Date", 1500);
                                return;
                            }

                            if (TransportEndDateTime.Value.CompareTo(DateTime.Now) > 0)
                            {
                                mMessageboxService.ShowToast("End Date can't be future date", 1500);
                                return;
                            }

                            if (string.IsNullOrEmpty(VehicleNumber))
                            {
                                mMessageboxService.ShowToast("Vehicle Number is required", 1500);
                                return;
                            }

                            if (string.IsNullOrEmpty(OdometerFrom))
                            {
                                mMessageboxService.ShowToast("Odometer From is required", 1500);
                                return;
                            }

                            if (!int.TryParse(OdometerFrom, out odometerFrom))
                            {
                                mMessageboxService.ShowToast("Odometer From is invalid", 1500);
                                return;
                            }

                            if (string.IsNullOrEmpty(OdometerTo))
                            {
                                mMessageboxService.ShowToast("Odometer To is required", 1500);
                                return;
                            }

                            if (!int.TryParse(OdometerTo, out odometerTo))
                            {
                                mMessageboxService.ShowToast("Odometer To is invalid", 1500);
                                return;
                            }

                            if (odometerFrom >= odometerTo)
                            {
                                mMessageboxService.ShowToast("Odometer To must be greater than Odometer From", 1500);
                                return;
                            }

                            if (string.IsNullOrEmpty(DestinationFrom))
                            {
                                mMessageboxService.ShowToast("Destination From is required", 1500);
                                return;
                            }

                            if (string.IsNullOrEmpty(DestinationTo))
                            {
                                mMessageboxService.ShowToast("Destination To is required", 1500);
                                return;
                            }

                            if (string.IsNullOrEmpty(Distance))
                            {
                                distance = 0;
                            }
                            else if (!double.TryParse(Distance, out distance))
                            {
                                distance = 0;
                            }
                        }
                        else
                        {
                            if (SelectedTransportType == null)
                            {
                                mMessageboxService.ShowToast("Transport Type is required", 1500);
                                return;
                            }

                            if (TransportStartDateTime == null)
                            {
                                mMessageboxService.ShowToast("Start Date is required", 1500);
                                return;
                            }

                            if (TransportEndDateTime == null)
                            {
                                mMessageboxService.ShowToast("End Date is required", 1500);
                                return;
                            }

                            if (TransportStartDateTime.Value.CompareTo(TransportEndDateTime.Value) >= 0)
                            {
                                mMessageboxService.ShowToast("End Date must be greater than Start Date", 1500);
                                return;
                            }

                            if (TransportEndDateTime.Value.CompareTo(DateTime.Now) > 0)
                            {
                                mMessageboxService.ShowToast("End Date can't be future date", 1500);
                                return;
                            }

                            // if bus
                            if (IsBus)
                            {
                                if (string.IsNullOrEmpty(DestinationFrom))
                                {
                                    mMessageboxService.ShowToast("Destination From is required", 1500);
                                    return;
                                }

                                if (string.IsNullOrEmpty(DestinationTo))
                                {
                                    mMessageboxService.ShowToast("Destination To is required", 1500);
                                    return;
                                }
                            }

                            if (string.IsNullOrEmpty(ClaimAmount))
                            {
                                mMessageboxService.ShowToast("Amount is required", 1500);
                                return;
                            }

                            if (!double.TryParse(ClaimAmount, out amount))
                            {
                                mMessageboxService.ShowToast("Amount is invalid", 1500);
                                return;
                            }

                            if (!string.IsNullOrEmpty(Distance))
                            {
                                if (!double.TryParse(Distance, out distance))
                                {
                                    mMessageboxService.ShowToast("Distance is invalid", 1500);
                                    return;
                                }
                            }
                        }

                        n.ClaimType = 2;
                        n.TransportType = new TransportType {ObjectName= SelectedTransportType.ObjectName, ObjectID = SelectedTransportType.ObjectID };
                        n.ClaimTypeID = SelectedTransportType.ObjectID;
                        n.StartDateTime = TransportStartDateTime;
                        n.EndDateTime = TransportEndDateTime;

                        n.DestinationTo = DestinationTo;
                        n.DestinationFrom = DestinationFrom;
                        n.Distance = distance;
                        n.Amount = amount;

                        n.OdometerFrom = odometerFrom;
                        n.OdometerTo = odometerTo;
                        n.VehicleNumber = VehicleNumber;
                    }
                    break;
                default:
                    break;
            }

            // An ObjectID means the item already exists on the server, so it is updated there
            // using Claim.ObjectID and the item's ID; this path relies on Claim being set. Without
            // an ObjectID, the item is replaced through the messenger only.
            if (ClaimItem.ObjectID != null)
            {
                if (!CrossConnectivity.Current.IsConnected)
                {
                    Mvx.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
                }
                else
                {
                    mPlatformService.ShowNetworkIndicator();

                    if (!mProgressService.ShowProgress())
                    {
                        return;
                    }

                    try
                    {
                        var claimItem = await mApiService.UpdateClaimItem(Claim.ObjectID,
                                                                    ClaimItem.ObjectID, n.ClaimType,
                                                                    n.ClaimTypeID, n.DestinationFrom,
                                                                    n.DestinationTo, n.Distance ?? 0,
                                                                    n.Amount ?? 0, n.StartDateTime,
                                                                    n.EndDateTime, n.Remarks,
                                                                    n.VehicleNumber, n.OdometerFrom ?? 0,
                                                                    n.OdometerTo ?? 0);

                        if (claimItem != null)
                        {
                            // The message carries the server's copy, and the original ClaimItem as
                            // the entry to replace.
                            Mvx.Resolve<IMvxMessenger>().Publish(new ClaimItemMessage(this, claimItem, ClaimItemType.Replace, null, ClaimItem));
                            await mNavigationService.Close(this);
                        }
                    }
                    catch (SessionExpiredException)
                    {
                        HandleSessionExpiredAsync();
                    }

                    mPlatformService.HideNetworkIndicator();
                    mProgressService.HideProgress();
                }
            }
            else
            {
                // The local n replaces ClaimItem for listeners. No connectivity check is needed,
                // since nothing is sent.
                Mvx.Resolve<IMvxMessenger>().Publish(new ClaimItemMessage(this, n, ClaimItemType.Replace, null, ClaimItem));
                await mNavigationService.Close(this);
            }
        }

        MvxCommand mChargeableToCustomerClickCommand;
        public MvxCommand ChargeableToCustomerClickCommand
        {
            get
            {
                return mChargeableToCustomerClickCommand ?? (mChargeableToCustomerClickCommand = new MvxCommand(ChargeableToCustomerClick));
            }
        }
        /// <summary>
        /// Flips the flag that HandleOTRequestNumber set from the selected request.
        /// </summary>
        private void ChargeableToCustomerClick()
        {
            IsChargeableToCustomer = !IsChargeableToCustomer;
        }

        /// <summary>
        /// Loads the current user's OT requests for the picker and selects the one an existing item
        /// refers to. The user's ID comes from JSON stored in settings under "KUserData". If that
        /// deserializes to null, nothing is loaded and the OT lists stay as they were.
        /// </summary>
        private async void GetOTRequestsAsync()
        {
            if (!CrossConnectivity.Current.IsConnected)
            {
                Mvx.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
                return;
            }

            mPlatformService.ShowNetworkIndicator();

            if (!mProgressService.ShowProgress())
            {
                return;
            }

            try
            {
                var userInfo = JsonConvert.DeserializeObject<UserInfo>(CrossSettings.Current.GetValueOrDefault("KUserData", "", null));

                if (userInfo != null)
                {
                    var requests = await mApiService.GetOTRequestsByUserID(userInfo.UserData.ObjectID);
                    var otRequests = new List<OTRequest>();
                    // The "--" placeholder always sits at index 0, ahead of the fetched requests,
                    // and HandleOTRequestNumber treats it as no selection.
                    otRequests.Add(new OTRequest { ObjectNumber = "--" });

                    if (requests != null && requests.Count > 0)
                    {
                        otRequests.AddRange(requests);
                    }

                    if (ClaimItem != null && ClaimItem.OTRequest != null)
                    {
                        // Matching is by ObjectID. Index 0 is the placeholder, so only a match
                        // above 0 counts; otherwise the item's own request is appended so it can
                        // still be shown. Example: fetched R1 and R2 with the item on R3 gives
                        // [--, R1, R2, R3], with R3 selected.
                        var index = otRequests.Select(item => item.ObjectID).ToList().IndexOf(ClaimItem.OTRequest.ObjectID);

                        if (index > 0)
                        {
                            SelectedOTRequest = otRequests[index];
                        }
                        else
                        {
                            otRequests.Add(ClaimItem.OTRequest);
                            SelectedOTRequest = ClaimItem.OTRequest;
                        }

                        // OTRequests must be assigned before HandleOTRequestNumber, because its
                        // setter rebuilds the OTRequestNames list that the lookup searches.
                        OTRequests = otRequests;
                        HandleOTRequestNumber(SelectedOTRequest.ObjectNumber);
                    }
                    else
                    {
                        OTRequests = otRequests;
                        HandleOTRequestNumber("--");
                    }
                }
            }
            catch (SessionExpiredException)
            {
                HandleSessionExpiredAsync();
            }

            mPlatformService.HideNetworkIndicator();
            mProgressService.HideProgress();
        }

        /// <summary>
        /// Origin returned by the last mileage default fetch. It outlives later transport
        /// selections, so TransportTypeClick can tell an auto-filled DestinationFrom from one the
        /// user typed.
        /// </summary>
        private string mDefaultDestinationFrom;

        private BriefClaim mClaim;
        private ClaimItem mClaimItem;
        private AddClaimItemMode mViewMode;
        private bool mIsEditable;
        private bool mIsNew;

        private List<string> mClaimTypes;
        private string mSelectedClaimType;
        private bool mIsOTClaim;
        private bool mIsAllowanceClaim;
        private bool mIsTransportClaim;
        private string mRemarks;
        private bool mHasUpdateBtn;
        private bool mHasAddBtn;

        /// <summary>
        /// Parallel lists: position i in the names holds the ObjectNumber of position i in the
        /// requests.
        /// </summary>
        private List<OTRequest> mOTRequests;
        private List<string> mOTRequestNames;
        private OTRequest mSelectedOTRequest;
        private string mOTType;
        private string mOTJobType;
        private string mReason;
        private bool mIsChargeableToCustomer;
        private string mOTStartDateTime;
        private string mOTEndDateTime;

        private DateTime? mAllowanceStartDateTime;
        private string mAllowanceStartDateTimeText;
        private DateTime? mAllowanceEndDateTime;
        private string mAllowanceEndDateTimeText;
        /// <summary>
        /// After Prepare, the code list has "--" at position 0, and positions are looked up across
        /// it and its text list.
        /// </summary>
        private List<Code> mAllowanceType;
        private MvxObservableCollection<string> mAllowanceTypeText;
        private Code mSelectedAllowanceType;

        private DateTime? mTransportStartDateTime;
        private string mTransportStartDateTimeText;
        private DateTime? mTransportEndDateTime;
        private string mTransportEndDateTimeText;
        private List<Code> mTransportTypes;
        private MvxObservableCollection<string> mTransportTypesText;
        private Code mSelectedTransportType;
        private string mClaimAmount;
        private string mDestinationFrom;
        private string mDestinationTo;
        private string mDistance;
        private string mVehicleNumber;
        private string mOdometerFrom;
        private string mOdometerTo;

        private bool mIsMileage;
        private bool mIsDistanceEditable;
        private bool mIsAmountEditable;
        private bool mIsBus;

        /// <summary>
        /// One flag per picker command. While a flag is true on a touch platform, the next call of
        /// that command is dropped and the flag is cleared. On other platforms the flags stay true
        /// and have no effect.
        /// </summary>
        private bool isFirstOTRequestLoading;
        private bool isFirstClaimTypeLoading;
        private bool isFirstAllowanceTypeLoading;
        private bool isFirstTransportTypeLoading;
    }
}
