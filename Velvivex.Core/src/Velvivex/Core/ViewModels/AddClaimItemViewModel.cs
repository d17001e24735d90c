/*
 * Drives the screen for one claim item of type OT, Allowance or Transport, in Add, View or Edit
 * mode. Prepare reads the navigation parameter and chooses the mode. It builds picker lists from
 * the cached allowance and transport types with a "--" entry first, and copies any saved item into
 * the bound properties; LoadData then starts fetching the user's OT requests without waiting and
 * reselects a saved request when they arrive. Picker and date commands update the selection
 * properties, and the transport type's CodeName sets the mileage and bus flags that decide which
 * fields are editable, derived or required. AddClickAsync and UpdateClickAsync check the fields
 * for the selected type in a fixed order and build a new ClaimItem. They then either publish it
 * through the MvvmCross messenger or send it through the API service and publish the server's
 * result, and close the screen; on Touch, each picker handler drops its first callback once so
 * values restored in Prepare survive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Newtonsoft.Json;
using Velvivex.Core.Exceptions;
using Velvivex.Core.Helpers;
using Velvivex.Core.Messengers;
using Velvivex.Core.Models;
using Velvivex.Core.Services;

namespace Velvivex.Core.ViewModels
{
    /// <summary>
    /// Add is used when no item is given. View and Edit show an existing item, read-only or
    /// editable.
    /// </summary>
    public enum AddClaimItemMode {
        /// <summary>
        /// Prepare picks one of these once per visit from the parameter. ViewMode then decides
        /// whether the saved item is read at all and which of the add and update buttons show.
        /// </summary>
        Add,View,Edit
    }

    /// <summary>
    /// Screen for one claim item. The item is either sent to the server for an existing claim or
    /// handed back through the messenger to a claim being drafted.
    /// </summary>
    public class AddClaimItemViewModel : BaseViewModel<InputAddClaimItem>
    {
        /// <summary>
        /// The base constructor takes the progress service before the platform service, so the
        /// arguments are passed on in a different order than received. No screen state is set here;
        /// Prepare does that.
        /// </summary>
        public AddClaimItemViewModel(IMvxNavigationService navigationService, IMessageboxService messageboxService, IPlatformService platformService, IProgressService progressService, IApiService apiService, ICacheService cacheService) : base(navigationService,messageboxService, progressService, platformService, apiService, cacheService)
        {
        }


        #region Properties
        /// <summary>
        /// Holds the destination returned by the last mileage default fetch. It is used to prefill
        /// DestinationFrom and to clear that prefill again.
        /// </summary>
        private string mDefaultDestinationFrom;


        /// <summary>
        /// Set from outside by the platform view. Each date-time click handler checks it for null
        /// before opening a picker, so the date commands do nothing until a view is attached.
        /// </summary>
        public IAddClaimItemView View { get; set; }

        private BriefClaim mClaim;
        /// <summary>
        /// The claim that owns the item, or null when the item belongs to a claim still being
        /// drafted. AddClickAsync branches on it, and UpdateClickAsync reads its ObjectID when
        /// sending an update for a stored item.
        /// </summary>
        public BriefClaim Claim
        {
            get => mClaim;
            set
            {
                mClaim = value;
                RaisePropertyChanged(() => Claim);
            }
        }

        private ClaimItem mClaimItem;
        /// <summary>
        /// The item being shown, or null in Add mode. Prepare copies its saved values into the
        /// screen fields, GetOTRequestsAsync reselects its OTRequest, and UpdateClickAsync checks
        /// its ObjectID and passes it along as the entry to be replaced.
        /// </summary>
        public ClaimItem ClaimItem
        {
            get => mClaimItem;
            set
            {
                mClaimItem = value;
                RaisePropertyChanged(() => ClaimItem);
            }
        }

        private AddClaimItemMode mViewMode =  AddClaimItemMode.Add;
        /// <summary>
        /// Starts as Add and is overwritten by every path through Prepare, whose switch on it sets
        /// the buttons and decides whether ClaimItem is read.
        /// </summary>
        public AddClaimItemMode ViewMode
        {
            get => mViewMode;
            set
            {
                mViewMode = value;
                RaisePropertyChanged(() => ViewMode);
            }
        }

        /// <summary>
        /// A mileage item keeps amount and distance read-only whatever IsEditable is, because
        /// distance comes from the odometer readings. The IsMileage setter applies the same rule,
        /// so the result is the same whichever of the two is set last.
        /// </summary>
        private bool mIsEditable;
        public bool IsEditable
        {
            get => mIsEditable;
            set
            {
                mIsEditable = value;

                RaisePropertyChanged(() => IsEditable);

                // IsMileage is read as it stands at this moment. In Prepare, IsEditable is
                // assigned before any transport type is restored, so mileage is still false and
                // both fields first follow IsEditable; a later IsMileage of true then locks them.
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

        private bool mIsNew;
        /// <summary>
        /// Set to true only by Prepare, for an item added with a parameter. TransportTypeClick
        /// requires it before fetching mileage defaults, so View, Edit and an Add without a
        /// parameter never get odometer or vehicle values from the server.
        /// </summary>
        public bool IsNew
        {
            get => mIsNew;
            set
            {
                mIsNew = value;
                RaisePropertyChanged(() => IsNew);
            }
        }

        /// <summary>
        /// These strings are matched literally by ClaimTypeItemClick, AddClickAsync and
        /// UpdateClickAsync. Renaming one here means renaming every case.
        /// </summary>
        private List<string> mClaimTypes = new List<string>() { "OT", "Allowance", "Transport" };
        public List<string> ClaimTypes
        {
            get => mClaimTypes;
            set
            {
                mClaimTypes = value;
                RaisePropertyChanged(() => ClaimTypes);
            }
        }

        private string mSelectedClaimType;
        /// <summary>
        /// AddClickAsync and UpdateClickAsync switch on this text, and only the three names in
        /// ClaimTypes fill any type-specific fields of the item they build. Prepare sets it in
        /// every mode, and ClaimTypeItemClick replaces it when the user picks.
        /// </summary>
        public string SelectedClaimType
        {
            get => mSelectedClaimType;
            set
            {
                mSelectedClaimType = value;
                RaisePropertyChanged(() => SelectedClaimType);
            }
        }

        private bool mIsOTClaim;
        /// <summary>
        /// Wherever Prepare or ClaimTypeItemClick assigns IsOTClaim, IsAllowanceClaim and
        /// IsTransportClaim, it sets all three together with exactly one of them true, so the flags
        /// follow SelectedClaimType for the known names.
        /// </summary>
        public bool IsOTClaim
        {
            get => mIsOTClaim;
            set
            {
                mIsOTClaim = value;
                RaisePropertyChanged(() => IsOTClaim);
            }
        }

        private bool mIsAllowanceClaim;
        public bool IsAllowanceClaim
        {
            get => mIsAllowanceClaim;
            set
            {
                mIsAllowanceClaim = value;
                RaisePropertyChanged(() => IsAllowanceClaim);
            }
        }

        private bool mIsTransportClaim;
        public bool IsTransportClaim
        {
            get => mIsTransportClaim;
            set
            {
                mIsTransportClaim = value;
                RaisePropertyChanged(() => IsTransportClaim);
            }
        }

        private string mRemarks;
        /// <summary>
        /// Copied into the new item by both save methods for every claim type, and loaded from
        /// ClaimItem in View and Edit. Add mode leaves it null until the user types.
        /// </summary>
        public string Remarks
        {
            get => mRemarks;
            set
            {
                mRemarks = value;
                RaisePropertyChanged(() => Remarks);
            }
        }

        private bool mHasUpdateBtn;
        /// <summary>
        /// Prepare sets this true only in Edit mode and HasAddBtn true only in Add mode, so View
        /// mode shows neither button.
        /// </summary>
        public bool HasUpdateBtn
        {
            get => mHasUpdateBtn;
            set
            {
                mHasUpdateBtn = value;
                RaisePropertyChanged(() => HasUpdateBtn);
            }
        }

        private bool mHasAddBtn;
        public bool HasAddBtn
        {
            get => mHasAddBtn;
            set
            {
                mHasAddBtn = value;
                RaisePropertyChanged(() => HasAddBtn);
            }
        }

        /// <summary>
        /// Keeps OTRequestNames index-for-index with OTRequests. A picked number can then be mapped
        /// back with IndexOf. On null the name list is cleared in place, so its change is raised
        /// here by hand.
        /// </summary>
        private List<OTRequest> mOTRequests = new List<OTRequest>();
        public List<OTRequest> OTRequests
        {
            get => mOTRequests;
            set
            {
                mOTRequests = value;
                // Each request's ObjectNumber becomes its display name. The "--" placeholder that
                // GetOTRequestsAsync puts first therefore shows as "--" and maps back to index 0.
                if (value != null)
                    OTRequestNames = value.Select(item => item.ObjectNumber).ToList();
                else
                {
                    OTRequestNames.Clear();
                    RaisePropertyChanged(() => OTRequestNames);
                }

                RaisePropertyChanged(() => OTRequests);
            }
        }

        private List<string> mOTRequestNames = new List<string>();
        public List<string> OTRequestNames
        {
            get => mOTRequestNames;
            set
            {
                mOTRequestNames = value;
                RaisePropertyChanged(() => OTRequestNames);
            }
        }

        private OTRequest mSelectedOTRequest;
        /// <summary>
        /// Null stands for no request. Both save methods refuse an OT item while it is null, and
        /// otherwise take the item's ID and both dates from it.
        /// </summary>
        public OTRequest SelectedOTRequest
        {
            get => mSelectedOTRequest;
            set
            {
                mSelectedOTRequest = value;
                RaisePropertyChanged(() => SelectedOTRequest);
            }
        }

        private string mOTType;
        /// <summary>
        /// OTType, OTJobType, Reason, OTStartDateTime and OTEndDateTime are display text filled by
        /// HandleOTRequestNumber, with "--" for missing values. The save methods do not read them;
        /// an OT item takes its data from SelectedOTRequest.
        /// </summary>
        public string OTType
        {
            get => mOTType;
            set
            {
                mOTType = value;
                RaisePropertyChanged(() => OTType);
            }
        }

        private string mOTJobType;
        public string OTJobType
        {
            get => mOTJobType;
            set
            {
                mOTJobType = value;
                RaisePropertyChanged(() => OTJobType);
            }
        }

        private string mReason;
        public string Reason
        {
            get => mReason;
            set
            {
                mReason = value;
                RaisePropertyChanged(() => Reason);
            }
        }

        private bool mIsChargeableToCustomer;
        /// <summary>
        /// Set from the chosen request by HandleOTRequestNumber and flipped by
        /// ChargeableToCustomerClick. Picking another request sets it again from that request,
        /// discarding any manual toggle.
        /// </summary>
        public bool IsChargeableToCustomer
        {
            get => mIsChargeableToCustomer;
            set
            {
                mIsChargeableToCustomer = value;
                RaisePropertyChanged(() => IsChargeableToCustomer);
            }
        }

        private string mOTStartDateTime;
        /// <summary>
        /// Holds formatted text rather than a DateTime, because it only displays the request's
        /// start, or "--" when there is none.
        /// </summary>
        public string OTStartDateTime
        {
            get => mOTStartDateTime;
            set
            {
                mOTStartDateTime = value;
                RaisePropertyChanged(() => OTStartDateTime);
            }
        }

        private string mOTEndDateTime;
        public string OTEndDateTime
        {
            get => mOTEndDateTime;
            set
            {
                mOTEndDateTime = value;
                RaisePropertyChanged(() => OTEndDateTime);
            }
        }

        private DateTime? mAllowanceStartDateTime;
        /// <summary>
        /// Written by Prepare from the saved item and by the picker callback in
        /// AllowanceStartDateTimeClick. The save methods require it and require it to be earlier
        /// than AllowanceEndDateTime.
        /// </summary>
        public DateTime? AllowanceStartDateTime
        {
            get => mAllowanceStartDateTime;
            set
            {
                mAllowanceStartDateTime = value;

                // The display text follows the value and is empty when the value is null. Prepare
                // may replace it with "--" afterwards.
                AllowanceStartDateTimeText = mAllowanceStartDateTime != null ?
                    DateHelper.ToDateTimeString(mAllowanceStartDateTime) : string.Empty;

                RaisePropertyChanged(() => AllowanceStartDateTime);
            }
        }

        private string mAllowanceStartDateTimeText;
        /// <summary>
        /// Display only. The save methods check the DateTime? value, so a "--" placeholder that
        /// Prepare puts here never reaches the item.
        /// </summary>
        public string AllowanceStartDateTimeText
        {
            get => mAllowanceStartDateTimeText;
            set
            {
                mAllowanceStartDateTimeText = value;
                RaisePropertyChanged(() => AllowanceStartDateTimeText);
            }
        }

        private DateTime? mAllowanceEndDateTime;
        /// <summary>
        /// Same pattern as the start value. Both save methods also reject an end later than
        /// DateTime.Now at the moment of the tap.
        /// </summary>
        public DateTime? AllowanceEndDateTime
        {
            get => mAllowanceEndDateTime;
            set
            {
                mAllowanceEndDateTime = value;

                AllowanceEndDateTimeText = mAllowanceEndDateTime != null ?
                   DateHelper.ToDateTimeString(mAllowanceEndDateTime)
                    : string.Empty;

                RaisePropertyChanged(() => AllowanceEndDateTime);
            }
        }


        private string mAllowanceEndDateTimeText;
        public string AllowanceEndDateTimeText
        {
            get => mAllowanceEndDateTimeText;
            set
            {
                mAllowanceEndDateTimeText = value;
                RaisePropertyChanged(() => AllowanceEndDateTimeText);
            }
        }

        /// <summary>
        /// On Touch the first allowance-type callback is ignored. This keeps the selection restored
        /// in Prepare from being replaced by it.
        /// </summary>
        private bool isFirstAllowanceTypeLoading = true;
        /// <summary>
        /// Prepare assigns a copy of the cached allowance types with a "--" entry at index 0.
        /// AllowanceTypeClick and Prepare both look a picked or saved name up in this list.
        /// </summary>
        private List<Code> mAllowanceType = new List<Code>();
        public List<Code> AllowanceType
        {
            get => mAllowanceType;
            set
            {
                mAllowanceType = value;
                RaisePropertyChanged(() => AllowanceType);

                // The text list is refilled in place, so a picker bound to the same collection
                // sees the change. Lookups elsewhere find a picked name in AllowanceType by its
                // ObjectName, so entries skipped here for an empty ObjectName do not shift them.
                AllowanceTypeText.Clear();

                if (mAllowanceType != null)
                    AllowanceTypeText.AddRange(mAllowanceType.Where(item => !string.IsNullOrEmpty(item.ObjectName)).Select(item => item.ObjectName));
            }
        }

        private MvxObservableCollection<string> mAllowanceTypeText = new MvxObservableCollection<string>();
        /// <summary>
        /// Assigning a new collection here raises a change for that new instance, whereas the
        /// AllowanceType setter refills the current instance in place.
        /// </summary>
        public MvxObservableCollection<string> AllowanceTypeText
        {
            get => mAllowanceTypeText;
            set
            {
                mAllowanceTypeText = value;
                RaisePropertyChanged(() => AllowanceTypeText);
            }
        }

        private Code mSelectedAllowanceType;
        /// <summary>
        /// Null means none chosen, either from "--" or from a saved name that was not found. Both
        /// save methods demand it for an Allowance item and copy only its ObjectName and ObjectID.
        /// </summary>
        public Code SelectedAllowanceType
        {
            get => mSelectedAllowanceType;
            set
            {
                mSelectedAllowanceType = value;
                RaisePropertyChanged(() => SelectedAllowanceType);
            }
        }

        private DateTime? mTransportStartDateTime;
        /// <summary>
        /// Transport start and end follow the allowance dates: set by Prepare or by a picker
        /// callback, shown through their text properties, and checked for order and for not lying
        /// in the future when saving.
        /// </summary>
        public DateTime? TransportStartDateTime
        {
            get => mTransportStartDateTime;
            set
            {
                mTransportStartDateTime = value;

                TransportStartDateTimeText = mTransportStartDateTime != null ?
                    DateHelper.ToDateTimeString(mTransportStartDateTime) : string.Empty;

                RaisePropertyChanged(() => TransportStartDateTime);
            }
        }

        private string mTransportStartDateTimeText;
        public string TransportStartDateTimeText
        {
            get => mTransportStartDateTimeText;
            set
            {
                mTransportStartDateTimeText = value;
                RaisePropertyChanged(() => TransportStartDateTimeText);
            }
        }

        private DateTime? mTransportEndDateTime;
        public DateTime? TransportEndDateTime
        {
            get => mTransportEndDateTime;
            set
            {
                mTransportEndDateTime = value;

                TransportEndDateTimeText = mTransportEndDateTime != null ?
                   DateHelper.ToDateTimeString(mTransportEndDateTime)
                    : string.Empty;

                RaisePropertyChanged(() => TransportEndDateTime);
            }
        }


        private string mTransportEndDateTimeText;
        public string TransportEndDateTimeText
        {
            get => mTransportEndDateTimeText;
            set
            {
                mTransportEndDateTimeText = value;
                RaisePropertyChanged(() => TransportEndDateTimeText);
            }
        }

        /// <summary>
        /// Same one-time Touch skip as isFirstAllowanceTypeLoading, applied by TransportTypeClick.
        /// </summary>
        private bool isFirstTransportTypeLoading = true;
        private List<Code> mTransportTypes = new List<Code>();
        /// <summary>
        /// Prepare assigns a copy of the cached transport types with "--" first. Prepare maps a
        /// saved name to an entry through TransportTypesText, while TransportTypeClick finds a
        /// picked name directly in this list.
        /// </summary>
        public List<Code> TransportTypes
        {
            get => mTransportTypes;
            set
            {
                mTransportTypes = value;

                RaisePropertyChanged(() => TransportTypes);


                // Same in-place refill as AllowanceTypeText. Indexes into TransportTypesText are
                // used to read TransportTypes, so both must stay aligned.
                TransportTypesText.Clear();

                if (mTransportTypes != null)
                    TransportTypesText.AddRange(mTransportTypes.Where(item => !string.IsNullOrEmpty(item.ObjectName))
                        .Select(item => item.ObjectName));
            }
        }


        private MvxObservableCollection<string> mTransportTypesText = new MvxObservableCollection<string>();
        public MvxObservableCollection<string> TransportTypesText
        {
            get => mTransportTypesText;
            set
            {
                mTransportTypesText = value;
                RaisePropertyChanged(() => TransportTypesText);
            }
        }

        private Code mSelectedTransportType;
        /// <summary>
        /// Its CodeName drives IsMileage and IsBus, both in Prepare and in TransportTypeClick, and
        /// is also sent to fetch mileage defaults. Its ObjectName and ObjectID are what the saved
        /// item keeps.
        /// </summary>
        public Code SelectedTransportType
        {
            get => mSelectedTransportType;
            set
            {
                mSelectedTransportType = value;
                RaisePropertyChanged(() => SelectedTransportType);
            }
        }

        private string mClaimAmount;
        /// <summary>
        /// Text from the entry. Prepare fills it from the saved amount; the save methods parse it
        /// with double.TryParse only for a non-mileage transport item, where it is required.
        /// </summary>
        public string ClaimAmount
        {
            get => mClaimAmount;
            set
            {
                mClaimAmount = value;
                RaisePropertyChanged(() => ClaimAmount);
            }
        }

        private string mDestinationFrom;
        /// <summary>
        /// TransportTypeClick may prefill it from the stored default when a mileage type is picked
        /// while the field is empty. It is required for mileage items and, otherwise, only when
        /// IsBus is true.
        /// </summary>
        public string DestinationFrom
        {
            get => mDestinationFrom;
            set
            {
                mDestinationFrom = value;
                RaisePropertyChanged(() => DestinationFrom);
            }
        }

        private string mDestinationTo;
        public string DestinationTo
        {
            get => mDestinationTo;
            set
            {
                mDestinationTo = value;
                RaisePropertyChanged(() => DestinationTo);
            }
        }

        private string mDistance;
        /// <summary>
        /// Derived from the odometer readings while IsMileage is true, and typed or loaded
        /// otherwise. The save methods parse it with double.TryParse, and empty text is sent as 0.
        /// </summary>
        public string Distance
        {
            get => mDistance;
            set
            {
                mDistance = value;
                RaisePropertyChanged(() => Distance);
            }
        }
        private string mVehicleNumber;
        /// <summary>
        /// Required only for mileage items. For a new item it can be filled from the server's
        /// default vehicle number when a mileage type is picked.
        /// </summary>
        public string VehicleNumber
        {
            get => mVehicleNumber;
            set
            {
                mVehicleNumber = value;
                RaisePropertyChanged(() => VehicleNumber);
            }
        }

        /// <summary>
        /// On Touch the text is trimmed and a non-numeric entry is dropped, so the field keeps its
        /// previous value. The change is still raised so the bound entry shows that kept value
        /// again. Empty input clears the field to an empty string. Other platforms store the value
        /// unchanged.
        /// </summary>
        private string mOdometerFrom;
        public string OdometerFrom
        {
            get => mOdometerFrom;
            set
            {
                if (mPlatformService.OS == OS.Touch)
                {
                    value = value?.Trim();

                    if (string.IsNullOrEmpty(value))
                        mOdometerFrom = string.Empty;
                    else
                    {
                        // long.TryParse accepts an optional leading sign, so "-5" is stored. Text
                        // such as "12a" or "1,000" is rejected, and the previous reading stays.
                        if (long.TryParse(value, out long result))
                            mOdometerFrom = value;
                    }


                    RaisePropertyChanged(() => OdometerFrom);
                }
                else
                {
                    mOdometerFrom = value;
                    RaisePropertyChanged(() => OdometerFrom);
                }

                // Distance is derived as OdometerTo minus OdometerFrom whenever a mileage type is
                // selected. Blank or unparsable readings count as 0. For example, 12000 and 12045
                // give "45", and an empty From with To 12045 gives "12045".
                if (IsMileage)
                {
                    int.TryParse(OdometerFrom, out int from);
                    int.TryParse(OdometerTo, out int to);
                    // For example, From 12045 and To 12000 give "-45". Saving later rejects that
                    // pair, because To must be strictly greater than From.
                    Distance = ((to - from).ToString()) ?? "";
                }
            }
        }

        /// <summary>
        /// Mirrors OdometerFrom: the same Touch filtering applies, and Distance is recomputed from
        /// both readings when a mileage type is selected.
        /// </summary>
        private string mOdometerTo;
        public string OdometerTo
        {
            get => mOdometerTo;
            set
            {
                if (mPlatformService.OS == OS.Touch)
                {
                    value = value?.Trim();

                    if (string.IsNullOrEmpty(value))
                        mOdometerTo = string.Empty;
                    else
                    {
                        // Same filter as OdometerFrom. For example, " 12045 " is stored as
                        // "12045", and "abc" leaves the previous reading in place.
                        if (long.TryParse(value, out long result))
                            mOdometerTo = value;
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
                    int.TryParse(OdometerFrom, out int from);
                    int.TryParse(OdometerTo, out int to);
                    // Recomputed after To is stored, so the subtraction always uses the filtered
                    // text. For example, From "100" with an empty To gives "-100", because the
                    // empty reading parses to 0.
                    Distance = ((to - from).ToString()) ?? "";
                }
            }
        }

        /// <summary>
        /// See IsEditable: mileage forces amount and distance read-only, otherwise they follow
        /// IsEditable.
        /// </summary>
        private bool mIsMileage;
        public bool IsMileage
        {
            get => mIsMileage;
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
                    // Turning mileage off restores both fields to the current IsEditable, so in
                    // View mode they stay read-only.
                    IsAmountEditable = IsEditable;
                    IsDistanceEditable = IsEditable;
                }
            }
        }

        private bool mIsDistanceEditable;
        /// <summary>
        /// IsDistanceEditable and IsAmountEditable are written only by the IsEditable and IsMileage
        /// setters, never by the commands on this screen.
        /// </summary>
        public bool IsDistanceEditable
        {
            get => mIsDistanceEditable;
            set
            {
                mIsDistanceEditable = value;
                RaisePropertyChanged(() => IsDistanceEditable);
            }
        }

        private bool mIsAmountEditable;
        public bool IsAmountEditable
        {
            get => mIsAmountEditable;
            set
            {
                mIsAmountEditable = value;
                RaisePropertyChanged(() => IsAmountEditable);
            }
        }

        private bool mIsBus;
        /// <summary>
        /// Prepare clears it in every mode, and it is set again only from a transport type's
        /// CodeName. When true, it adds the destination checks to non-mileage saves.
        /// </summary>
        public bool IsBus
        {
            get => mIsBus;
            set
            {
                mIsBus = value;
                RaisePropertyChanged(() => IsBus);
            }
        }
        #endregion

        #region Lifecyle methods

        /// <summary>
        /// A null parameter or a null ClaimItem opens Add mode with editing on. A given item opens
        /// Edit or View depending on IsEditable. IsNew is set only when a parameter arrives without
        /// an item, and it alone allows mileage defaults to be fetched.
        /// </summary>
        public override void Prepare(InputAddClaimItem parameter)
        {
            // Claim, ClaimItem and IsEditable are taken from the parameter before the mode is
            // chosen, because the mode depends on whether an item was given and on IsEditable.
            if (parameter != null)
            {
                Claim = parameter.Claim;
                ClaimItem = parameter.ClaimItem;
                IsEditable = parameter.IsEditable;

                if (ClaimItem != null)
                {
                    if (IsEditable)
                        ViewMode = AddClaimItemMode.Edit;
                    else
                        ViewMode = AddClaimItemMode.View;
                }
                else
                {
                    // A new item is always editable, whatever IsEditable the parameter carried.
                    IsEditable = true;
                    IsNew = true;
                    ViewMode = AddClaimItemMode.Add;
                }
            }
            else
            {
                // Without a parameter, Claim stays null and IsNew stays false. An item added here
                // therefore goes out through the messenger, and no mileage defaults are fetched.
                ClaimItem = null;
                IsEditable = true;
                ViewMode = AddClaimItemMode.Add;
            }

            // Copies are taken so the "--" placeholder is inserted into these lists only, not into
            // the source lists.
            var allowanceType = new List<Code>(mCacheService.AllowanceTypes);
            var transportTypes = new List<Code>(mCacheService.TransportTypes);

            // Index 0 stands for "no type". The click handlers turn "--" into a null selection.
            allowanceType.Insert(0, new Code() { ObjectName = "--" });
            transportTypes.Insert(0, new Code() { ObjectName = "--" });

            // Assigned before the switch, because View and Edit look up the saved type names in
            // the text lists these setters fill.
            AllowanceType = allowanceType;
            TransportTypes = transportTypes;

            // Reset in every mode; only the Transport case below sets it again from the restored
            // type.
            IsBus = false;

            switch (ViewMode)
            {
                case AddClaimItemMode.Add:
                    {
                        // Add starts on OT with no allowance or transport type. The OT detail
                        // fields get their placeholders once GetOTRequestsAsync has loaded the
                        // list and run HandleOTRequestNumber with "--".
                        SelectedClaimType = "OT";
                        IsOTClaim = true;
                        IsAllowanceClaim = false;
                        IsTransportClaim = false;

                        HasAddBtn = true;
                        HasUpdateBtn = false;

                        SelectedAllowanceType = null;
                        SelectedTransportType = null;
                    }
                    break;
                case AddClaimItemMode.View:
                case AddClaimItemMode.Edit:
                    {
                        // View and Edit load the saved values. A ClaimType other than 0, 1 or 2
                        // loads only Remarks and the buttons.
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

                        // The numeric ClaimType codes 0, 1 and 2 map to OT, Allowance and
                        // Transport, the same codes the Add and Update methods write.
                        switch (ClaimItem.ClaimType)
                        {
                            // OT items load nothing more here. GetOTRequestsAsync later reselects
                            // ClaimItem.OTRequest and fills the detail fields.
                            case 0:
                                {
                                    SelectedClaimType = "OT";
                                    IsOTClaim = true;
                                    IsAllowanceClaim = false;
                                    IsTransportClaim = false;
                                }
                                break;
                            case 1:
                                {
                                    SelectedClaimType = "Allowance";
                                    IsOTClaim = false;
                                    IsAllowanceClaim = true;
                                    IsTransportClaim = false;

                                    // These setters also fill the text fields, which the next two
                                    // lines then check for emptiness.
                                    AllowanceStartDateTime = ClaimItem.StartDateTime;
                                    AllowanceEndDateTime = ClaimItem.EndDateTime;
                                    // Missing dates show as "--" in both View and Edit.
                                    AllowanceStartDateTimeText = string.IsNullOrEmpty(AllowanceStartDateTimeText) ? "--" : AllowanceStartDateTimeText;
                                    AllowanceEndDateTimeText = string.IsNullOrEmpty(AllowanceEndDateTimeText) ? "--" : AllowanceEndDateTimeText;

                                    if (ClaimItem.AllowanceType != null &&
                                        !string.IsNullOrEmpty(ClaimItem.AllowanceType.ObjectName))
                                    {
                                        // A saved name that is not in the current list leaves no
                                        // type selected, so saving again asks for a type to be
                                        // picked.
                                        var index = AllowanceTypeText.IndexOf(ClaimItem.AllowanceType.ObjectName);

                                        if (index >= 0)
                                            SelectedAllowanceType = AllowanceType[index];
                                        else
                                            SelectedAllowanceType = null;
                                    }
                                    else
                                        SelectedAllowanceType = null;
                                }
                                break;
                            case 2:
                                {
                                    SelectedClaimType = "Transport";
                                    IsOTClaim = false;
                                    IsAllowanceClaim = false;
                                    IsTransportClaim = true;

                                    TransportStartDateTime = ClaimItem.StartDateTime;
                                    TransportEndDateTime = ClaimItem.EndDateTime;
                                    TransportStartDateTimeText = string.IsNullOrEmpty(TransportStartDateTimeText) ?
                                        "--" : TransportStartDateTimeText;
                                    TransportEndDateTimeText = string.IsNullOrEmpty(TransportEndDateTimeText) ?
                                        "--" : TransportEndDateTimeText;

                                    // A missing destination shows as an empty field when editable,
                                    // so it can be typed into, and as "--" when read-only.
                                    DestinationFrom = string.IsNullOrEmpty(ClaimItem.DestinationFrom) ? IsEditable ? "" : "--" : ClaimItem.DestinationFrom;
                                    DestinationTo = string.IsNullOrEmpty(ClaimItem.DestinationTo) ? IsEditable ? "" : "--" : ClaimItem.DestinationTo;
                                    // Rounded to two places. For example, 12.3456 shows as "12.35"
                                    // and a null amount as "0".
                                    ClaimAmount = Math.Round(ClaimItem.Amount ?? 0, 2).ToString();
                                    Distance = Math.Round(ClaimItem.Distance ?? 0, 2).ToString();

                                    if (ClaimItem.TransportType != null &&
                                        !string.IsNullOrEmpty(ClaimItem.TransportType.ObjectName))
                                    {
                                        // Same lookup as for allowance types. A missing saved
                                        // transport name gives a null type, which also turns
                                        // IsMileage and IsBus off below.
                                        var index = TransportTypesText.IndexOf(ClaimItem.TransportType.ObjectName);

                                        if (index >= 0)
                                            SelectedTransportType = TransportTypes[index];
                                        else
                                            SelectedTransportType = null;
                                    }
                                    else
                                    {
                                        SelectedTransportType = null;
                                    }

                                    // Set IsMileage before the odometer fields are assigned below.
                                    // The odometer setters then recompute Distance and overwrite
                                    // the saved value loaded just above. For example, with saved
                                    // readings 100 and 150, Distance passes through "-100" after
                                    // OdometerFrom is set and ends at "50" after OdometerTo is
                                    // set. Mileage is detected by a case-insensitive "mileage"
                                    // substring in CodeName.
                                    IsMileage = SelectedTransportType != null &&
                                        SelectedTransportType.CodeName.ToLower().Contains("mileage");

                                    // Bus, MRT and taxi types are detected by substring. For them,
                                    // non-mileage validation also requires both destinations.
                                    IsBus = SelectedTransportType != null &&
                                        (SelectedTransportType.CodeName.ToLower().Contains("bus") || SelectedTransportType.CodeName.ToLower().Contains("mrt") || SelectedTransportType.CodeName.ToLower().Contains("taxi"));

                                    // A null reading shows as empty text rather than "0".
                                    OdometerFrom = ClaimItem.OdometerFrom == null ? "" : ClaimItem.OdometerFrom.ToString() ?? "";
                                    OdometerTo = ClaimItem.OdometerTo == null ? "": ClaimItem.OdometerTo.ToString() ?? "";
                                    // Loaded as saved, without a placeholder.
                                    VehicleNumber = ClaimItem.VehicleNumber;
                                }
                                break;
                        }
                    }
                    break;
            }
        }

        public async override System.Threading.Tasks.Task Initialize()
        {
            // Adds nothing beyond the base initialization.
            await base.Initialize();
        }

        /// <summary>
        /// The OT request list loads without being awaited, so the screen shows before it arrives.
        /// </summary>
        protected override void LoadData()
        {
            base.LoadData();
            // It reads ClaimItem, set in Prepare, to reselect a saved request once the list
            // arrives.
            GetOTRequestsAsync();
        }
        #endregion

        #region Button Clicks Command
        private MvxCommand<string> mOTRequestItemClickCommand;
        private bool isFirstOTRequestLoading = true;
        /// <summary>
        /// Created on first read and reused afterwards, like every command property on this screen.
        /// </summary>
        public MvxCommand<string> OTRequestItemClickCommand
        {
            get
            {
                mOTRequestItemClickCommand = mOTRequestItemClickCommand ?? new MvxCommand<string>(OTRequestItemClick);
                return mOTRequestItemClickCommand;
            }
        }

        private void OTRequestItemClick(string request)
        {
            // The first OT request callback on Touch is dropped once, like the other pickers on
            // this screen.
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
        /// Turns a request number into a selection and the OT display fields. The picker handler
        /// and GetOTRequestsAsync both call it; GetOTRequestsAsync does so only after assigning
        /// OTRequests, so the name exists in OTRequestNames.
        /// </summary>
        private void HandleOTRequestNumber(string requestNumber)
        {
            // "--" means no request. The detail fields are reset to placeholders and chargeable is
            // turned off.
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
                // Relies on OTRequestNames being parallel to OTRequests. The number passed in must
                // be one of the listed names.
                var index = OTRequestNames.IndexOf(requestNumber);

                // For example, with names "--", "A1" and "B2", picking "B2" gives index 2 and
                // selects the third entry of OTRequests.
                SelectedOTRequest = OTRequests[index];

                // Both Reason and OTJobType are filled from ReasonForOT, with "--" when it is
                // absent.
                Reason = SelectedOTRequest.ReasonForOT != null ? SelectedOTRequest.ReasonForOT.ObjectName : "--";
                OTJobType = SelectedOTRequest.ReasonForOT != null ? SelectedOTRequest.ReasonForOT.ObjectName : "--";
                OTType = SelectedOTRequest.OTType;
                // Any value other than exactly "No" is treated as chargeable.
                IsChargeableToCustomer = SelectedOTRequest.IsChargeableToCustomer.Equals("No") ? false : true;

                // A null start or end shows as "--". Otherwise DateHelper formats it the same way
                // as the allowance and transport date texts.
                OTStartDateTime = SelectedOTRequest.StartDateTime == null ? "--" : DateHelper.ToDateTimeString(SelectedOTRequest.StartDateTime);
                OTEndDateTime = SelectedOTRequest.EndDateTime == null ? "--" : DateHelper.ToDateTimeString(SelectedOTRequest.EndDateTime);
            }
        }

        private MvxCommand mAllowanceStartDateTimeClickCommand;
        public MvxCommand AllowanceStartDateTimeClickCommand
        {
            get
            {
                mAllowanceStartDateTimeClickCommand = mAllowanceStartDateTimeClickCommand ?? new MvxCommand(AllowanceStartDateTimeClick);
                return mAllowanceStartDateTimeClickCommand;
            }
        }

        /// <summary>
        /// The picker opens only when a view is attached and the item is editable. The chosen value
        /// then also refreshes the matching text field through the property setter.
        /// </summary>
        private void AllowanceStartDateTimeClick()
        {
            if (View != null && IsEditable)
            {
                // The callback writes through the property setter, which also refreshes
                // AllowanceStartDateTimeText. The current value is passed to the picker.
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
                mAllowanceEndDateTimeClickCommand = mAllowanceEndDateTimeClickCommand ?? new MvxCommand(AllowanceEndDateTimeClick);
                return mAllowanceEndDateTimeClickCommand;
            }
        }

        private void AllowanceEndDateTimeClick()
        {
            // Same guard and callback as the allowance start picker, writing AllowanceEndDateTime.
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
                mTransportStartDateTimeClickCommand = mTransportStartDateTimeClickCommand ?? new MvxCommand(TransportStartDateTimeClick);
                return mTransportStartDateTimeClickCommand;
            }
        }

        private void TransportStartDateTimeClick()
        {
            // Same guard as the allowance pickers. The callback sets TransportStartDateTime and,
            // through it, TransportStartDateTimeText.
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
                mTransportEndDateTimeClickCommand = mTransportEndDateTimeClickCommand ?? new MvxCommand(TransportEndDateTimeClick);
                return mTransportEndDateTimeClickCommand;
            }
        }

        private void TransportEndDateTimeClick()
        {
            // Same as the transport start picker, writing TransportEndDateTime.
            if (View != null && IsEditable)
            {
                View.ShowDateTimePicker(TransportEndDateTime, (datetime) =>
                {
                    TransportEndDateTime = datetime;
                });
            }
        }

        /// <summary>
        /// One-time flag for ClaimTypeItemClick. Once the first Touch callback has been dropped, it
        /// stays false for the rest of the screen's life.
        /// </summary>
        private bool isFirstClaimTypeLoading = true;
        private MvxCommand<string> mClaimTypeItemClickCommand;
        public MvxCommand<string> ClaimTypeItemClickCommand
        {
            get
            {
                mClaimTypeItemClickCommand = mClaimTypeItemClickCommand ?? new MvxCommand<string>(ClaimTypeItemClick);
                return mClaimTypeItemClickCommand;
            }
        }

        private void ClaimTypeItemClick(string item)
        {
            // The first claim-type callback on Touch is dropped once, so the type set in Prepare
            // stays.
            if (isFirstClaimTypeLoading)
            {
                if (mPlatformService.OS == OS.Touch)
                {
                    isFirstClaimTypeLoading = false;
                    return;
                }
            }

            // An item that matches none of the cases still becomes SelectedClaimType, but the
            // three section flags are left unchanged.
            SelectedClaimType = item;

            // The case labels must match the ClaimTypes strings exactly, including case.
            switch (item)
            {
                case "OT":
                    IsOTClaim = true;
                    IsAllowanceClaim = false;
                    IsTransportClaim = false;
                    break;
                case "Allowance":
                    IsOTClaim = false;
                    IsAllowanceClaim = true;
                    IsTransportClaim = false;
                    break;
                case "Transport":
                    IsOTClaim = false;
                    IsAllowanceClaim = false;
                    IsTransportClaim = true;
                    break;
            }
        }

        private MvxCommand<string> mAllowanceTypeClickCommand;
        public MvxCommand<string> AllowanceTypeClickCommand
        {
            get
            {
                mAllowanceTypeClickCommand = mAllowanceTypeClickCommand ?? new MvxCommand<string>(AllowanceTypeClick);
                return mAllowanceTypeClickCommand;
            }
        }

        private void AllowanceTypeClick(string item)
        {
            // Only the very first callback on Touch is skipped. Later ones, and every callback on
            // other platforms, update the selection.
            if (isFirstAllowanceTypeLoading)
            {
                if (mPlatformService.OS == OS.Touch)
                {
                    isFirstAllowanceTypeLoading = false;
                    return;
                }
            }

            // "--" clears the selection. Any other name is looked up by its ObjectName in
            // AllowanceType.
            if (item.Equals("--"))
                SelectedAllowanceType = null;
            else
            {
                // FindIndex uses ordinal string equality, so the picked text must match ObjectName
                // exactly, including case.
                var index = AllowanceType.FindIndex(code => code.ObjectName == item);
                SelectedAllowanceType = AllowanceType[index];
            }
        }

        private MvxCommand<string> mTransportTypeClickCommand;
        public MvxCommand<string> TransportTypeClickCommand
        {
            get
            {
                mTransportTypeClickCommand = mTransportTypeClickCommand ?? new MvxCommand<string>(TransportTypeClick);
                return mTransportTypeClickCommand;
            }
        }

        /// <summary>
        /// Declared async void so the command can await the default fetch. Control returns to the
        /// caller at the first await.
        /// </summary>
        private async void TransportTypeClick(string item)
        {
            // The first transport-type callback on Touch is dropped once, keeping the type
            // restored in Prepare.
            if (isFirstTransportTypeLoading)
            {
                if (mPlatformService.OS == OS.Touch)
                {
                    isFirstTransportTypeLoading = false;
                    return;
                }
            }

            // "--" clears the type and both derived flags, so amount and distance become editable
            // again when IsEditable allows it.
            if (item.Equals("--"))
            {
                SelectedTransportType = null;
                IsMileage = false;
                IsBus = false;
            }
            else
            {
                // The name is looked up by its ObjectName in TransportTypes.
                var index = TransportTypes.FindIndex(code => code.ObjectName == item);
                SelectedTransportType = TransportTypes[index];

                // Both flags come from case-insensitive substring tests on CodeName. A CodeName
                // containing both "mileage" and "bus" sets both flags; the save methods test
                // IsMileage first, so the mileage rules apply.
                IsMileage = SelectedTransportType.CodeName.ToLower().Contains("mileage");
                IsBus = SelectedTransportType.CodeName.ToLower().Contains("bus") || SelectedTransportType.CodeName.ToLower().Contains("mrt") || SelectedTransportType.CodeName.ToLower().Contains("taxi");


                // Mileage defaults are fetched only for a new item, so switching type on an
                // existing item never overwrites its saved odometer or vehicle number. A missing
                // default odometer becomes "0".
                if (IsMileage && IsNew)
                {
                    // Progress and the network indicator are shown only around this fetch. The
                    // destination handling below runs without them.
                    mProgressService.ShowProgress();
                    mPlatformService.ShowNetworkIndicator();

                    // Progress is shown only for this fetch and hidden once it has returned or
                    // failed.
                    try
                    {
                        // The fetch is keyed by the type's CodeName, not by its ObjectID.
                        var defaultInfo = await mApiService.GetTransportClaimDefault(SelectedTransportType.CodeName);

                        if (defaultInfo != null)
                        {
                            // A null default odometer becomes "0". The OdometerFrom setter filters
                            // it and, since IsMileage is already true, recomputes Distance from
                            // the current OdometerTo.
                            OdometerFrom = (defaultInfo.DefaultOdometer ?? 0).ToString();
                            VehicleNumber = defaultInfo.DefaultVehicleNumber;
                            // Stored even when empty. The block below ignores an empty default, so
                            // an earlier default is replaced but not used.
                            mDefaultDestinationFrom = defaultInfo.DestinationFrom;
                        }
                    }
                    catch (SessionExpiredException)
                    {
                        // Session expiry is handed to the base class. The finally block still
                        // hides progress and the network indicator.
                        HandleSessionExpiredAsync();
                    }
                    finally
                    {
                        mProgressService.HideProgress();
                        mPlatformService.HideNetworkIndicator();
                    }
                }

                // mDefaultDestinationFrom persists across type changes. Switching to mileage fills
                // DestinationFrom only if it is empty. Switching away clears it only if it still
                // equals the default, so text the user typed is kept either way.
                if(!string.IsNullOrEmpty(mDefaultDestinationFrom))
                {
                    if(IsMileage)
                    {
                        if(string.IsNullOrEmpty(DestinationFrom))
                        {
                            // For example, a default of "Depot" fills an empty DestinationFrom.
                            // Switching to a non-mileage type then clears the field only while it
                            // still reads "Depot".
                            DestinationFrom = mDefaultDestinationFrom;
                        }
                    }
                    else
                    {
                        if(mDefaultDestinationFrom.Equals(DestinationFrom))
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
                mAddClickCommand = mAddClickCommand ?? new MvxCommand(AddClickAsync);
                return mAddClickCommand;
            }
        }

        /// <summary>
        /// Validation runs in a fixed order. The first failing rule shows a toast and returns, so
        /// nothing is published or sent.
        /// </summary>
        private async void AddClickAsync()
        {
            // A fresh ClaimItem is built each time, and nothing is copied from ClaimItem, so
            // fields this screen does not hold are left at their defaults.
            var item = new ClaimItem();

            // Stamped from the device clock when the button is tapped.
            item.CreatedDateTime = DateTime.Now;

            // The display name is kept next to the numeric ClaimType code that each case below
            // sets.
            item.ClaimTypeText = SelectedClaimType;

            item.Remarks = Remarks;

            // Only SelectedClaimType chooses the branch; the IsOTClaim, IsAllowanceClaim and
            // IsTransportClaim flags are not read here.
            switch (SelectedClaimType)
            {
                case "OT":
                    {
                        if (SelectedOTRequest == null)
                        {
                            mMessageboxService.ShowToast("OT Request is required", 1500);
                            return;
                        }
                        else
                        {
                            // OT uses code 0. Its ID and both dates come from the selected
                            // request, so no date on this screen is checked for OT.
                            item.ClaimType = 0;

                            item.OTRequest = SelectedOTRequest;
                            item.ClaimTypeID = SelectedOTRequest.ObjectID;

                            item.StartDateTime = SelectedOTRequest.StartDateTime;
                            item.EndDateTime = SelectedOTRequest.EndDateTime;
                        }
                    }
                    break;
                case "Allowance":
                    {
                        // The checks run start, end, order, future end and then type, and only the
                        // first failure is shown.
                        if (AllowanceStartDateTime == null)
                        {
                            mMessageboxService.ShowToast("Start Date is required", 1500);
                            return;
                        }
                        else
                        {
                            if (AllowanceEndDateTime == null)
                            {
                                mMessageboxService.ShowToast("End Date is required", 1500);
                                return;
                            }

                            // Start must be strictly before End, so equal times are rejected. End
                            // must not be later than the device clock at the moment of the tap.
                            if (AllowanceStartDateTime.Value.CompareTo(AllowanceEndDateTime.Value) >= 0)
                            {
                                mMessageboxService.ShowToast("End Date must be greater than Start Date", 1500);
                                return;
                            }

                            // For example, an end one minute after the device clock at the moment
                            // of the tap is rejected, while an end equal to it passes.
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

                            item.ClaimType = 1;
                            // Only the name and ID of the selected Code are copied into the new
                            // AllowanceType.
                            item.AllowanceType = new AllowanceType()
                            {
                                ObjectName = SelectedAllowanceType.ObjectName,
                                ObjectID = SelectedAllowanceType.ObjectID
                            };
                            // ClaimTypeID carries the allowance type's ObjectID.
                            item.ClaimTypeID = SelectedAllowanceType.ObjectID;
                            item.StartDateTime = AllowanceStartDateTime;
                            item.EndDateTime = AllowanceEndDateTime;
                        }
                    }
                    break;
                case "Transport":
                    {
                        // Values that a branch does not set stay 0 when sent. The mileage branch
                        // sends Amount 0, and the non-mileage branch sends both odometer readings
                        // as 0.
                        double dist = 0, amt = 0;
                        int odFrom = 0, odTo = 0;
                        
                        // Both paths share the type and date checks, then differ. Mileage needs a
                        // vehicle, both odometer readings and both destinations, while the other
                        // path needs an amount.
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
                            
                            if(string.IsNullOrEmpty(VehicleNumber))
                            {
                                mMessageboxService.ShowToast("Vehicle Number is required", 1500);
                                return;
                            }
                            
                            if (string.IsNullOrEmpty(OdometerFrom))
                            {
                                mMessageboxService.ShowToast("Odometer From is required", 1500);
                                return;
                            }
                            else
                            {
                                // The Touch setter keeps any text that long.TryParse accepts, but
                                // this check uses int.TryParse, so a reading beyond the int range
                                // is reported as invalid here.
                                if (!int.TryParse(OdometerFrom, out odFrom))
                                {
                                    mMessageboxService.ShowToast("Odometer From is invalid", 1500);
                                    return;
                                }
                            }

                            if (string.IsNullOrEmpty(OdometerTo))
                            {
                                mMessageboxService.ShowToast("Odometer To is required", 1500);
                                return;
                            }
                            else
                            {
                                if (!int.TryParse(OdometerTo, out odTo))
                                {
                                    mMessageboxService.ShowToast("Odometer To is invalid", 1500);
                                    return;
                                }

                                // Odometer To must be strictly greater. For example, 500 and 500
                                // are rejected.
                                if(odFrom >= odTo)
                                {
                                    mMessageboxService.ShowToast("Odometer To must be greater than Odometer From", 1500);
                                    return;
                                }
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

                            // A mileage distance is derived, not typed, so an unparsable value
                            // quietly becomes 0 instead of raising a toast.
                            if (!string.IsNullOrEmpty(Distance))
                            {
                                if (!double.TryParse(Distance, out dist))
                                {
                                    dist = 0;
                                }
                            }
                        }
                        else
                        {
                            // The type and date checks repeat the mileage path in the same order
                            // and with the same messages.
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

                            // Destinations are required here only for bus, MRT and taxi types.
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
                            else
                            {
                                // double.TryParse without a culture argument uses the current
                                // culture, so the accepted decimal separator depends on the device
                                // settings.
                                if (!double.TryParse(ClaimAmount, out amt))
                                {
                                    mMessageboxService.ShowToast("Amount is invalid", 1500);
                                    return;
                                }

                                // Distance is optional for non-mileage items. Leaving it empty
                                // sends 0.
                                if (!string.IsNullOrEmpty(Distance))
                                {
                                    if (!double.TryParse(Distance, out dist))
                                    {
                                        mMessageboxService.ShowToast("Distance is invalid", 1500);
                                        return;
                                    }
                                }
                            }
                        }

                        // Reached only after one branch has passed, so SelectedTransportType is
                        // not null here.
                        item.ClaimType = 2;
                        // Only the name and ID of the selected Code are copied into the new
                        // TransportType.
                        item.TransportType = new TransportType()
                        {
                            ObjectName = SelectedTransportType.ObjectName,
                            ObjectID = SelectedTransportType.ObjectID
                        };
                        item.ClaimTypeID = SelectedTransportType.ObjectID;
                        item.StartDateTime = TransportStartDateTime;
                        item.EndDateTime = TransportEndDateTime;
                        item.DestinationTo = DestinationTo;
                        item.DestinationFrom = DestinationFrom;
                        // For a mileage item the distance comes from the parsed derived text. For
                        // example, odometer readings 12000 and 12045 send 45.
                        item.Distance = dist;
                        item.Amount = amt;
                        item.OdometerFrom = odFrom;
                        item.OdometerTo = odTo;
                        item.VehicleNumber = VehicleNumber;
                    }
                    break;
            }

            // With no Claim, the item belongs to a claim still being drafted. It is published as
            // an Add message and the screen closes without a network call. With a Claim, it is
            // sent to the server first.
            if (Claim == null)
            {
                // The last two message arguments are null for an add. UpdateClickAsync passes the
                // original item as the last one for a replace.
                Mvx.IoCProvider.Resolve<IMvxMessenger>().
                    Publish(new ClaimItemMessage(this, item, ClaimItemType.Add, null, null));
                await mNavigationService.Close(this);
                return;
            }
            else
            {
                // Server-bound saves need connectivity. Without it the toast is shown, the screen
                // stays open and the entered data is kept.
                if (!NetworkConnectivity.HasInternetAccess)
                {
                    Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
                    return;
                }

                mPlatformService.ShowNetworkIndicator();
                mProgressService.ShowProgress();

                try
                {

                    // Null distance, amount and odometer values are sent as 0.
                    var result = await mApiService.AddClaimItem(Claim.ObjectID, item.ClaimType,
                        item.ClaimTypeID, item.DestinationFrom, item.DestinationTo, item.Distance ?? 0, item.Amount ?? 0,
                        item.StartDateTime, item.EndDateTime, item.Remarks, item.VehicleNumber, item.OdometerFrom ?? 0, item.OdometerTo ?? 0);


                    // A null result shows no toast and keeps the screen open with the entered
                    // data.
                    if (result != null)
                    {
                        mMessageboxService.ShowToast("Added claim item successfully", 1500);

                        // The published item is the one the server returned, not the local copy,
                        // so server-assigned fields such as ObjectID reach the claim. A null
                        // result leaves the screen open.
                        Mvx.IoCProvider.Resolve<IMvxMessenger>().
                            Publish(new ClaimItemMessage(this, result, ClaimItemType.Add, null, null));

                        await mNavigationService.Close(this);
                    }
                }
                catch (SessionExpiredException)
                {
                    // Session expiry is handed to the base class. The progress and network
                    // indicators are still hidden below.
                    HandleSessionExpiredAsync();
                }

                // Runs after success, a null result or session expiry. On success, the close has
                // already been awaited before the indicators are hidden.
                mPlatformService.HideNetworkIndicator();
                mProgressService.HideProgress();
            }
        }

        private MvxCommand mUpdateClickCommand;
        public MvxCommand UpdateClickCommand
        {
            get
            {
                mUpdateClickCommand = mUpdateClickCommand ?? new MvxCommand(UpdateClickAsync);
                return mUpdateClickCommand;
            }
        }

        /// <summary>
        /// Validation and item building match AddClickAsync step for step. A rule changed in one
        /// should be changed in the other.
        /// </summary>
        private async void UpdateClickAsync()
        {
            var item = new ClaimItem();

            // Restamped with the current time on every update; the original item's creation time
            // is not carried over.
            item.CreatedDateTime = DateTime.Now;

            item.ClaimTypeText = SelectedClaimType;

            item.Remarks = Remarks;

            switch (SelectedClaimType)
            {
                case "OT":
                    {
                        if (SelectedOTRequest == null)
                        {
                            mMessageboxService.ShowToast("OT Request is required", 1500);
                            return;
                        }
                        else
                        {
                            // Codes 0, 1 and 2 match the ones Prepare reads, so a reopened item
                            // lands in the same section.
                            item.ClaimType = 0;

                            item.OTRequest = SelectedOTRequest;
                            item.ClaimTypeID = SelectedOTRequest.ObjectID;

                            item.StartDateTime = SelectedOTRequest.StartDateTime;
                            item.EndDateTime = SelectedOTRequest.EndDateTime;
                        }
                    }
                    break;
                case "Allowance":
                    {
                        if (AllowanceStartDateTime == null)
                        {
                            mMessageboxService.ShowToast("Start Date is required", 1500);
                            return;
                        }
                        else
                        {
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

                            item.ClaimType = 1;
                            item.AllowanceType = new AllowanceType()
                            {
                                ObjectName = SelectedAllowanceType.ObjectName,
                                ObjectID = SelectedAllowanceType.ObjectID
                            };
                            item.ClaimTypeID = SelectedAllowanceType.ObjectID;
                            item.StartDateTime = AllowanceStartDateTime;
                            item.EndDateTime = AllowanceEndDateTime;
                        }
                    }
                    break;
                case "Transport":
                    {
                        double dist = 0, amt = 0;
                        int odFrom = 0, odTo = 0;
                        
                        // IsMileage reflects the type chosen in TransportTypeClick or restored in
                        // Prepare. The same two-path validation as in AddClickAsync follows.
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
                            
                            if(string.IsNullOrEmpty(VehicleNumber))
                            {
                                mMessageboxService.ShowToast("Vehicle Number is required", 1500);
                                return;
                            }
                            
                            if (string.IsNullOrEmpty(OdometerFrom))
                            {
                                mMessageboxService.ShowToast("Odometer From is required", 1500);
                                return;
                            }
                            else
                            {
                                if (!int.TryParse(OdometerFrom, out odFrom))
                                {
                                    mMessageboxService.ShowToast("Odometer From is invalid", 1500);
                                    return;
                                }
                            }

                            if (string.IsNullOrEmpty(OdometerTo))
                            {
                                mMessageboxService.ShowToast("Odometer To is required", 1500);
                                return;
                            }
                            else
                            {
                                if (!int.TryParse(OdometerTo, out odTo))
                                {
                                    mMessageboxService.ShowToast("Odometer To is invalid", 1500);
                                    return;
                                }

                                if(odFrom >= odTo)
                                {
                                    mMessageboxService.ShowToast("Odometer To must be greater than Odometer From", 1500);
                                    return;
                                }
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

                            if (!string.IsNullOrEmpty(Distance))
                            {
                                if (!double.TryParse(Distance, out dist))
                                {
                                    dist = 0;
                                }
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
                            else
                            {
                                if (!double.TryParse(ClaimAmount, out amt))
                                {
                                    mMessageboxService.ShowToast("Amount is invalid", 1500);
                                    return;
                                }

                                if (!string.IsNullOrEmpty(Distance))
                                {
                                    if (!double.TryParse(Distance, out dist))
                                    {
                                        mMessageboxService.ShowToast("Distance is invalid", 1500);
                                        return;
                                    }
                                }
                            }
                        }

                        item.ClaimType = 2;
                        item.TransportType = new TransportType()
                        {
                            ObjectName = SelectedTransportType.ObjectName,
                            ObjectID = SelectedTransportType.ObjectID
                        };
                        item.ClaimTypeID = SelectedTransportType.ObjectID;
                        item.StartDateTime = TransportStartDateTime;
                        item.EndDateTime = TransportEndDateTime;
                        item.DestinationTo = DestinationTo;
                        item.DestinationFrom = DestinationFrom;
                        item.Distance = dist;
                        item.Amount = amt;
                        item.OdometerFrom = odFrom;
                        item.OdometerTo = odTo;
                        item.VehicleNumber = VehicleNumber;
                    }
                    break;
            }


            // An item without ObjectID has no server record. It is replaced in the claim being
            // drafted through the messenger, with no network call. The message carries the
            // original ClaimItem so the receiver can find the entry being replaced.
            if (ClaimItem.ObjectID != null)
            {
                // Only the server path needs connectivity. A draft item is replaced locally even
                // when offline.
                if (!NetworkConnectivity.HasInternetAccess)
                {
                    Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
                    return;
                }

                mPlatformService.ShowNetworkIndicator();
                mProgressService.ShowProgress();

                try
                {
                    // This path needs Claim to be set, because the claim's ObjectID and the item's
                    // ObjectID together address the server record.
                    var result = await mApiService.UpdateClaimItem(Claim.ObjectID, ClaimItem.ObjectID, item.ClaimType,
                       item.ClaimTypeID, item.DestinationFrom, item.DestinationTo, item.Distance ?? 0, item.Amount ?? 0,
                       item.StartDateTime, item.EndDateTime, item.Remarks, item.VehicleNumber, item.OdometerFrom ?? 0, item.OdometerTo ?? 0);

                    if (result != null)
                    {
                        // Unlike AddClickAsync, no success toast is shown. The server's result
                        // replaces the original item at the receiver.
                        Mvx.IoCProvider.Resolve<IMvxMessenger>().
                            Publish(new ClaimItemMessage(this, result, ClaimItemType.Replace, null, ClaimItem));

                        await mNavigationService.Close(this);
                    }
                }
                catch (SessionExpiredException)
                {
                    HandleSessionExpiredAsync();
                }

                // Runs after success, a null result or session expiry, as in AddClickAsync.
                mPlatformService.HideNetworkIndicator();
                mProgressService.HideProgress();
            }
            else
            {
                // The locally built item replaces ClaimItem, and its CreatedDateTime is the time
                // of this tap.
                Mvx.IoCProvider.Resolve<IMvxMessenger>().
                    Publish(new ClaimItemMessage(this, item, ClaimItemType.Replace, null, ClaimItem));
                await mNavigationService.Close(this);
                return;
            }
        }

        private MvxCommand mChargeableToCustomerClickCommand;
        public MvxCommand ChargeableToCustomerClickCommand
        {
            get
            {
                mChargeableToCustomerClickCommand = mChargeableToCustomerClickCommand ?? new MvxCommand(ChargeableToCustomerClick);
                return mChargeableToCustomerClickCommand;
            }
        }

        private void ChargeableToCustomerClick()
        {
            // Flips only this screen's flag. The selected OTRequest keeps its own value, and the
            // save methods build the OT item from the request.
            IsChargeableToCustomer = !IsChargeableToCustomer;
        }
        #endregion

        #region Methods
        /// <summary>
        /// The user ID is read from the JSON stored under "KUserData". When it does not deserialize
        /// to user data, the OT request list is left unchanged.
        /// </summary>
        private async void GetOTRequestsAsync()
        {
            // When offline, the toast is shown and OTRequests keeps its initial empty list, so the
            // OT picker has no entries, not even "--".
            if (!NetworkConnectivity.HasInternetAccess)
            {
                Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
                return;
            }

            mPlatformService.ShowNetworkIndicator();
            mProgressService.ShowProgress();

            try
            {
                // An empty string is passed as the default for a missing setting. Newtonsoft's
                // JsonConvert returns null for empty text, which skips the fetch.
                var strUserInfo = Settings.Get<string>("KUserData", "");
                var userData = JsonConvert.DeserializeObject<UserInfo>(strUserInfo);

                if (userData != null)
                {
                    // The user's ObjectID selects whose OT requests are fetched.
                    var list = await mApiService.GetOTRequestsByUserID(userData.UserData.ObjectID);

                    List<OTRequest> tmpList = new List<OTRequest>();
                    // The "--" entry always sits at index 0 so the picker can offer "no request".
                    tmpList.Add(new OTRequest() { ObjectNumber = "--" });
                    
                    // A null or empty result still leaves the "--" entry, so the picker can offer
                    // "no request".
                    if(list !=  null && list.Count > 0)
                    {
                        tmpList.AddRange(list);
                    }

                    if (ClaimItem != null && ClaimItem.OTRequest != null)
                    {
                        // Matched by ObjectID, not by number. For example, with the placeholder at
                        // index 0, fetched requests at indexes 1 to 3 and the saved ID at index 2,
                        // that fetched entry is selected instead of the saved copy.
                        var index = tmpList.Select(item => item.ObjectID).ToList().IndexOf(ClaimItem.OTRequest.ObjectID);

                        // Index 0 is the "--" placeholder, so only a match after it counts as
                        // found. When the item's request is not in the fetched list, it is
                        // appended so View and Edit can still show and keep it.
                        if(index > 0)
                        {
                            SelectedOTRequest = tmpList[index];
                        }
                        else
                        {
                            tmpList.Add(ClaimItem.OTRequest);
                            SelectedOTRequest = ClaimItem.OTRequest;
                        }

                        // Assigned after any append so OTRequestNames is rebuilt with every entry.
                        // HandleOTRequestNumber can then find the selected request by its number.
                        OTRequests = tmpList;

                        // Uses the selected request's number, which is in OTRequestNames because
                        // OTRequests was just assigned.
                        HandleOTRequestNumber(SelectedOTRequest.ObjectNumber);
                    }
                    else
                    {
                        OTRequests = tmpList;
                        // With no existing request to show, the OT fields are reset to their "--"
                        // placeholders.
                        HandleOTRequestNumber("--");
                    }
                }
            }
            catch (SessionExpiredException)
            {
                // Session expiry is handed to the base class, and the indicators below are still
                // hidden afterwards.
                HandleSessionExpiredAsync();
            }

            // Reached after a completed fetch, after user data that does not deserialize, or after
            // session expiry.
            mPlatformService.HideNetworkIndicator();
            mProgressService.HideProgress();
        }
        #endregion
    }
}
