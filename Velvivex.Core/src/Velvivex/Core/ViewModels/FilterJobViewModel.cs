/*
 * Backs a job filter screen. Initialize copies the cached JobFilter into bindable properties
 * (dates, description, cause, resolution and statuses), and LoadData fetches routes and a route's
 * equipment from the API and builds the type of work → type of service → type of problem chain
 * from cached and fetched code lists. Each list of models is paired with an observable list of
 * names for the view. The view reports picks by name through the item click commands, which map
 * the name back to a model and, for parent lists, reload and reset the child lists. Date pickers
 * are shown through the IFilterJobView held in View and write back through callbacks that also
 * refresh the display text. Nothing reaches the shared cache until SaveClickAsync copies every
 * selection into mCacheService.JobFilter, publishes a refresh message for jobs and closes the
 * screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Velvivex.Core.Exceptions;
using Velvivex.Core.Helpers;
using Velvivex.Core.Messengers;
using Velvivex.Core.Models;
using Velvivex.Core.Services;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;

namespace Velvivex.Core.ViewModels
{
    /// <summary>
    /// Lets the user build the job filter. Selections start from mCacheService.JobFilter, and the first entry
    /// of every option list is a "Show All" item with no ObjectID. Choosing it clears that
    /// selection. SaveClickAsync copies the selections back and asks the job list to refresh.
    /// </summary>
    public class FilterJobViewModel : BaseViewModel
    {
        /// <summary>
        /// Route chosen by the user or restored from mCacheService.JobFilter.RouteID; null means no
        /// route filter, and SaveClickAsync writes its ObjectID or null.
        /// </summary>
        private Route mSelectedRoute;
        /// <summary>
        /// Routes as returned by the API with a "Show All" entry inserted at index 0, or a one-item
        /// list that holds only that entry.
        /// </summary>
        private List<Route> mRoutes = new List<Route>();
        /// <summary>
        /// Names the view shows for Routes; the Routes setter refills this same instance rather
        /// than replacing it.
        /// </summary>
        private MvxObservableCollection<String> mRoutesText = new MvxObservableCollection<string>();

        /// <summary>
        /// Search text typed for equipment; its setter rebuilds SearchedEquipments from Equipments.
        /// </summary>
        private string mEquipmentHint;
        /// <summary>
        /// Equipment of the selected route with "Show All" first; LoadData, RouteItemClick and
        /// GetEquipmentsByRoute replace it.
        /// </summary>
        private List<Equipment> mEquipments = new List<Equipment>();
        /// <summary>
        /// Subset of Equipments that matches EquipmentHint; only the EquipmentHint setter rebuilds
        /// it, so replacing Equipments does not change it.
        /// </summary>
        private List<Equipment> mSearchedEquipments = new List<Equipment>();
        private Equipment mSelectedEquipment;

        /// <summary>
        /// Backing field of SelectedTypeOfWork, the parent of the work → service → problem chain.
        /// </summary>
        private Code mSelectedTypeOfWorkd;
        /// <summary>
        /// Cached types of work with "Show All" first; picking one fetches TypeOfServices from the
        /// API.
        /// </summary>
        private List<Code> mTypeOfWork = new List<Code>();
        private MvxObservableCollection<string> mTypeOfWorkText = new MvxObservableCollection<string>();

        /// <summary>
        /// Backing field of SelectedTypeOfService; it is cleared whenever the type of work changes.
        /// </summary>
        private Code mSelectedTypeofService;
        /// <summary>
        /// Types of service for the selected work, fetched with GetCode("TypeOfService", work
        /// ObjectID).
        /// </summary>
        private List<Code> mTypeOfServices = new List<Code>();
        private MvxObservableCollection<string> mTypeOfServicesText = new MvxObservableCollection<string>();

        /// <summary>
        /// Backing field of SelectedTypeOfProblem; it is cleared whenever the type of work or the
        /// type of service changes.
        /// </summary>
        private Code mSelectedTypeOfProblem;
        /// <summary>
        /// Types of problem for the selected service, fetched with GetCode("TypeOfProblem", service
        /// ObjectID).
        /// </summary>
        private List<Code> mTypeOfProblem = new List<Code>();
        private MvxObservableCollection<String> mTypeOfProblemText = new MvxObservableCollection<string>();

        /// <summary>
        /// Initialize restores it as the matching cached cause, or as the "Show All" entry when
        /// nothing matches.
        /// </summary>
        private Code mSelectedCauseOfProblem;
        /// <summary>
        /// Cached causes of problem with "Show All" first; no API call loads these.
        /// </summary>
        private List<Code> mCausesOfProblem = new List<Code>();
        private MvxObservableCollection<String> mCauseOfProblemTexts = new MvxObservableCollection<string>();

        /// <summary>
        /// Initialize restores it as the matching cached resolution, or as the "Show All" entry
        /// when nothing matches.
        /// </summary>
        private Code mSelectedResolution;
        /// <summary>
        /// Cached resolutions with "Show All" first; like causes, these have no child list.
        /// </summary>
        private List<Code> mResolutions = new List<Code>();
        private MvxObservableCollection<String> mResolutionTexts = new MvxObservableCollection<string>();

        /// <summary>
        /// Each date bound is nullable, and null means the bound is not set. Its paired text field
        /// becomes an empty string once the setter runs with null.
        /// </summary>
        private DateTime? mScheduleStartFrom;
        private string mScheduleStartFromText;
        private DateTime? mScheduleStartTo;
        private string mScheduleStartToText;

        private DateTime? mScheduleEndFrom;
        private string mScheduleEndFromText;
        private DateTime? mScheduleEndTo;
        private string mScheduleEndToText;

        private DateTime? mActualStartFrom;
        private String mActualStartFromText;
        private DateTime? mActualStartTo;
        private string mActualStartToText;

        private DateTime? mActualEndFrom;
        private string mActualEndFromText;
        private DateTime? mActualEndTo;
        private string mActualEndToText;

        private string mResolutionDescription;

        /// <summary>
        /// Status names from mCacheService.JobStatuses in that list's order; SelectedStatuses is
        /// matched to it by position.
        /// </summary>
        private List<string> mStatuses = new List<string>();
        /// <summary>
        /// Names, not codes, of the picked statuses; SaveClickAsync maps them back to codes.
        /// </summary>
        private List<string> mSelectedStatuses = new List<string>();

        /// <summary>
        /// Each command field below is created on first access through its property and then
        /// reused.
        /// </summary>
        private MvxCommand<string> mRouteItemClickCommand;
        private MvxCommand<string> mTypeOfProblemItemClickCommand;
        private MvxCommand<string> mTypeOfWorkItemClickCommand;
        private MvxCommand<string> mTypeOfServiceItemClickCommand;
        private MvxCommand<string> mCauseOfProblemItemClickCommand;
        private MvxCommand<string> mResolutionItemClickCommand;

        /// <summary>
        /// Date picker commands; each opens the picker through View for one bound.
        /// </summary>
        private MvxCommand mScheduleStartFromClickCommand;
        private MvxCommand mScheduleStartToClickCommand;
        private MvxCommand mScheduleEndFromClickCommand;
        private MvxCommand mScheduleEndToClickCommand;
        private MvxCommand mActualStartFromClickCommand;
        private MvxCommand mActualStartToClickCommand;
        private MvxCommand mActualEndFromClickCommand;
        private MvxCommand mActualEndToClickCommand;

        private MvxCommand<string> mStatusClickCommand;

        private MvxCommand mResetClickCommand;
        private MvxCommand mSaveClickCommand;

        /// <summary>
        /// One flag per option list. On Android each item click handler ignores its first call and
        /// clears its flag, then handles every later call. On other platforms the flag stays true
        /// and the OS check makes the condition false.
        /// </summary>
        private bool isFirstRouteLoading = true;
        private bool isFirstTypeOfProblemLoading = true;
        private bool isFirstTypeOfWorkLoading = true;
        private bool isFirstTypeOfServiceLoading = true;
        private bool isFirstCauseOfProblemLoading = true;
        private bool isFirstResolutionLoading = true;

        /// <summary>
        /// Forwards every service to BaseViewModel; the screen's state is set up in Initialize and
        /// LoadData.
        /// </summary>
        public FilterJobViewModel(IMvxNavigationService navigationService, IMessageboxService messageboxService, IPlatformService platformService, IProgressService progressService, IApiService apiService, ICacheService cacheService)
            : base(navigationService, messageboxService, progressService, platformService, apiService, cacheService)
        {

        }

        /// <summary>
        /// Set from outside; the date picker commands do nothing while it is null.
        /// </summary>
        public IFilterJobView View { get; set; }

        /// <summary>
        /// The setter keeps the given list by reference, and LoadData passes the API response's own
        /// list.
        /// </summary>
        public List<Route> Routes
        {
            get
            {
                return mRoutes;
            }
            set
            {
                mRoutes = value;
                // Raised before RoutesText is refilled, so a handler that reacts to Routes still
                // sees the old names.
                RaisePropertyChanged("Routes");

                // RoutesText is refilled in place instead of being replaced, so views bound to the
                // existing collection instance see the new items. Entries with an empty ObjectName
                // are left out; RouteItemClick finds a picked name in Routes by its ObjectName.
                RoutesText.Clear();
                RoutesText.AddRange(mRoutes.Where((item) => { return !String.IsNullOrEmpty(item.ObjectName); }).Select((item) => { return item.ObjectName; }));
                RaisePropertyChanged(() => RoutesText);
            }
        }

        /// <summary>
        /// Replacing the instance raises a change so bindings move to the new collection; the
        /// Routes setter never replaces it.
        /// </summary>
        public MvxObservableCollection<String> RoutesText
        {
            get
            {
                return mRoutesText;
            }
            set
            {
                mRoutesText = value;
                RaisePropertyChanged("RoutesText");
            }
        }

        /// <summary>
        /// Null is the "no route" state; RouteItemClick and LoadData set null instead of the "Show
        /// All" entry.
        /// </summary>
        public Route SelectedRoute
        {
            get
            {
                return mSelectedRoute;
            }
            set
            {
                mSelectedRoute = value;
                this.RaisePropertyChanged("SelectedRoute");
            }
        }

        /// <summary>
        /// Raises only its own change; SearchedEquipments and SelectedEquipment are not touched
        /// here.
        /// </summary>
        public List<Equipment> Equipments
        {
            get
            {
                return mEquipments;
            }
            set
            {
                mEquipments = value;
                RaisePropertyChanged("Equipments");
            }
        }

        /// <summary>
        /// Result list for the equipment search; it is replaced each time, never changed in place.
        /// </summary>
        public List<Equipment> SearchedEquipments
        {
            get
            {
                return mSearchedEquipments;
            }
            set
            {
                mSearchedEquipments = value;
                RaisePropertyChanged("SearchedEquipments");
            }
        }

        /// <summary>
        /// Filtering is a case-insensitive substring match on the trimmed text, run against
        /// Equipments as they are when the hint is set.
        /// </summary>
        public string EquipmentHint
        {
            get
            {
                return mEquipmentHint;
            }
            set
            {
                mEquipmentHint = value;
                // Whitespace-only hints also take this branch and trim to an empty search text,
                // which every string contains, so every equipment matches.
                if (!String.IsNullOrEmpty(mEquipmentHint))
                {
                    if (mEquipmentHint == null)
                    {
                        mEquipmentHint = "";
                    }

                    // Example: hint " Pump " gives "pump", which matches ObjectName "Main PUMP"
                    // after lowercasing. The "Show All" entry matches texts such as "all" through
                    // its ObjectName.
                    var searchText = mEquipmentHint.Trim().ToLower();

                    var s = Equipments.Where((item) =>
                    {
                        // A null or whitespace ERPSiteBlockUnit or ObjectName is read as "", so
                        // ToLower is never called on null; an item matches if either field
                        // contains the text.
                        return (string.IsNullOrWhiteSpace(item.ERPSiteBlockUnit) ? "" : item.ERPSiteBlockUnit).ToLower().Contains(searchText) || (string.IsNullOrWhiteSpace(item.ObjectName) ? "" : item.ObjectName).ToLower().Contains(searchText);
                    });

                    // ToList copies the matches, so later changes to Equipments do not reach
                    // SearchedEquipments.
                    SearchedEquipments = s.ToList();
                }
                else
                {
                    // An empty or null hint shows a shallow copy of the full list and clears the
                    // picked equipment. Replacing or changing SearchedEquipments then does not
                    // touch Equipments.
                    SearchedEquipments = new List<Equipment>(Equipments);
                    // Clearing the hint also drops the chosen equipment, so SaveClickAsync then
                    // writes a null EquipmentID.
                    SelectedEquipment = null;
                }
            }
        }

        /// <summary>
        /// Null or an entry from Equipments; GetEquipmentsByRoute restores it from
        /// mCacheService.JobFilter.EquipmentID.
        /// </summary>
        public Equipment SelectedEquipment
        {
            get
            {
                return mSelectedEquipment;
            }
            set
            {
                mSelectedEquipment = value;
                RaisePropertyChanged("SelectedEquipment");
            }
        }

        /// <summary>
        /// Same pattern as Routes: the list is kept by reference and TypeOfWorkText is refilled in
        /// place with the non-empty names.
        /// </summary>
        public List<Code> TypeOfWork
        {
            get
            {
                return mTypeOfWork;
            }
            set
            {
                mTypeOfWork = value;
                RaisePropertyChanged("TypeOfWork");

                TypeOfWorkText.Clear();
                TypeOfWorkText.AddRange(mTypeOfWork.Where((item) => { return !String.IsNullOrEmpty(item.ObjectName); }).Select((item) => { return item.ObjectName; }));
                RaisePropertyChanged(() => TypeOfWorkText);
            }
        }

        /// <summary>
        /// Names the view shows for TypeOfWork; replacing the instance raises a change.
        /// </summary>
        public MvxObservableCollection<string> TypeOfWorkText
        {
            get
            {
                return mTypeOfWorkText;
            }
            set
            {
                mTypeOfWorkText = value;
                RaisePropertyChanged("TypeOfWorkText");
            }
        }

        /// <summary>
        /// Null means no filter on type of work; TypeOfWorkItemClickAsync sets it from a picked
        /// name and then reloads services.
        /// </summary>
        public Code SelectedTypeOfWork
        {
            get
            {
                return mSelectedTypeOfWorkd;
            }
            set
            {
                mSelectedTypeOfWorkd = value;
                this.RaisePropertyChanged("SelectedTypeOfWork");
            }
        }

        /// <summary>
        /// Refills TypeOfServicesText in place with the non-empty ObjectName values, in list order.
        /// </summary>
        public List<Code> TypeOfServices
        {
            get
            {
                return mTypeOfServices;
            }
            set
            {
                mTypeOfServices = value;
                RaisePropertyChanged("TypeOfServices");

                TypeOfServicesText.Clear();
                TypeOfServicesText.AddRange(mTypeOfServices.Where((item) => { return !String.IsNullOrEmpty(item.ObjectName); }).Select((item) => { return item.ObjectName; }));
                RaisePropertyChanged(() => TypeOfServicesText);
            }
        }

        /// <summary>
        /// Names the view shows for TypeOfServices; the TypeOfServices setter refills this
        /// instance.
        /// </summary>
        public MvxObservableCollection<string> TypeOfServicesText
        {
            get
            {
                return mTypeOfServicesText;
            }
            set
            {
                mTypeOfServicesText = value;
                RaisePropertyChanged("TypeOfServicesText");
            }
        }

        /// <summary>
        /// Parent of TypeOfProblem; every reload of TypeOfServices in TypeOfWorkItemClickAsync sets
        /// it back to null.
        /// </summary>
        public Code SelectedTypeOfService
        {
            get
            {
                return mSelectedTypeofService;
            }
            set
            {
                mSelectedTypeofService = value;
                this.RaisePropertyChanged("SelectedTypeOfService");
            }
        }

        /// <summary>
        /// Refills TypeOfProblemText in place. When one default list is shared with TypeOfServices,
        /// each text collection still gets its own single "Show All".
        /// </summary>
        public List<Code> TypeOfProblem
        {
            get
            {
                return mTypeOfProblem;
            }
            set
            {
                mTypeOfProblem = value;
                RaisePropertyChanged("TypeOfProblem");

                TypeOfProblemText.Clear();
                TypeOfProblemText.AddRange(mTypeOfProblem.Where((item) => { return !String.IsNullOrEmpty(item.ObjectName); }).Select((item) => { return item.ObjectName; }));
                RaisePropertyChanged(() => TypeOfProblemText);
            }
        }

        /// <summary>
        /// Names the view shows for TypeOfProblem; the TypeOfProblem setter refills this instance.
        /// </summary>
        public MvxObservableCollection<string> TypeOfProblemText
        {
            get
            {
                return mTypeOfProblemText;
            }
            set
            {
                mTypeOfProblemText = value;
                RaisePropertyChanged("TypeOfProblemText");
            }
        }

        /// <summary>
        /// Null or an entry of TypeOfProblem; TypeOfProblemItemClick sets it by name and loads
        /// nothing further.
        /// </summary>
        public Code SelectedTypeOfProblem
        {
            get
            {
                return mSelectedTypeOfProblem;
            }
            set
            {
                mSelectedTypeOfProblem = value;
                this.RaisePropertyChanged("SelectedTypeOfProblem");
            }
        }

        /// <summary>
        /// Filled only by Initialize from mCacheService.CausesOfProblem; refills
        /// CauseOfProblemTexts in place.
        /// </summary>
        public List<Code> CausesOfProblem
        {
            get
            {
                return mCausesOfProblem;
            }
            set
            {
                mCausesOfProblem = value;
                RaisePropertyChanged("CausesOfProblem");

                CauseOfProblemTexts.Clear();
                CauseOfProblemTexts.AddRange(mCausesOfProblem.Where((item) => { return !String.IsNullOrEmpty(item.ObjectName); }).Select((item) => { return item.ObjectName; }));
                RaisePropertyChanged(() => CauseOfProblemTexts);
            }
        }

        /// <summary>
        /// Names the view shows for CausesOfProblem; the CausesOfProblem setter refills this
        /// instance.
        /// </summary>
        public MvxObservableCollection<string> CauseOfProblemTexts
        {
            get
            {
                return mCauseOfProblemTexts;
            }
            set
            {
                mCauseOfProblemTexts = value;
                RaisePropertyChanged("CauseOfProblemTexts");
            }
        }

        /// <summary>
        /// Initialize may leave the non-null "Show All" entry here, while CaseOfProblemItemClick
        /// and ResetClick set null. SaveClickAsync writes that entry's ObjectID in the first case
        /// and null in the others.
        /// </summary>
        public Code SelectedCauseOfProblem
        {
            get
            {
                return mSelectedCauseOfProblem;
            }
            set
            {
                mSelectedCauseOfProblem = value;
                this.RaisePropertyChanged("SelectedCauseOfProblem");
            }
        }

        /// <summary>
        /// Filled only by Initialize from mCacheService.Resolutions; refills ResolutionTexts in
        /// place.
        /// </summary>
        public List<Code> Resolutions
        {
            get
            {
                return mResolutions;
            }
            set
            {
                mResolutions = value;
                RaisePropertyChanged("Resolutions");

                ResolutionTexts.Clear();
                ResolutionTexts.AddRange(mResolutions.Where((item) => { return !String.IsNullOrEmpty(item.ObjectName); }).Select((item) => { return item.ObjectName; }));
                RaisePropertyChanged(() => ResolutionTexts);
            }
        }

        /// <summary>
        /// Names the view shows for Resolutions; the Resolutions setter refills this instance.
        /// </summary>
        public MvxObservableCollection<string> ResolutionTexts
        {
            get
            {
                return mResolutionTexts;
            }
            set
            {
                mResolutionTexts = value;
                RaisePropertyChanged("ResolutionTexts");
            }
        }

        /// <summary>
        /// Like SelectedCauseOfProblem, it holds either the "Show All" entry from Initialize or
        /// null from ResolutionItemClick and ResetClick.
        /// </summary>
        public Code SelectedResolution
        {
            get
            {
                return mSelectedResolution;
            }
            set
            {
                mSelectedResolution = value;
                this.RaisePropertyChanged("SelectedResolution");
            }
        }

        /// <summary>
        /// The setter updates ScheduleStartFromText first and then raises ScheduleStartFrom; null
        /// gives an empty text. DateHelper.ToDateString chooses the text format.
        /// </summary>
        public DateTime? ScheduleStartFrom
        {
            get
            {
                return mScheduleStartFrom;
            }
            set
            {
                mScheduleStartFrom = value;
                ScheduleStartFromText = mScheduleStartFrom.HasValue ? DateHelper.ToDateString(mScheduleStartFrom) : string.Empty;
                RaisePropertyChanged("ScheduleStartFrom");
            }
        }

        /// <summary>
        /// Setting the text directly does not change ScheduleStartFrom; only the DateTime? setter
        /// keeps the two in step.
        /// </summary>
        public string ScheduleStartFromText
        {
            get
            {
                return mScheduleStartFromText;
            }
            set
            {
                mScheduleStartFromText = value;
                RaisePropertyChanged("ScheduleStartFromText");
            }
        }

        /// <summary>
        /// Same pairing as ScheduleStartFrom: a value fills ScheduleStartToText, and null clears it
        /// to an empty string.
        /// </summary>
        public DateTime? ScheduleStartTo
        {
            get
            {
                return mScheduleStartTo;
            }
            set
            {
                mScheduleStartTo = value;
                ScheduleStartToText = mScheduleStartTo.HasValue ? DateHelper.ToDateString(mScheduleStartTo) : string.Empty;
                RaisePropertyChanged("ScheduleStartTo");
            }
        }

        public string ScheduleStartToText
        {
            get
            {
                return mScheduleStartToText;
            }
            set
            {
                mScheduleStartToText = value;
                RaisePropertyChanged("ScheduleStartToText");
            }
        }

        /// <summary>
        /// Same pairing for the lower bound of the scheduled end date and its text.
        /// </summary>
        public DateTime? ScheduleEndFrom
        {
            get
            {
                return mScheduleEndFrom;
            }
            set
            {
                mScheduleEndFrom = value;
                ScheduleEndFromText = mScheduleEndFrom.HasValue ? DateHelper.ToDateString(mScheduleEndFrom) : string.Empty;
                RaisePropertyChanged("ScheduleEndFrom");
            }
        }

        public string ScheduleEndFromText
        {
            get
            {
                return mScheduleEndFromText;
            }
            set
            {
                mScheduleEndFromText = value;
                RaisePropertyChanged("ScheduleEndFromText");
            }
        }

        /// <summary>
        /// Same pairing for the upper bound of the scheduled end date and its text.
        /// </summary>
        public DateTime? ScheduleEndTo
        {
            get
            {
                return mScheduleEndTo;
            }
            set
            {
                mScheduleEndTo = value;
                ScheduleEndToText = mScheduleEndTo.HasValue ? DateHelper.ToDateString(mScheduleEndTo) : string.Empty;
                RaisePropertyChanged("ScheduleEndTo");
            }
        }

        public string ScheduleEndToText
        {
            get
            {
                return mScheduleEndToText;
            }
            set
            {
                mScheduleEndToText = value;
                RaisePropertyChanged("ScheduleEndToText");
            }
        }

        /// <summary>
        /// Same pairing for the lower bound of the actual start date and its text.
        /// </summary>
        public DateTime? ActualStartFrom
        {
            get
            {
                return mActualStartFrom;
            }
            set
            {
                mActualStartFrom = value;
                ActualStartFromText = mActualStartFrom.HasValue ? DateHelper.ToDateString(mActualStartFrom) : string.Empty;
                RaisePropertyChanged("ActualStartFrom");
            }
        }

        public string ActualStartFromText
        {
            get
            {
                return mActualStartFromText;
            }
            set
            {
                mActualStartFromText = value;
                RaisePropertyChanged("ActualStartFromText");
            }
        }

        /// <summary>
        /// Same pairing for the upper bound of the actual start date and its text.
        /// </summary>
        public DateTime? ActualStartTo
        {
            get
            {
                return mActualStartTo;
            }
            set
            {
                mActualStartTo = value;
                ActualStartToText = mActualStartTo.HasValue ? DateHelper.ToDateString(mActualStartTo) : string.Empty;
                RaisePropertyChanged("ActualStartTo");
            }
        }

        public string ActualStartToText
        {
            get
            {
                return mActualStartToText;
            }
            set
            {
                mActualStartToText = value;
                RaisePropertyChanged("ActualStartToText");
            }
        }

        /// <summary>
        /// Same pairing for the lower bound of the actual end date and its text.
        /// </summary>
        public DateTime? ActualEndFrom
        {
            get
            {
                return mActualEndFrom;
            }
            set
            {
                mActualEndFrom = value;
                ActualEndFromText = mActualEndFrom.HasValue ? DateHelper.ToDateString(mActualEndFrom) : string.Empty;
                RaisePropertyChanged("ActualEndFrom");
            }
        }

        public string ActualEndFromText
        {
            get
            {
                return mActualEndFromText;
            }
            set
            {
                mActualEndFromText = value;
                RaisePropertyChanged("ActualEndFromText");
            }
        }

        /// <summary>
        /// Same pairing for the upper bound of the actual end date and its text.
        /// </summary>
        public DateTime? ActualEndTo
        {
            get
            {
                return mActualEndTo;
            }
            set
            {
                mActualEndTo = value;
                ActualEndToText = mActualEndTo.HasValue ? DateHelper.ToDateString(mActualEndTo) : string.Empty;
                RaisePropertyChanged("ActualEndTo");
            }
        }

        public string ActualEndToText
        {
            get
            {
                return mActualEndToText;
            }
            set
            {
                mActualEndToText = value;
                RaisePropertyChanged("ActualEndToText");
            }
        }

        /// <summary>
        /// Stored unchanged and saved as JobFilter.Description; ResetClick sets it to an empty
        /// string, not null.
        /// </summary>
        public string ResolutionDescription
        {
            get
            {
                return mResolutionDescription;
            }
            set
            {
                mResolutionDescription = value;
                RaisePropertyChanged("ResolutionDescription");
            }
        }

        /// <summary>
        /// Replaced as a whole by Initialize; StatusClick does not change it.
        /// </summary>
        public List<string> Statuses
        {
            get
            {
                return mStatuses;
            }
            set
            {
                mStatuses = value;
                RaisePropertyChanged("Statuses");
            }
        }

        /// <summary>
        /// StatusClick and Initialize change this list in place and then raise the change
        /// themselves, because List&lt;string&gt; sends no change events.
        /// </summary>
        public List<string> SelectedStatuses
        {
            get
            {
                return mSelectedStatuses;
            }
            set
            {
                mSelectedStatuses = value;
                RaisePropertyChanged("SelectedStatuses");
            }
        }

        /// <summary>
        /// Restores the dates, cause, resolution and statuses from mCacheService.JobFilter. Route, equipment
        /// and the work chain are restored in LoadData, since they need API calls.
        /// </summary>
        public override async Task Initialize()
        {
            // Base initialization runs before any property here is set.
            await base.Initialize();

            #region Init data from last job filter
            // Code below, LoadData and SaveClickAsync all read mCacheService.JobFilter without a null check;
            // this makes sure it exists.
            if (mCacheService.JobFilter == null)
            {
                mCacheService.JobFilter = new JobFilter();
            }

            // A saved bound is copied only when it has a value. An unset bound leaves the property
            // at null and its text field at null rather than an empty string.
            if (mCacheService.JobFilter.ScheduleStartDateTimeFrom.HasValue)
            {
                // new DateTime(ticks) gives a value with the same ticks but
                // DateTimeKind.Unspecified; assigning through the property also fills
                // ScheduleStartFromText.
                ScheduleStartFrom = new DateTime(mCacheService.JobFilter.ScheduleStartDateTimeFrom.Value.Ticks);
            }

            if (mCacheService.JobFilter.ScheduleStartDateTimeTo.HasValue)
            {
                ScheduleStartTo = new DateTime(mCacheService.JobFilter.ScheduleStartDateTimeTo.Value.Ticks);
            }

            if (mCacheService.JobFilter.ScheduleEndDateTimeFrom.HasValue)
            {
                ScheduleEndFrom = new DateTime(mCacheService.JobFilter.ScheduleEndDateTimeFrom.Value.Ticks);
            }

            if (mCacheService.JobFilter.ScheduleEndDateTimeTo.HasValue)
            {
                ScheduleEndTo = new DateTime(mCacheService.JobFilter.ScheduleEndDateTimeTo.Value.Ticks);
            }

            if (mCacheService.JobFilter.ActualStartDateTimeFrom.HasValue)
            {
                ActualStartFrom = new DateTime(mCacheService.JobFilter.ActualStartDateTimeFrom.Value.Ticks);
            }

            if (mCacheService.JobFilter.ActualStartDateTimeTo.HasValue)
            {
                ActualStartTo = new DateTime(mCacheService.JobFilter.ActualStartDateTimeTo.Value.Ticks);
            }

            if (mCacheService.JobFilter.ActualEndDateTimeFrom.HasValue)
            {
                ActualEndFrom = new DateTime(mCacheService.JobFilter.ActualEndDateTimeFrom.Value.Ticks);
            }

            if (mCacheService.JobFilter.ActualEndDateTimeTo.HasValue)
            {
                ActualEndTo = new DateTime(mCacheService.JobFilter.ActualEndDateTimeTo.Value.Ticks);
            }
            // Copied even when null, so ResolutionDescription can start as null.
            ResolutionDescription = mCacheService.JobFilter.Description;

            // One "Show All" list serves both causes and resolutions when their caches are empty,
            // so both properties can hold the same list instance.
            List<Code> defaultList = new List<Code>()
            {
                new Code()
                {
                    ObjectName = "Show All",
                }
            };

            //cause of problem & resolution
            if (mCacheService.CausesOfProblem != null && mCacheService.CausesOfProblem.Count > 0)
            {
                // A new list of "Show All" followed by the cached codes, so the cache's own list
                // does not gain the extra entry.
                var causeOfProblem = new List<Code>();
                causeOfProblem.Add(new Code() { ObjectName = "Show All" });
                causeOfProblem.AddRange(mCacheService.CausesOfProblem);
                CausesOfProblem = causeOfProblem;
                if (!string.IsNullOrEmpty(mCacheService.JobFilter.CauseOfProblemID))
                {
                    // Position of the saved ID among the ObjectIDs. Example: list ["Show All",
                    // A(id "3"), B(id "8")] and saved "8" give index 2, which selects B; an ID not
                    // in the list gives -1.
                    var index = CausesOfProblem.Select((item) => { return item.ObjectID; }).ToList().IndexOf(mCacheService.JobFilter.CauseOfProblemID);
                    if (index >= 0)
                    {
                        SelectedCauseOfProblem = CausesOfProblem[index];
                    }
                    else
                    {
                        // LoadData uses null in this case, but here a saved ID that is not found
                        // selects the "Show All" entry.
                        SelectedCauseOfProblem = CausesOfProblem[0];
                    }
                }
                else
                {
                    SelectedCauseOfProblem = CausesOfProblem[0];
                }
            }
            else
            {
                // No cached causes: only the shared "Show All" list, with no selection.
                CausesOfProblem = defaultList;
                SelectedCauseOfProblem = null;
            }

            // Same steps as for causes of problem, applied to mCacheService.Resolutions and
            // JobFilter.ResolutionID.
            if (mCacheService.Resolutions != null && mCacheService.Resolutions.Count > 0)
            {
                var resolutions = new List<Code>();
                resolutions.Add(new Code() { ObjectName = "Show All" });
                resolutions.AddRange(mCacheService.Resolutions);
                Resolutions = resolutions;
                if (!string.IsNullOrEmpty(mCacheService.JobFilter.ResolutionID))
                {
                    var index = Resolutions.Select((item) => { return item.ObjectID; }).ToList().IndexOf(mCacheService.JobFilter.ResolutionID);
                    if (index >= 0)
                    {
                        SelectedResolution = Resolutions[index];
                    }
                    else
                    {
                        SelectedResolution = Resolutions[0];
                    }
                }
                else
                {
                    SelectedResolution = Resolutions[0];
                }
            }
            else
            {
                Resolutions = defaultList;
                SelectedResolution = null;
            }

            // mCacheService.JobStatuses is read without a null check and must be non-null.
            if (mCacheService.JobStatuses.Count == 0)
            {
                // No statuses: both lists are empty and any saved Status string is ignored.
                Statuses = new List<string>();
                SelectedStatuses = new List<string>();
            }
            else
            {
                // Names in cache order; the codes list below uses the same order, so positions
                // line up.
                Statuses = new List<string>(mCacheService.JobStatuses.Select((item) => { return item.StatusName; }));
                SelectedStatuses = new List<string>();
                if (!string.IsNullOrEmpty(mCacheService.JobFilter.Status))
                {
                    // Saved codes are split on ',' without trimming, matching what SaveClickAsync
                    // writes. Example: Status "O,D" with JobStatuses [(Open,O),(Done,D),(Hold,H)]
                    // gives ["Open","Done"]; a code with a leading space such as " D" would not
                    // match.
                    var jobStatuses = mCacheService.JobFilter.Status.Split(',');
                    var xuStatuses = mCacheService.JobStatuses.Select(item => item.StatusCode).ToList();
                    foreach (var jobStatus in jobStatuses)
                    {
                        // Statuses and this code list are both built from mCacheService.JobStatuses in the
                        // same order, so a code's position is also its name's position. A saved
                        // code that is no longer in mCacheService.JobStatuses gives -1 and is skipped.
                        var selectedStatusIndex = xuStatuses.IndexOf(jobStatus);
                        if (selectedStatusIndex >= 0)
                        {
                            SelectedStatuses.Add(Statuses[selectedStatusIndex]);
                        }
                    }
                    // Add changed SelectedStatuses in place without notifying, so the change is
                    // raised once here.
                    RaisePropertyChanged(() => SelectedStatuses);
                }
            }
            #endregion
        }

        /// <summary>
        /// Builds the route → equipment and work → service → problem cascades. Each child list is
        /// fetched only when its parent selection was restored from mCacheService.JobFilter; otherwise it
        /// holds just the "Show All" entry. mCacheService.JobFilter is read here without a check, and
        /// Initialize creates it when missing.
        /// </summary>
        protected override async void LoadData()
        {
            // Base work runs first. This method is async void, so its caller does not wait for the
            // API calls below.
            base.LoadData();

            // Progress and the network indicator stay up across every await below and are hidden
            // after the try, including after a handled SessionExpiredException.
            mProgressService.ShowProgress();
            mPlatformService.ShowNetworkIndicator();

            try
            {
                // Routes come from the API on every load, not from the cache.
                var response = await mApiService.GetRouteList(false);

                // Separate one-entry "Show All" lists for routes, equipment and codes, used
                // whenever a source is null or empty.
                var rdefaultList = new List<Route>()
                {
                    new Route()
                    {
                        ObjectName = "Show All",
                    }
                };

                var edefaultList = new List<Equipment>()
                {
                    new Equipment()
                    {
                        ObjectName = "Show All",
                    }
                };

                // This one Code list can be assigned to TypeOfWork, TypeOfServices and
                // TypeOfProblem together; their text collections are still separate.
                var defaultList = new List<Code>()
                {
                    new Code()
                    {
                        ObjectName = "Show All",
                    }
                };

                if (response != null)
                {
                    #region Route Initilize
                    if (response.Routes != null && response.Routes.Count > 0)
                    {
                        // The entry goes into the response's own list, which then becomes Routes,
                        // so Routes starts with "Show All" in every branch here.
                        response.Routes.Insert(0, new Route()
                        {
                            ObjectName = "Show All"
                        });

                        // No saved route: the list is shown with nothing selected, and the
                        // equipment below falls back to "Show All" only.
                        if (string.IsNullOrEmpty(mCacheService.JobFilter.RouteID))
                        {
                            Routes = response.Routes;
                            SelectedRoute = null;
                        }
                        else
                        {
                            // Matched by ObjectID because the cache stores IDs; the entry inserted
                            // at index 0 has no ObjectID set by this code.
                            var index = response.Routes.Select((item) => { return item.ObjectID; }).ToList().IndexOf(mCacheService.JobFilter.RouteID);
                            if (index >= 0)
                            {
                                Routes = response.Routes;
                                SelectedRoute = response.Routes[index];
                            }
                            else
                            {
                                Routes = response.Routes;
                                SelectedRoute = null;
                            }
                        }

                        // Equipment is fetched only for a restored route; GetEquipmentsByRoute
                        // also restores the saved equipment.
                        if (SelectedRoute != null)
                        {
                            await GetEquipmentsByRoute(SelectedRoute.ObjectID);
                        }
                        else
                        {
                            Equipments = edefaultList;
                            SelectedEquipment = null;
                        }
                    }
                    else
                    {
                        // An empty route list from the API gets the same defaults as a null
                        // response.
                        Routes = rdefaultList;
                        Equipments = edefaultList;
                        SelectedRoute = null;
                        SelectedEquipment = null;
                    }
                    #endregion
                }
                else
                {
                    Routes = rdefaultList;
                    Equipments = edefaultList;
                    SelectedRoute = null;
                    SelectedEquipment = null;
                }

                // Types of work come from the cache, not the API, so this chain runs even when the
                // route request returned null.
                if (mCacheService.TypesOfWork != null && mCacheService.TypesOfWork.Count > 0)
                {
                    #region TypeOfWork Initilize
                    // A new list, so mCacheService.TypesOfWork itself does not gain a "Show All"
                    // entry.
                    var typeOfWork = new List<Code>();
                    typeOfWork.Add(new Code() { ObjectName = "Show All" });
                    typeOfWork.AddRange(mCacheService.TypesOfWork);
                    TypeOfWork = typeOfWork;

                    if (!string.IsNullOrEmpty(mCacheService.JobFilter.TypeOfWorkID))
                    {
                        // Unlike Initialize's causes and resolutions, a saved ID that is not found
                        // here gives null, not the "Show All" entry.
                        var index = TypeOfWork.Select((item) => { return item.ObjectID; }).ToList().IndexOf(mCacheService.JobFilter.TypeOfWorkID);
                        if (index >= 0)
                        {
                            SelectedTypeOfWork = TypeOfWork[index];
                        }
                        else
                        {
                            SelectedTypeOfWork = null;
                        }
                    }
                    else
                    {
                        SelectedTypeOfWork = null;
                    }

                    // Get Type of Service
                    if (SelectedTypeOfWork != null)
                    {
                        // Services are requested only when a saved type of work was found, keyed
                        // by that work's ObjectID.
                        var codeResult = await mApiService.GetCode("TypeOfService", SelectedTypeOfWork.ObjectID);
                        if (codeResult != null && codeResult.List != null && codeResult.List.Count > 0)
                        {
                            // Prepends "Show All" to the response's list, which TypeOfServices
                            // then keeps.
                            codeResult.List.Insert(0, new Code()
                            {
                                ObjectName = "Show All"
                            });
                            TypeOfServices = codeResult.List;

                            if (!string.IsNullOrEmpty(mCacheService.JobFilter.TypeOfServiceID))
                            {
                                var index = TypeOfServices.Select((item) => { return item.ObjectID; }).ToList().IndexOf(mCacheService.JobFilter.TypeOfServiceID);
                                if (index >= 0)
                                {
                                    SelectedTypeOfService = TypeOfServices[index];
                                }
                                else
                                {
                                    SelectedTypeOfService = null;
                                }
                            }
                            else
                            {
                                SelectedTypeOfService = null;
                            }

                            // Get Type of Problem
                            if (SelectedTypeOfService != null)
                            {
                                // Problems load only when the saved service was found among the
                                // fetched services; a saved TypeOfProblemID is not restored
                                // otherwise.
                                var localCodeResult = await mApiService.GetCode("TypeOfProblem", SelectedTypeOfService.ObjectID);

                                if (localCodeResult != null && localCodeResult.List != null && localCodeResult.List.Count > 0)
                                {
                                    localCodeResult.List.Insert(0, new Code()
                                    {
                                        ObjectName = "Show All"
                                    });
                                    TypeOfProblem = localCodeResult.List;

                                    if (!string.IsNullOrEmpty(mCacheService.JobFilter.TypeOfProblemID))
                                    {
                                        var localIndex = TypeOfProblem.Select((item) => { return item.ObjectID; }).ToList().IndexOf(mCacheService.JobFilter.TypeOfProblemID);
                                        if (localIndex >= 0)
                                        {
                                            SelectedTypeOfProblem = TypeOfProblem[localIndex];
                                        }
                                        else
                                        {
                                            SelectedTypeOfProblem = null;
                                        }
                                    }
                                    else
                                    {
                                        SelectedTypeOfProblem = null;
                                    }
                                }
                                else
                                {
                                    // The API returned nothing for this service: only "Show All",
                                    // with no selection.
                                    TypeOfProblem = defaultList;
                                    SelectedTypeOfProblem = null;
                                }
                            }
                            else
                            {
                                TypeOfProblem = defaultList;
                                SelectedTypeOfProblem = null;
                            }
                        }
                        else
                        {
                            // No services for this work, so the problem list is reset as well.
                            TypeOfServices = defaultList;
                            TypeOfProblem = defaultList;
                            SelectedTypeOfService = null;
                            SelectedTypeOfProblem = null;
                        }
                    }
                    else
                    {
                        // No restored type of work: both child lists hold only "Show All".
                        TypeOfServices = defaultList;
                        SelectedTypeOfService = null;
                        TypeOfProblem = defaultList;
                        SelectedTypeOfProblem = null;
                    }
                    #endregion
                }
                else
                {
                    // No cached types of work: all three lists share the default list and nothing
                    // is selected.
                    TypeOfWork = defaultList;
                    SelectedTypeOfWork = null;
                    TypeOfServices = defaultList;
                    SelectedTypeOfService = null;
                    TypeOfProblem = defaultList;
                    SelectedTypeOfProblem = null;
                }
            }
            catch (SessionExpiredException sEx)
            {
                // Only SessionExpiredException is caught here. The returned task is discarded, so
                // this method does not wait for it, and lists assigned before the exception keep
                // their values.
                _ = HandleSessionExpiredAsync();
            }

            // Reached after the try completes or after a caught session expiry.
            mProgressService.HideProgress();
            mPlatformService.HideNetworkIndicator();
        }

        #region Command

        #region RouteItemClick
        public MvxCommand<string> RouteItemClickCommand
        {
            get
            {
                // Created on first read and cached in the field, so bindings get the same command
                // each time.
                return mRouteItemClickCommand ?? (mRouteItemClickCommand = new MvxCommand<string>(RouteItemClick));
            }
        }

        private async void RouteItemClick(String routeName)
        {
            // On Android the first call only clears isFirstRouteLoading and changes nothing else;
            // every later call is handled.
            if (isFirstRouteLoading && mPlatformService.OS == OS.Droid)
            {
                isFirstRouteLoading = false;
                return;
            }

            // routeName must not be null, since Equals is called on it. "Show All" clears the
            // route and leaves only the default equipment entry, without an API call.
            if (routeName.Equals("Show All"))
            {
                var defaultList = new List<Equipment>()
                {
                    new Equipment()
                    {
                        ObjectName = "Show All",
                    }
                };

                Equipments = defaultList;
                SelectedRoute = null;
                SelectedEquipment = null;
                return;
            }

            // RoutesText holds only routes with a non-empty ObjectName, so the route is found in
            // Routes by its name. FindIndex returns the first match, so two routes with the same
            // name both resolve to the first one.
            var index = Routes.FindIndex(item => item.ObjectName == routeName);
            // routeName is expected to come from RoutesText; a name with no match gives index -1,
            // and the indexer then throws ArgumentOutOfRangeException.
            SelectedRoute = Routes[index];

            // Progress is shown only on the API path; the "Show All" path has already returned.
            mProgressService.ShowProgress();
            mPlatformService.ShowNetworkIndicator();

            // GetEquipmentsByRoute reselects mCacheService.JobFilter.EquipmentID if the new route's equipment
            // contains it. A saved equipment therefore survives a route change only when it
            // belongs to the new route.
            await GetEquipmentsByRoute(SelectedRoute.ObjectID);

            // GetEquipmentsByRoute handles a session expiry itself, so these lines still run after
            // it.
            mProgressService.HideProgress();
            mPlatformService.HideNetworkIndicator();
        }
        #endregion

        #region TypeOfProblemItemClick
        public MvxCommand<string> TypeOfProblemItemClickCommand
        {
            get
            {
                return mTypeOfProblemItemClickCommand ?? (mTypeOfProblemItemClickCommand = new MvxCommand<string>(TypeOfProblemItemClick));
            }
        }

        private void TypeOfProblemItemClick(String typeName)
        {
            // Same Android first-call skip as RouteItemClick, using isFirstTypeOfProblemLoading.
            if (isFirstTypeOfProblemLoading && mPlatformService.OS == OS.Droid)
            {
                isFirstTypeOfProblemLoading = false;
                return;
            }

            // Problem is the last link of the chain, so a pick only changes SelectedTypeOfProblem
            // and loads nothing.
            if (typeName.Equals("Show All"))
            {
                SelectedTypeOfProblem = null;
                return;
            }

            // First entry whose name matches; typeName is expected to be one of the
            // TypeOfProblemText names.
            var index = TypeOfProblem.FindIndex(item => item.ObjectName == typeName);
            SelectedTypeOfProblem = TypeOfProblem[index];
        }
        #endregion

        #region TypeOfWorkItemClick
        public MvxCommand<string> TypeOfWorkItemClickCommand
        {
            get
            {
                return mTypeOfWorkItemClickCommand ?? (mTypeOfWorkItemClickCommand = new MvxCommand<string>(TypeOfWorkItemClickAsync));
            }
        }

        private async void TypeOfWorkItemClickAsync(string typeName)
        {
            // Same Android first-call skip, using isFirstTypeOfWorkLoading.
            if (isFirstTypeOfWorkLoading && mPlatformService.OS == OS.Droid)
            {
                isFirstTypeOfWorkLoading = false;
                return;
            }

            // One default list serves both child lists in this call, so TypeOfServices and
            // TypeOfProblem can hold the same instance.
            List<Code> defaultList = new List<Code>()
            {
                new Code()
                {
                    ObjectName = "Show All",
                }
            };

            // Clearing the work clears the whole chain below it without an API call.
            if (typeName.Equals("Show All"))
            {
                SelectedTypeOfWork = null;
                TypeOfServices = defaultList;
                TypeOfProblem = defaultList;
                SelectedTypeOfService = null;
                SelectedTypeOfProblem = null;
                return;
            }

            var index = TypeOfWork.FindIndex(item => item.ObjectName == typeName);
            // Set before the request so that SelectedTypeOfWork.ObjectID can be passed to GetCode.
            SelectedTypeOfWork = TypeOfWork[index];

            mProgressService.ShowProgress();
            mPlatformService.ShowNetworkIndicator();

            try
            {
                // Example: picking a work with ObjectID "12" requests GetCode("TypeOfService",
                // "12") and shows "Show All" followed by the returned services.
                var response = await mApiService.GetCode("TypeOfService", SelectedTypeOfWork.ObjectID);

                if (response != null && response.List != null && response.List.Count > 0)
                {
                    response.List.Insert(0, new Code()
                    {
                        ObjectName = "Show All"
                    });
                    TypeOfServices = response.List;
                    // Any earlier problem list belonged to a service of the previous work, so it
                    // is reset and both child selections are cleared.
                    TypeOfProblem = defaultList;
                    SelectedTypeOfService = null;
                    SelectedTypeOfProblem = null;
                }
                else
                {
                    TypeOfServices = defaultList;
                    TypeOfProblem = defaultList;
                    SelectedTypeOfService = null;
                    SelectedTypeOfProblem = null;
                }
            }
            catch (SessionExpiredException sEx)
            {
                // On a session expiry the child lists keep their previous contents, while
                // SelectedTypeOfWork already holds the new pick.
                _ = HandleSessionExpiredAsync();
            }

            mProgressService.HideProgress();
            mPlatformService.HideNetworkIndicator();
        }
        #endregion

        #region TypeOfServiceItemClick
        public MvxCommand<string> TypeOfServiceItemClickCommand
        {
            get
            {
                return mTypeOfServiceItemClickCommand ?? (mTypeOfServiceItemClickCommand = new MvxCommand<string>(TypeOfServiceItemClickAsync));
            }
        }

        private async void TypeOfServiceItemClickAsync(string typeName)
        {
            // Same Android first-call skip, using isFirstTypeOfServiceLoading.
            if (isFirstTypeOfServiceLoading && mPlatformService.OS == OS.Droid)
            {
                isFirstTypeOfServiceLoading = false;
                return;
            }

            List<Code> defaultList = new List<Code>()
            {
                new Code()
                {
                    ObjectName = "Show All",
                }
            };

            // Clearing the service clears only the problem list and its selection; the type of
            // work stays.
            if (typeName.Equals("Show All"))
            {
                SelectedTypeOfService = null;
                TypeOfProblem = defaultList;
                SelectedTypeOfProblem = null;
                return;
            }

            var index = TypeOfServices.FindIndex(item => item.ObjectName == typeName);
            // The name is expected to come from TypeOfServicesText; an unknown name gives -1 and
            // the indexer throws.
            SelectedTypeOfService = TypeOfServices[index];

            mProgressService.ShowProgress();
            mPlatformService.ShowNetworkIndicator();

            try
            {
                // Keyed by the service's ObjectID only; the type of work is not sent.
                var response = await mApiService.GetCode("TypeOfProblem", SelectedTypeOfService.ObjectID);

                if (response != null && response.List != null && response.List.Count > 0)
                {
                    response.List.Insert(0, new Code()
                    {
                        ObjectName = "Show All"
                    });
                    TypeOfProblem = response.List;
                    // A freshly loaded problem list starts with no selection.
                    SelectedTypeOfProblem = null;
                }
                else
                {
                    TypeOfProblem = defaultList;
                    SelectedTypeOfProblem = null;
                }
            }
            catch (SessionExpiredException sEx)
            {
                // On a session expiry SelectedTypeOfService holds the new pick while TypeOfProblem
                // keeps its previous list.
                _ = HandleSessionExpiredAsync();
            }

            mProgressService.HideProgress();
            mPlatformService.HideNetworkIndicator();
        }
        #endregion

        #region CauseOfProblemItemClick
        public MvxCommand<string> CauseOfProblemItemClickCommand
        {
            get
            {
                return mCauseOfProblemItemClickCommand ?? (mCauseOfProblemItemClickCommand = new MvxCommand<string>(CaseOfProblemItemClick));
            }
        }

        private void CaseOfProblemItemClick(string item)
        {
            // Same Android first-call skip, using isFirstCauseOfProblemLoading.
            if (isFirstCauseOfProblemLoading && mPlatformService.OS == OS.Droid)
            {
                isFirstCauseOfProblemLoading = false;
                return;
            }

            // No reload follows a cause pick, because causes have no child list.
            if (item.Equals("Show All"))
            {
                SelectedCauseOfProblem = null;
                return;
            }

            // Matched by ObjectName; a name not in CausesOfProblem gives -1 and the indexer
            // throws.
            var index = CausesOfProblem.FindIndex(code => code.ObjectName == item);
            SelectedCauseOfProblem = CausesOfProblem[index];
        }
        #endregion

        #region ResolutionItemClick
        public MvxCommand<string> ResolutionItemClickCommand
        {
            get
            {
                return mResolutionItemClickCommand ?? (mResolutionItemClickCommand = new MvxCommand<string>(ResolutionItemClick));
            }
        }

        private void ResolutionItemClick(string item)
        {
            // Same Android first-call skip, using isFirstResolutionLoading.
            if (isFirstResolutionLoading && mPlatformService.OS == OS.Droid)
            {
                isFirstResolutionLoading = false;
                return;
            }

            // "Show All" sets null rather than selecting the "Show All" entry itself.
            if (item.Equals("Show All"))
            {
                SelectedResolution = null;
                return;
            }

            // Matched by ObjectName; a name not in Resolutions gives -1 and the indexer throws.
            var index = Resolutions.FindIndex(code => code.ObjectName == item);
            SelectedResolution = Resolutions[index];
        }
        #endregion

        #region DatePicker
        public MvxCommand ScheduleStartFromClickCommand
        {
            get
            {
                return mScheduleStartFromClickCommand ?? (mScheduleStartFromClickCommand = new MvxCommand(ScheduleStartFromClick));
            }
        }

        private void ScheduleStartFromClick()
        {
            // With no View, nothing is shown and the value stays as it is. The current value,
            // which can be null, goes to the picker as its start value.
            if (View != null)
            {
                View.ShowDatePicker(ScheduleStartFrom, (date) =>
                {
                    // Assigning through the setter also refreshes ScheduleStartFromText.
                    ScheduleStartFrom = date;
                });
            }
        }

        public MvxCommand ScheduleStartToClickCommand
        {
            get
            {
                return mScheduleStartToClickCommand ?? (mScheduleStartToClickCommand = new MvxCommand(ScheduleStartToClick));
            }
        }

        private void ScheduleStartToClick()
        {
            // Same flow as ScheduleStartFromClick, for ScheduleStartTo.
            if (View != null)
            {
                View.ShowDatePicker(ScheduleStartTo, (date) =>
                {
                    ScheduleStartTo = date;
                });
            }
        }

        public MvxCommand ScheduleEndFromClickCommand
        {
            get
            {
                return mScheduleEndFromClickCommand ?? (mScheduleEndFromClickCommand = new MvxCommand(ScheduleEndFromClick));
            }
        }

        private void ScheduleEndFromClick()
        {
            // Same flow, for ScheduleEndFrom.
            if (View != null)
            {
                View.ShowDatePicker(ScheduleEndFrom, (date) =>
                {
                    ScheduleEndFrom = date;
                });
            }
        }

        public MvxCommand ScheduleEndToClickCommand
        {
            get
            {
                return mScheduleEndToClickCommand ?? (mScheduleEndToClickCommand = new MvxCommand(ScheduleEndToClick));
            }
        }

        private void ScheduleEndToClick()
        {
            // Same flow, for ScheduleEndTo.
            if (View != null)
            {
                View.ShowDatePicker(ScheduleEndTo, (date) =>
                {
                    ScheduleEndTo = date;
                });
            }
        }

        public MvxCommand ActualStartFromClickCommand
        {
            get
            {
                return mActualStartFromClickCommand ?? (mActualStartFromClickCommand = new MvxCommand(ActualStartFromClick));
            }
        }

        private void ActualStartFromClick()
        {
            // Same flow, for ActualStartFrom.
            if (View != null)
            {
                View.ShowDatePicker(ActualStartFrom, (date) =>
                {
                    ActualStartFrom = date;
                });
            }
        }

        public MvxCommand ActualStartToClickCommand
        {
            get
            {
                return mActualStartToClickCommand ?? (mActualStartToClickCommand = new MvxCommand(ActualStartToClick));
            }
        }

        private void ActualStartToClick()
        {
            // Same flow, for ActualStartTo.
            if (View != null)
            {
                View.ShowDatePicker(ActualStartTo, (date) =>
                {
                    ActualStartTo = date;
                });
            }
        }

        public MvxCommand ActualEndFromClickCommand
        {
            get
            {
                return mActualEndFromClickCommand ?? (mActualEndFromClickCommand = new MvxCommand(ActualEndFromClick));
            }
        }

        private void ActualEndFromClick()
        {
            // Same flow, for ActualEndFrom.
            if (View != null)
            {
                View.ShowDatePicker(ActualEndFrom, (date) =>
                {
                    ActualEndFrom = date;
                });
            }
        }

        public MvxCommand ActualEndToClickCommand
        {
            get
            {
                return mActualEndToClickCommand ?? (mActualEndToClickCommand = new MvxCommand(ActualEndToClick));
            }
        }

        private void ActualEndToClick()
        {
            // Same flow, for ActualEndTo.
            if (View != null)
            {
                View.ShowDatePicker(ActualEndTo, (date) =>
                {
                    ActualEndTo = date;
                });
            }
        }
        #endregion

        #region Status Click
        public MvxCommand<string> StatusClickCommand
        {
            get
            {
                return mStatusClickCommand ?? (mStatusClickCommand = new MvxCommand<string>(StatusClick));
            }
        }

        private void StatusClick(string status)
        {
            // Toggles a status by name: a present name is removed and an absent one is added at
            // the end. Example: ["Open"] and a click on "Done" give ["Open","Done"]; a second
            // click on "Open" gives ["Done"].
            if (SelectedStatuses.Contains(status))
            {
                SelectedStatuses.Remove(status);
                // List<string> raises nothing on Remove or Add, so the change is raised here for
                // the bindings.
                RaisePropertyChanged(() => SelectedStatuses);
            }
            else
            {
                SelectedStatuses.Add(status);
                RaisePropertyChanged(() => SelectedStatuses);
            }
        }
        #endregion

        #region Reset
        public MvxCommand ResetClickCommand
        {
            get
            {
                return mResetClickCommand ?? (mResetClickCommand = new MvxCommand(ResetClick));
            }
        }

        /// <summary>
        /// Clears selections, dates, statuses and the description only. The option lists keep
        /// whatever was last loaded, and mCacheService.JobFilter is untouched until Save.
        /// </summary>
        private void ResetClick()
        {
            // Each date setter also clears its display text to an empty string.
            ScheduleEndTo = null;
            ScheduleEndFrom = null;
            ScheduleStartTo = null;
            ScheduleStartFrom = null;

            ActualEndTo = null;
            ActualEndFrom = null;
            ActualStartTo = null;
            ActualStartFrom = null;

            // The option lists stay loaded, so Equipments and the child code lists still show the
            // options of the cleared parents.
            SelectedRoute = null;
            SelectedEquipment = null;

            SelectedTypeOfWork = null;
            SelectedTypeOfService = null;
            SelectedTypeOfProblem = null;

            SelectedResolution = null;
            SelectedCauseOfProblem = null;
            // A new list goes through the setter, which raises the change; the previous list is
            // left as it was.
            SelectedStatuses = new List<String>();
            ResolutionDescription = "";
        }
        #endregion

        #region Save
        public MvxCommand SaveClickCommand
        {
            get
            {
                return mSaveClickCommand ?? (mSaveClickCommand = new MvxCommand(SaveClickAsync));
            }
        }

        private async void SaveClickAsync()
        {
            // Get the status id
            var selectedStatusCodes = default(string);
            if (SelectedStatuses.Count > 0)
            {
                // Names are mapped back to codes with First, which throws
                // InvalidOperationException if a selected name is missing from mCacheService.JobStatuses.
                // Codes are joined with ',' and no spaces so Initialize can split them again. For
                // example, names "Open" and "Done" with codes "O" and "D" give "O,D". With nothing
                // selected the value stays null, not an empty string.
                selectedStatusCodes = mCacheService.JobStatuses.First(item => item.StatusName.Equals(SelectedStatuses[0])).StatusCode;
                // Starts at 1 because the first code was taken above without a leading comma.
                // First runs at once on each pass, so the lambda reads the current i.
                for (var i = 1; i < SelectedStatuses.Count; ++i)
                {
                    var selectedStatusCode = mCacheService.JobStatuses.First(item => item.StatusName.Equals(SelectedStatuses[i])).StatusCode;
                    selectedStatusCodes += ("," + selectedStatusCode);
                }
            }

            // Only this method writes to mCacheService.JobFilter. Reset, the pickers and the item clicks
            // change this view model alone, so leaving without saving keeps the previous filter.
            mCacheService.JobFilter.Description = ResolutionDescription;
            mCacheService.JobFilter.ActualStartDateTimeFrom = ActualStartFrom;
            mCacheService.JobFilter.ActualStartDateTimeTo = ActualStartTo;
            mCacheService.JobFilter.ActualEndDateTimeFrom = ActualEndFrom;
            mCacheService.JobFilter.ActualEndDateTimeTo = ActualEndTo;
            mCacheService.JobFilter.ScheduleStartDateTimeFrom = ScheduleStartFrom;
            mCacheService.JobFilter.ScheduleStartDateTimeTo = ScheduleStartTo;
            mCacheService.JobFilter.ScheduleEndDateTimeFrom = ScheduleEndFrom;
            mCacheService.JobFilter.ScheduleEndDateTimeTo = ScheduleEndTo;
            mCacheService.JobFilter.Status = selectedStatusCodes;
            // Each selection becomes its ObjectID, or null when nothing is selected. A "Show All"
            // entry left selected by Initialize passes its own ObjectID, which this code never
            // sets.
            mCacheService.JobFilter.RouteID = SelectedRoute != null ? SelectedRoute.ObjectID : null;
            mCacheService.JobFilter.EquipmentID = SelectedEquipment != null ? SelectedEquipment.ObjectID : null;
            mCacheService.JobFilter.TypeOfWorkID = SelectedTypeOfWork != null ? SelectedTypeOfWork.ObjectID : null;
            mCacheService.JobFilter.TypeOfServiceID = SelectedTypeOfService != null ? SelectedTypeOfService.ObjectID : null;
            mCacheService.JobFilter.TypeOfProblemID = SelectedTypeOfProblem != null ? SelectedTypeOfProblem.ObjectID : null;
            mCacheService.JobFilter.CauseOfProblemID = SelectedCauseOfProblem != null ? SelectedCauseOfProblem.ObjectID : null;
            mCacheService.JobFilter.ResolutionID = SelectedResolution != null ? SelectedResolution.ObjectID : null;

            // Published only after every JobFilter field is written, so a subscriber that reads
            // mCacheService.JobFilter on receipt sees the saved values.
            Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(new UpdateDataMessage<Job>(this, UpdateType.Refresh), false);

            // The screen closes last. A failing status lookup above throws before any JobFilter
            // field is written.
            await mNavigationService.Close(this);
        }
        #endregion

        #endregion

        #region Private methods
        /// <summary>
        /// Loads equipment for a route and reselects mCacheService.JobFilter.EquipmentID when it is present. A
        /// null response or an empty list leaves only "Show All" with no selection.
        /// SessionExpiredException is handled here, so callers go on to hide their indicators.
        /// </summary>
        private async Task GetEquipmentsByRoute(string routeId)
        {
            try
            {
                // routeId is passed as given; LoadData and RouteItemClick pass the chosen route's
                // ObjectID.
                var response = await mApiService.GetEquipments(routeId);

                var defaultList = new List<Equipment>()
                {
                    new Equipment()
                    {
                        ObjectName = "Show All",
                    }
                };

                if (response != null)
                {
                    if (response.ListEquipment != null && response.ListEquipment.Count > 0)
                    {
                        // Inserts "Show All" into the response's list, which Equipments then
                        // keeps.
                        response.ListEquipment.Insert(0, new Equipment()
                        {
                            ObjectName = "Show All"
                        });
                        // No saved equipment: the list is shown with nothing selected.
                        if (string.IsNullOrEmpty(mCacheService.JobFilter.EquipmentID))
                        {
                            Equipments = response.ListEquipment;
                            SelectedEquipment = null;
                        }
                        else
                        {
                            // Example: saved EquipmentID "E2" and list ["Show All", E1, E2] give
                            // index 2, so E2 is selected; an ID from another route gives -1 and no
                            // selection.
                            var index = response.ListEquipment.Select((item) => { return item.ObjectID; }).ToList().IndexOf(mCacheService.JobFilter.EquipmentID);
                            if (index >= 0)
                            {
                                Equipments = response.ListEquipment;
                                SelectedEquipment = Equipments[index];
                            }
                            else
                            {
                                Equipments = response.ListEquipment;
                                SelectedEquipment = null;
                            }
                        }
                    }
                    else
                    {
                        Equipments = defaultList;
                        SelectedEquipment = null;
                    }
                }
                else
                {
                    Equipments = defaultList;
                    SelectedEquipment = null;
                }
            }
            catch (SessionExpiredException sEx)
            {
                // Neither caller sees the exception; Equipments and SelectedEquipment keep their
                // previous values.
                _ = HandleSessionExpiredAsync();
            }
        }
        #endregion
    }
}
