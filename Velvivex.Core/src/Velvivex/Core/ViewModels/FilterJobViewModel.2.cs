/*
 * Backs a job filter screen. It restores saved choices into bindable properties, loads the route,
 * equipment and work, service and problem lists as a chain of dependent requests, and lets
 * item-click and date-picker commands change the selections; on save it writes every choice back
 * to us.JobFilter, publishes a refresh message, then closes. Initialize fills the dates,
 * description, causes, resolutions and statuses from values already held, while LoadData fills the
 * lists that need server calls. Each list has a parallel collection of display names that the
 * click handlers map back to entries by position, and most lists start with a "Show All"
 * placeholder at index 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MvvmCross.Core.Navigation;
using MvvmCross.Core.ViewModels;
using velvivex.core.Models;
using velvivex.core.Exceptions;
using velvivex.core.Enums;
using velvivex.core.Services;
using System.Threading.Tasks;
using Flurl.Http;
using Newtonsoft.Json;
using velvivex.core.Helpers;
using MvvmCross.Plugins.Messenger;
using velvivex.core.Messengers;
using MvvmCross.Platform;

namespace velvivex.core.ViewModels
{
    /// <summary>
    /// Screen model for the job filter. It reads the saved choices from us.JobFilter, lets the user
    /// change them, and writes them all back only in SaveClickAsync. Reset and the item clicks
    /// change this model alone.
    /// </summary>
    public class FilterJobViewModel : BaseViewModel
    {

        /// <summary>
        /// All six services go to BaseViewModel; the base call takes progressService before
        /// platformService, so the argument order differs from this constructor's own parameter
        /// order. Nothing else is set up here, so every list property starts as the empty instance
        /// from its field initializer until Initialize or LoadData assigns it.
        /// </summary>
        public FilterJobViewModel(IMvxNavigationService navigationService, IMessageboxService messageboxService,
                              IPlatformService platformService, IProgressService progressService,
                              IApiService apiService, ICacheService cacheService)
                              : base(navigationService, messageboxService, progressService, platformService,
                                     apiService, cacheService)
        {
        }

        /// <summary>
        /// Assigned from outside this class. Every date command checks it and does nothing while it
        /// is null, and it is the only way this model opens a date picker.
        /// </summary>
        public IFilterJobView View { get; set; }

        #region Schedule Start property
        /// <summary>
        /// In this class it is written only through the ScheduleStartFrom setter, which keeps the
        /// matching text in step with it.
        /// </summary>
        private DateTime? mScheduleStartFrom;
        /// <summary>
        /// Each nullable date setter also rewrites its Text companion: a value is formatted by
        /// DateHelper.ToDateString, null gives an empty string. Setting the Text property alone
        /// never changes the date.
        /// </summary>
        public DateTime? ScheduleStartFrom
        {
            get { return mScheduleStartFrom; }
            set
            {
                mScheduleStartFrom = value;
                // The text setter raises its own change, so one assignment here sends two
                // notifications, ScheduleStartFromText first and then ScheduleStartFrom. Example:
                // assigning null, as ResetClick does, leaves the text as string.Empty rather than
                // null.
                ScheduleStartFromText = mScheduleStartFrom.HasValue ? DateHelper.ToDateString(mScheduleStartFrom) : string.Empty;
                RaisePropertyChanged(() => ScheduleStartFrom);
            }
        }

        /// <summary>
        /// Display text bound by the view. It stays null, not empty, until the date setter runs at
        /// least once, because nothing else in this class writes it.
        /// </summary>
        private string mScheduleStartFromText;
        public string ScheduleStartFromText
        {
            get { return mScheduleStartFromText; }
            set
            {
                mScheduleStartFromText = value;
                RaisePropertyChanged(() => ScheduleStartFromText);
            }
        }


        /// <summary>
        /// Same pairing as ScheduleStartFrom; together they bound the scheduled start range, and
        /// SaveClickAsync stores each end of the range on its own, so either may be null.
        /// </summary>
        private DateTime? mScheduleStartTo;
        public DateTime? ScheduleStartTo
        {
            get { return mScheduleStartTo; }
            set
            {
                mScheduleStartTo = value;
                ScheduleStartToText = mScheduleStartTo.HasValue ? DateHelper.ToDateString(mScheduleStartTo) : string.Empty;
                RaisePropertyChanged(() => ScheduleStartTo);
            }
        }

        /// <summary>
        /// Initialize sets a date only when the saved value exists, so for an unset end of a range
        /// this text keeps its initial null until a picker or ResetClick assigns the date.
        /// </summary>
        private string mScheduleStartToText;
        public string ScheduleStartToText
        {
            get { return mScheduleStartToText; }
            set
            {
                mScheduleStartToText = value;
                RaisePropertyChanged(() => ScheduleStartToText);
            }
        }

        #endregion

        #region Schedule End property

        /// <summary>
        /// Lower bound of the scheduled end range, copied to us.JobFilter.ScheduleEndDateTimeFrom
        /// on save.
        /// </summary>
        private DateTime? mScheduleEndFrom;
        public DateTime? ScheduleEndFrom
        {
            get { return mScheduleEndFrom; }
            set
            {
                mScheduleEndFrom = value;
                // HasValue is checked first, so DateHelper.ToDateString is called only when there
                // is a date to format.
                ScheduleEndFromText = mScheduleEndFrom.HasValue ? DateHelper.ToDateString(mScheduleEndFrom) : string.Empty;
                RaisePropertyChanged(() => ScheduleEndFrom);
            }
        }

        private string mScheduleEndFromText;
        public string ScheduleEndFromText
        {
            get { return mScheduleEndFromText; }
            set
            {
                mScheduleEndFromText = value;
                RaisePropertyChanged(() => ScheduleEndFromText);
            }
        }


        /// <summary>
        /// Upper bound of the scheduled end range; nothing here checks that it is later than
        /// ScheduleEndFrom.
        /// </summary>
        private DateTime? mScheduleEndTo;
        public DateTime? ScheduleEndTo
        {
            get { return mScheduleEndTo; }
            set
            {
                mScheduleEndTo = value;
                ScheduleEndToText = mScheduleEndTo.HasValue ? DateHelper.ToDateString(mScheduleEndTo) : string.Empty;
                RaisePropertyChanged(() => ScheduleEndTo);
            }
        }

        private string mScheduleEndToText;
        public string ScheduleEndToText
        {
            get { return mScheduleEndToText; }
            set
            {
                mScheduleEndToText = value;
                RaisePropertyChanged(() => ScheduleEndToText);
            }
        }
        #endregion

        #region Actual Startr property
        /// <summary>
        /// Lower bound of the actual start range, restored from
        /// us.JobFilter.ActualStartDateTimeFrom in Initialize.
        /// </summary>
        private DateTime? mActualStartFrom;
        public DateTime? ActualStartFrom
        {
            get { return mActualStartFrom; }
            set
            {
                mActualStartFrom = value;
                ActualStartFromText = mActualStartFrom.HasValue ? DateHelper.ToDateString(mActualStartFrom) : string.Empty;
                RaisePropertyChanged(() => ActualStartFrom);
            }
        }

        private string mActualStartFromText;
        public string ActualStartFromText
        {
            get { return mActualStartFromText; }
            set
            {
                mActualStartFromText = value;
                RaisePropertyChanged(() => ActualStartFromText);
            }
        }


        /// <summary>
        /// Upper bound of the actual start range; its text is rebuilt on every assignment, even
        /// when the same date is set again.
        /// </summary>
        private DateTime? mActualStartTo;
        public DateTime? ActualStartTo
        {
            get { return mActualStartTo; }
            set
            {
                mActualStartTo = value;
                ActualStartToText = mActualStartTo.HasValue ? DateHelper.ToDateString(mActualStartTo) : string.Empty;
                RaisePropertyChanged(() => ActualStartTo);
            }
        }

        private string mActualStartToText;
        public string ActualStartToText
        {
            get { return mActualStartToText; }
            set
            {
                mActualStartToText = value;
                RaisePropertyChanged(() => ActualStartToText);
            }
        }

        #endregion

        #region Actual End property

        /// <summary>
        /// Lower bound of the actual end range, written back to us.JobFilter.ActualEndDateTimeFrom
        /// on save.
        /// </summary>
        private DateTime? mActualEndFrom;
        public DateTime? ActualEndFrom
        {
            get { return mActualEndFrom; }
            set
            {
                mActualEndFrom = value;
                ActualEndFromText = mActualEndFrom.HasValue ? DateHelper.ToDateString(mActualEndFrom) : string.Empty;
                RaisePropertyChanged(() => ActualEndFrom);
            }
        }

        private string mActualEndFromText;
        public string ActualEndFromText
        {
            get { return mActualEndFromText; }
            set
            {
                mActualEndFromText = value;
                RaisePropertyChanged(() => ActualEndFromText);
            }
        }


        /// <summary>
        /// Upper bound of the actual end range; the picker callback in ActualEndToClick assigns it
        /// through this setter.
        /// </summary>
        private DateTime? mActualEndTo;
        public DateTime? ActualEndTo
        {
            get { return mActualEndTo; }
            set
            {
                mActualEndTo = value;
                ActualEndToText = mActualEndTo.HasValue ? DateHelper.ToDateString(mActualEndTo) : string.Empty;
                RaisePropertyChanged(() => ActualEndTo);
            }
        }

        private string mActualEndToText;
        public string ActualEndToText
        {
            get { return mActualEndToText; }
            set
            {
                mActualEndToText = value;
                RaisePropertyChanged(() => ActualEndToText);
            }
        }
        #endregion

        #region Resolution Description property
        /// <summary>
        /// Free text copied from us.JobFilter.Description in Initialize and back in SaveClickAsync,
        /// so a save after a reset stores an empty string while a never-set description can stay
        /// null.
        /// </summary>
        private string mResolutionDescription;
        public string ResolutionDescription
        {
            get { return mResolutionDescription; }
            set 
            { 
                mResolutionDescription = value;
                RaisePropertyChanged(() => ResolutionDescription);
            }
        }
        #endregion

        #region Routes Property
        /// <summary>
        /// Starts empty. LoadData replaces it with a list whose index 0 is the "Show All" route,
        /// and RouteItemClick reads it by the position found in RoutesText.
        /// </summary>
        private List<Route> mRoutes = new List<Route>();
        public List<Route> Routes
        {
            get { return mRoutes; }
            set
            {
                mRoutes = value;
                RaisePropertyChanged(() => Routes);
                // Clearing first means a route list with no named entries leaves RoutesText empty
                // rather than holding stale names.
                RoutesText.Clear();
                // Only entries with a non-empty ObjectName are copied, so RoutesText[i] matches
                // Routes[i] only while every route has a name. RouteItemClick relies on that
                // match. The same collection is cleared and refilled rather than replaced, so a
                // view bound to it keeps the instance.
                RoutesText.AddRange(mRoutes.Where(item => !string.IsNullOrEmpty(item.ObjectName))
                            .Select(item => item.ObjectName));
                RaisePropertyChanged(() => RoutesText);
            }
        }

        /// <summary>
        /// Display names bound to the route picker. The setter of Routes clears and refills
        /// whichever instance this field holds at that moment.
        /// </summary>
        private MvxObservableCollection<string> mRoutesText = new MvxObservableCollection<string>();
        public MvxObservableCollection<string> RoutesText
        {
            get { return mRoutesText; }
            set
            {
                mRoutesText = value;
                RaisePropertyChanged(() => RoutesText);
            }
        }

        /// <summary>
        /// Null means no route filter, and SaveClickAsync then stores a null RouteID. A non-null
        /// value drives the equipment request in LoadData and RouteItemClick.
        /// </summary>
        private Route mSelectedRoute;
        public Route SelectedRoute
        {
            get { return mSelectedRoute; }
            set
            {
                mSelectedRoute = value;
                RaisePropertyChanged(() => SelectedRoute);
            }
        }
        #endregion

        #region Equipments Property

        /// <summary>
        /// Full equipment list for the current route. Whenever LoadData, RouteItemClick or
        /// GetEquipmentsByRoute assigns it, index 0 is the "Show All" entry.
        /// </summary>
        private List<Equipment> mEquipments = new List<Equipment>();
        public List<Equipment> Equipments
        {
            get { return mEquipments; }
            set
            {
                mEquipments = value;
                RaisePropertyChanged(() => Equipments);
            }
        }

        /// <summary>
        /// The filtered view of Equipments. It starts as an empty list, not a copy, so it stays
        /// empty until EquipmentHint is set at least once.
        /// </summary>
        private List<Equipment> mSearchedEquipments = new List<Equipment>();
        public List<Equipment> SearchedEquipments
        {
            get { return mSearchedEquipments; }
            set
            {
                mSearchedEquipments = value;
                RaisePropertyChanged(() => SearchedEquipments);
            }
        }

        /// <summary>
        /// Search text typed by the user. The getter returns the hint as stored, untrimmed, while
        /// the search below uses the trimmed, lower-cased form.
        /// </summary>
        private string mEquipmentHint;
        public string EquipmentHint
        {
            get { return mEquipmentHint; }
            set
            {
                mEquipmentHint = value;
                // A null or empty hint gives a copy of all Equipments and clears the picked
                // equipment. Otherwise the hint is trimmed and lowered and matched as a substring
                // of ERPSiteBlockUnit or ObjectName, with null fields read as empty: hint " AB "
                // matches a unit "x-ab-1".
                // A hint of only spaces trims to empty and matches every item. No change is raised
                // for EquipmentHint itself, and SearchedEquipments is recomputed only here, not
                // when Equipments changes.
                if (!string.IsNullOrEmpty(mEquipmentHint))
                {
                    if (mEquipmentHint == null) mEquipmentHint = "";
                    // ToLower uses the current culture for both the hint and the fields, so the
                    // substring match follows that culture's case rules.
                    string searchText = mEquipmentHint.Trim().ToLower();
                    // The placeholder entry has ObjectName "Show All", so it survives many
                    // searches. Example: hint "show" lowers to "show", the placeholder reads "show
                    // all", and it stays in the results.
                    var seq = Equipments.Where(item => (item.ERPSiteBlockUnit ?? "").ToLower().Contains(searchText)
                                                       || (item.ObjectName ?? "").ToLower().Contains(searchText));
                    // ToList runs the query now, so the result does not follow later changes to
                    // Equipments.
                    SearchedEquipments = seq.ToList<Equipment>();
                }
                else
                {
                    // A new list, so edits to SearchedEquipments never touch the Equipments
                    // instance.
                    SearchedEquipments = new List<Equipment>(Equipments);
                    // Clearing the hint also drops the picked equipment, so a save right after
                    // stores a null EquipmentID.
                    SelectedEquipment = null;
                }
            }
        }

        /// <summary>
        /// Null means no equipment filter. Apart from GetEquipmentsByRoute, code in this class only
        /// ever sets it to null: on route changes, on a cleared hint and in ResetClick.
        /// </summary>
        private Equipment mSelectedEquipment;
        public Equipment SelectedEquipment
        {
            get { return mSelectedEquipment; }
            set
            {
                mSelectedEquipment = value;
                RaisePropertyChanged(() => SelectedEquipment);
            }
        }

        #endregion

        #region Type of work property

        /// <summary>
        /// Top of the work, service and problem chain. It holds us.TypesOfWork behind a "Show All"
        /// entry, or a placeholder-only list when none are held.
        /// </summary>
        private List<Code> mTypeOfWork = new List<Code>();
        public List<Code> TypeOfWork
        {
            get { return mTypeOfWork; }
            set
            {
                mTypeOfWork = value;
                RaisePropertyChanged(() => TypeOfWork);
                TypeOfWorkText.Clear();
                // Same rule as RoutesText: TypeOfWorkItemClickAsync maps a text index straight
                // back into TypeOfWork, so unnamed entries would shift the match.
                TypeOfWorkText.AddRange(mTypeOfWork.Where(item => !string.IsNullOrEmpty(item.ObjectName))
                            .Select(item => item.ObjectName));
                RaisePropertyChanged(() => TypeOfWorkText);
            }
        }

        private MvxObservableCollection<string> mTypeOfWorkText = new MvxObservableCollection<string>();
        public MvxObservableCollection<string> TypeOfWorkText
        {
            get { return mTypeOfWorkText; }
            set
            {
                mTypeOfWorkText = value;
                RaisePropertyChanged(() => TypeOfWorkText);
            }
        }

        /// <summary>
        /// Parent of the chain: its ObjectID is the key sent with the "TypeOfService" code request
        /// in both LoadData and TypeOfWorkItemClickAsync.
        /// </summary>
        private Code mSelectedTypeOfWorkd;
        public Code SelectedTypeOfWork
        {
            get { return mSelectedTypeOfWorkd; }
            set
            {
                mSelectedTypeOfWorkd = value;
                RaisePropertyChanged(() => SelectedTypeOfWork);
            }
        }

        #endregion

        #region Type of service property

        /// <summary>
        /// Filled only from the "TypeOfService" reply for the selected work type; while no work
        /// type is selected it holds the placeholder alone.
        /// </summary>
        private List<Code> mTypeOfServices = new List<Code>();
        public List<Code> TypeOfServices
        {
            get { return mTypeOfServices; }
            set
            {
                mTypeOfServices = value;
                RaisePropertyChanged(() => TypeOfServices);
                TypeOfServicesText.Clear();
                // Same name-to-index rule as RoutesText; TypeOfServiceItemClickAsync relies on it.
                TypeOfServicesText.AddRange(mTypeOfServices.Where(item => !string.IsNullOrEmpty(item.ObjectName))
                            .Select(item => item.ObjectName));
                RaisePropertyChanged(() => TypeOfServicesText);
            }
        }

        private MvxObservableCollection<string> mTypeOfServicesText = new MvxObservableCollection<string>();
        public MvxObservableCollection<string> TypeOfServicesText
        {
            get { return mTypeOfServicesText; }
            set
            {
                mTypeOfServicesText = value;
                RaisePropertyChanged(() => TypeOfServicesText);
            }
        }

        /// <summary>
        /// Its ObjectID keys the "TypeOfProblem" request. Choosing another service clears
        /// SelectedTypeOfProblem, because the problem list is reloaded for the new key.
        /// </summary>
        private Code mSelectedTypeofService;
        public Code SelectedTypeOfService
        {
            get { return mSelectedTypeofService; }
            set
            {
                mSelectedTypeofService = value;
                RaisePropertyChanged(() => SelectedTypeOfService);
            }
        }

        #endregion

        #region Type of Problem property
		
        /// <summary>
        /// Last level of the chain. It holds the placeholder alone whenever no service is selected
        /// or the server returns no problem types.
        /// </summary>
        private List<Code> mTypeOfProblem = new List<Code>();
        public List<Code> TypeOfProblem
        {
            get { return mTypeOfProblem; }
            set
            {
                mTypeOfProblem = value;
                RaisePropertyChanged(() => TypeOfProblem);
                TypeOfProblemText.Clear();
                // Same name-to-index rule as RoutesText; TypeOfProblemItemClick relies on it.
                TypeOfProblemText.AddRange(mTypeOfProblem.Where(item => !string.IsNullOrEmpty(item.ObjectName))
                                           .Select(item => item.ObjectName));
                RaisePropertyChanged(() => TypeOfProblemText);
            }
        }

        private MvxObservableCollection<string> mTypeOfProblemText = new MvxObservableCollection<string>();
        public MvxObservableCollection<string> TypeOfProblemText
        {
            get { return mTypeOfProblemText; }
            set
            {
                mTypeOfProblemText = value;
                RaisePropertyChanged(() => TypeOfProblemText);
            }
        }

        /// <summary>
        /// Null stores no problem filter. It is cleared whenever the work type or the service
        /// changes, and by the "Show All" click.
        /// </summary>
        private Code mSelectedTypeOfProblem;
        public Code SelectedTypeOfProblem
        {
            get { return mSelectedTypeOfProblem; }
            set
            {
                mSelectedTypeOfProblem = value;
                RaisePropertyChanged(() => SelectedTypeOfProblem);
            }
        }

        #endregion

        #region Cause of Problem property

        /// <summary>
        /// Unlike the chained lists, causes come straight from us.CausesOfProblem in Initialize,
        /// with no server call, and are never reloaded by LoadData.
        /// </summary>
        private List<Code> mCausesOfProblem = new List<Code>();
        public List<Code> CausesOfProblem
        {
            get { return mCausesOfProblem; }
            set
            {
                mCausesOfProblem = value;
                RaisePropertyChanged(() => CausesOfProblem);
                CauseOfProblemTexts.Clear();
                // Same name-to-index rule as RoutesText; CaseOfProblemItemClick relies on it.
                CauseOfProblemTexts.AddRange(mCausesOfProblem.Where(item => !string.IsNullOrEmpty(item.ObjectName))
                                            .Select(item => item.ObjectName));
                RaisePropertyChanged(() => CauseOfProblemTexts);
            }
        }

        private MvxObservableCollection<string> mCauseOfProblemTexts = new MvxObservableCollection<string>();
        public MvxObservableCollection<string> CauseOfProblemTexts
        {
            get { return mCauseOfProblemTexts; }
            set
            {
                mCauseOfProblemTexts = value;
                RaisePropertyChanged(() => CauseOfProblemTexts);
            }
        }

        /// <summary>
        /// When us.CausesOfProblem is non-empty, Initialize always selects something, the
        /// placeholder at index 0 if the saved ID is missing or unmatched; it is null only when no
        /// causes are held.
        /// </summary>
        private Code mSelectedCauseOfProblem;
        public Code SelectedCauseOfProblem
        {
            get { return mSelectedCauseOfProblem; }
            set
            {
                mSelectedCauseOfProblem = value;
                RaisePropertyChanged(() => SelectedCauseOfProblem);
            }
        }

        #endregion

        #region Resolution property
        /// <summary>
        /// Built like CausesOfProblem, from us.Resolutions in Initialize, with the placeholder
        /// first.
        /// </summary>
        private List<Code> mResolutions = new List<Code>();
        public List<Code> Resolutions
        {
            get { return mResolutions; }
            set
            {
                mResolutions = value;
                RaisePropertyChanged(() => Resolutions);
                ResolutionTexts.Clear();
                // Same name-to-index rule as RoutesText; ResolutionItemClick relies on it.
                ResolutionTexts.AddRange(mResolutions.Where(item => !string.IsNullOrEmpty(item.ObjectName))
                                                     .Select(item => item.ObjectName));
                RaisePropertyChanged(() => ResolutionTexts);
            }
        }

        private MvxObservableCollection<string> mResolutionTexts = new MvxObservableCollection<string>();
        public MvxObservableCollection<string> ResolutionTexts
        {
            get { return mResolutionTexts; }
            set
            {
                mResolutionTexts = value;
                RaisePropertyChanged(() => ResolutionTexts);
            }
        }

        /// <summary>
        /// Same selection rule as SelectedCauseOfProblem: the placeholder when resolutions exist
        /// but no saved ID matches, null only when none are held.
        /// </summary>
        private Code mSelectedResolution;
        public Code SelectedResolution
        {
            get { return mSelectedResolution; }
            set
            {
                mSelectedResolution = value;
                RaisePropertyChanged(() => SelectedResolution);
            }
        }
        #endregion

        #region Job Status property
        /// <summary>
        /// Display names of job statuses, in the same order as us.JobStatuses; the code-to-name
        /// mapping in Initialize depends on that order.
        /// </summary>
        private List<string> mStatuses = new List<string>();
        public List<string> Statuses
        {
            get { return mStatuses; }
            set
            {
                mStatuses = value;
                RaisePropertyChanged(() => Statuses);
            }
        }

        /// <summary>
        /// Holds names, not codes, in the order they were clicked; SaveClickAsync turns them back
        /// into codes in that order. StatusClick and Initialize edit the list in place.
        /// </summary>
        private List<string> mSelectedStatuses = new List<string>();
        public List<string> SelectedStatuses
        {
            get { return mSelectedStatuses; }
            set
            {
                mSelectedStatuses = value;
                RaisePropertyChanged(() => SelectedStatuses);
            }
        }

        #endregion


        /// <summary>
        /// Restores the dates, causes, resolutions and statuses from us.JobFilter and the lists
        /// held on us. Routes, equipment and the work, service and problem cascade are filled by
        /// LoadData.
        /// </summary>
        public override async Task Initialize()
        {
            // The base initialization is awaited first, before any property of this model is set.
            await base.Initialize();

            // LoadData, GetEquipmentsByRoute and SaveClickAsync read us.JobFilter without a null
            // check; this is the place in the class that creates it.
            if (us.JobFilter == null) us.JobFilter = new JobFilter();

            // new DateTime(ticks) keeps the clock value but yields DateTimeKind.Unspecified,
            // whatever kind the saved value had.
            if (us.JobFilter.ScheduleStartDateTimeFrom.HasValue) ScheduleStartFrom = new DateTime(us.JobFilter.ScheduleStartDateTimeFrom.Value.Ticks);
            if (us.JobFilter.ScheduleStartDateTimeTo.HasValue) ScheduleStartTo = new DateTime(us.JobFilter.ScheduleStartDateTimeTo.Value.Ticks);
            if (us.JobFilter.ScheduleEndDateTimeFrom.HasValue) ScheduleEndFrom = new DateTime(us.JobFilter.ScheduleEndDateTimeFrom.Value.Ticks);
            if (us.JobFilter.ScheduleEndDateTimeTo.HasValue) ScheduleEndTo = new DateTime(us.JobFilter.ScheduleEndDateTimeTo.Value.Ticks);
            if (us.JobFilter.ActualStartDateTimeFrom.HasValue) ActualStartFrom = new DateTime(us.JobFilter.ActualStartDateTimeFrom.Value.Ticks);
            if (us.JobFilter.ActualStartDateTimeTo.HasValue) ActualStartTo = new DateTime(us.JobFilter.ActualStartDateTimeTo.Value.Ticks);
            if (us.JobFilter.ActualEndDateTimeFrom.HasValue) ActualEndFrom = new DateTime(us.JobFilter.ActualEndDateTimeFrom.Value.Ticks);
            if (us.JobFilter.ActualEndDateTimeTo.HasValue) ActualEndTo = new DateTime(us.JobFilter.ActualEndDateTimeTo.Value.Ticks);
            // Copied as is, so a null saved description leaves ResolutionDescription null, and the
            // view then shows no text.
            ResolutionDescription = us.JobFilter.Description;

            // Initialization of collections
            List<Code> defaultList = new List<Code>();
            // This one list instance is assigned to both CausesOfProblem and Resolutions when
            // their sources are empty, so both properties then share it.
            defaultList.Add(new Code() { ObjectName = "Show All" });

            // Cause of problem
            if (us.CausesOfProblem != null && us.CausesOfProblem.Count > 0)
            {
                // A new list on every call, so the placeholder is never added to
                // us.CausesOfProblem itself.
                var seq = new List<Code>();
                seq.Add(new Code() { ObjectName = "Show All" });
                seq.AddRange(us.CausesOfProblem);
                // Assigning through the setter also rebuilds CauseOfProblemTexts from the named
                // entries.
                CausesOfProblem = seq;

                if (!string.IsNullOrEmpty(us.JobFilter.CauseOfProblemID))
                {

                    // The placeholder sits at index 0, so the found index points straight into
                    // CausesOfProblem. Example: saved ID "c2" with held causes [c1, c2] searches
                    // [placeholder ID, c1, c2] and gets index 2.
                    List<string> listString = CausesOfProblem.Select(item => item.ObjectID).ToList<string>();
                    int index = listString.IndexOf(us.JobFilter.CauseOfProblemID);
                    if (index >= 0)
                    {
                        SelectedCauseOfProblem = CausesOfProblem[index];
                    }
                    else
                    {
                        // An unmatched saved ID falls back to the placeholder entry rather than
                        // null, unlike the route and chained lists in LoadData, which select null.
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
				CausesOfProblem = defaultList;
                // With no causes held the list shows only the placeholder, yet nothing is
                // selected, so a save stores a null CauseOfProblemID.
                SelectedCauseOfProblem = null;
            }


            // Resolution
            if (us.Resolutions != null && us.Resolutions.Count > 0)
            {
                // Same construction as the causes above, built from us.Resolutions with the
                // placeholder first.
                var seq = new List<Code>();
                seq.Add(new Code() { ObjectName = "Show All" });
                seq.AddRange(us.Resolutions);
                Resolutions = seq;

                if (!string.IsNullOrEmpty(us.JobFilter.ResolutionID))
                {

                    List<string> listString = Resolutions.Select(item => item.ObjectID).ToList<string>();
                    int index = listString.IndexOf(us.JobFilter.ResolutionID);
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
                // Assigns the same defaultList instance that CausesOfProblem may hold; each setter
                // still rebuilds its own separate text collection from it.
                Resolutions = defaultList;
                SelectedResolution = null;
            }

            // Job status
            if (us.JobStatuses.Count == 0)
            {
                // Reached when us.JobStatuses is empty; it must not be null, since its Count is
                // read without a check. Any saved Status is then dropped from the screen, and a
                // save stores null.
                Statuses = new List<string>();
                SelectedStatuses = new List<string>();
            }
            else
            {
                // A new list of names, so toggles on the screen never edit the names held in
                // us.JobStatuses.
                Statuses = new List<string>(us.JobStatuses.Select(item => item.StatusName));
                SelectedStatuses = new List<string>();
                if (!string.IsNullOrEmpty(us.JobFilter.Status))
                {
                    // Example: Status "A,C" with codes [A, B, C] and names [Open, Hold, Closed]
                    // gives SelectedStatuses [Open, Closed]. The pieces are not trimmed, so "A, C"
                    // looks up " C".
                    var codes = us.JobFilter.Status.Split(',');
                    // Duplicate saved codes, such as "A,A", add the same name twice; StatusClick
                    // would then remove one copy per tap.
                    List<string> listString = us.JobStatuses.Select(item => item.StatusCode).ToList<string>();
                    foreach (var code in codes)
                    {
                        int index = listString.IndexOf(code);
                        // Statuses was built from us.JobStatuses in the same order, so a position
                        // among the StatusCode values is the same position in Statuses. A saved
                        // code missing from JobStatuses gives index -1 and is skipped.
                        if (index >= 0)
                        {
                            SelectedStatuses.Add(Statuses[index]);
                        }
                    }
                    // The list was filled in place after its setter ran, so the binding has to be
                    // told again.
                    RaisePropertyChanged(() => SelectedStatuses);
                }
            }
        }

        /// <summary>
        /// Loads routes from the server and rebuilds the work, service and problem lists as a
        /// cascade. Each child list is fetched by the parent's selected ObjectID, and a saved child
        /// ID is restored only when the parent's saved ID was found. If ShowProgress returns false
        /// nothing loads. Only SessionExpiredException is caught; any other exception leaves before
        /// the indicators are hidden.
        /// </summary>
        protected async override void LoadData()
        {
            // The base LoadData runs before the progress check, so it runs even when nothing else
            // here loads.
            base.LoadData();

            // On false the method returns before any request, so Routes, Equipments and the
            // chained lists keep whatever they held before.
            if (!mProgressService.ShowProgress())
                return;

            // Paired with HideNetworkIndicator at the end; both run only after ShowProgress
            // returned true.
            mPlatformService.ShowNetworkIndicator();
            try
            {
                // Routes
                var response = await mApiService.GetRouteList(false);

                // Fallback route list holding only the placeholder, used when the reply is null or
                // carries no routes.
                var s = new List<Route>();
                s.Add(new Route() { ObjectName = "Show All" });

                // Fallback equipment list holding only the placeholder, assigned whenever no route
                // is restored.
                var cbv = new List<Equipment>();
                cbv.Add(new Equipment() { ObjectName = "Show All" });

                // defaultList is one instance that may be assigned to several of the Type
                // properties below at once, so those properties then share it.
                var defaultList = new List<Code>();
                defaultList.Add(new Code() { ObjectName = "Show All" });

                // A null reply and an empty route list end the same way: placeholder-only routes
                // and equipment, with neither selected.
                if (response != null)
                {
                    if (response.Routes != null && response.Routes.Count > 0)
                    {
                        // The placeholder is inserted into the response list itself before the
                        // search, so the index found by ObjectID is also the index in Routes. An
                        // unmatched saved route selects null, not the placeholder.
                        response.Routes.Insert(0, new Route() { ObjectName = "Show All" });
                        // An empty saved RouteID means no route filter; the full list is still
                        // shown, with nothing selected.
                        if (string.IsNullOrEmpty(us.JobFilter.RouteID))
                        {
                            Routes = response.Routes;
                            SelectedRoute = null;
                        }
                        else
                        {
                            // Example: saved RouteID "r7" with routes [r3, r7] searches
                            // [placeholder ID, r3, r7], finds index 2 and selects
                            // response.Routes[2].
                            List<string> listString = response.Routes.Select(item => item.ObjectID).ToList<string>();
                            int index = listString.IndexOf(us.JobFilter.RouteID);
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

                        // Equipment is fetched only for a restored route. With no route the
                        // equipment list holds just the placeholder.
                        if (SelectedRoute != null)
                        {
                            // Awaited, so the work-type chain below starts only after the
                            // equipment request has finished.
                            await GetEquipmentsByRoute(SelectedRoute.ObjectID);
                        }
                        else
                        {
                            Equipments = cbv;
                            SelectedEquipment = null;
                        }
                    }
                    else
                    {
                        Routes = s;
                        Equipments = cbv;
                        SelectedRoute = null;
                        SelectedEquipment = null;
                    }
                }
                else
                {
                    Routes = s;
                    Equipments = cbv;
                    SelectedRoute = null;
                    SelectedEquipment = null;
                }

                // Type of work
                if (us.TypesOfWork != null && us.TypesOfWork.Count > 0)
                {
                    // Work types come from us.TypesOfWork held locally; only the service and
                    // problem lists are requested from the server.
                    var seq = new List<Code>();
                    seq.Add(new Code() { ObjectName = "Show All" });
                    seq.AddRange(us.TypesOfWork);
                    TypeOfWork = seq;
  
                    if (!string.IsNullOrEmpty(us.JobFilter.TypeOfWorkID))
                    {

                        List<string> listString = TypeOfWork.Select(item => item.ObjectID).ToList<string>();
                        int index = listString.IndexOf(us.JobFilter.TypeOfWorkID);
                        if (index >= 0)
                        {
                            SelectedTypeOfWork = TypeOfWork[index];
                        }
                        else
                        {
                            // An unmatched saved work ID selects null, which sends the service and
                            // problem lists below to their placeholder fallback.
                            SelectedTypeOfWork = null;
                        }
                    }
                    else
                    {
                        SelectedTypeOfWork = null;
                    }

                    // TypeOfService depends on the selected work type and TypeOfProblem on the
                    // selected service. Without a parent selection the child lists fall back to
                    // the placeholder list and their selections to null.
                    if (SelectedTypeOfWork != null)
                    {
                        // The work type's ObjectID is the parent key, and the saved service ID is
                        // matched only inside this reply.
                        var responseTypeOfService = await mApiService.GetCode("TypeOfService", SelectedTypeOfWork.ObjectID);
                        if (responseTypeOfService != null && responseTypeOfService.List != null && responseTypeOfService.List.Count > 0)
                        {
                            // Inserted into the reply list itself, so the index found below is
                            // also the index in TypeOfServices.
                            responseTypeOfService.List.Insert(0, new Code() { ObjectName = "Show All" });
                            TypeOfServices = responseTypeOfService.List;

                            if (!string.IsNullOrEmpty(us.JobFilter.TypeOfServiceID))
                            {

                                List<string> listString = TypeOfServices.Select(item => item.ObjectID).ToList<string>();
                                int index = listString.IndexOf(us.JobFilter.TypeOfServiceID);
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


                            // Only a restored service leads on to the problem request; otherwise a
                            // saved TypeOfProblemID is not looked at.
                            if (SelectedTypeOfService != null)
                            {
                                var responseTypeOfProblem = await mApiService.GetCode("TypeOfProblem", SelectedTypeOfService.ObjectID);
                                if (responseTypeOfProblem != null && responseTypeOfProblem.List != null && responseTypeOfProblem.List.Count > 0)
                                {
                                    responseTypeOfProblem.List.Insert(0, new Code() { ObjectName = "Show All" });
                                    TypeOfProblem = responseTypeOfProblem.List;
                                    if (!string.IsNullOrEmpty(us.JobFilter.TypeOfProblemID))
                                    {

                                        List<string> listString = TypeOfProblem.Select(item => item.ObjectID).ToList<string>();
                                        int index = listString.IndexOf(us.JobFilter.TypeOfProblemID);
                                        if (index >= 0)
                                        {
                                            SelectedTypeOfProblem = TypeOfProblem[index];
                                        }
                                        else{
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
                                    // An empty or null problem reply still leaves the restored
                                    // work type and service in place.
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
                            // TypeOfServices and TypeOfProblem now hold the same list instance;
                            // each setter rebuilds its own text collection from it.
                            TypeOfServices = defaultList;
                            TypeOfProblem = defaultList;
                            SelectedTypeOfService = null;
                            SelectedTypeOfProblem = null;
                        }
                    }
                    else
                    {
                        TypeOfServices = defaultList;
                        SelectedTypeOfService = null;
                        TypeOfProblem = defaultList;
                        SelectedTypeOfProblem = null;
                    }
                }
                else
                {
                    // With no work types held, the whole chain shows just the placeholder and
                    // nothing is selected, whatever IDs were saved.
                    TypeOfWork = defaultList;
                    SelectedTypeOfWork = null;
                    TypeOfServices = defaultList;
                    SelectedTypeOfService = null;
                    TypeOfProblem = defaultList;
                    SelectedTypeOfProblem = null;
                }
            }
            catch (SessionExpiredException)
            {
                // The exception ends the remaining loading, so lists not yet assigned keep their
                // earlier contents; the indicators are still hidden below.
                HandleSessionExpiredAsync();
            }

            mProgressService.HideProgress();
            mPlatformService.HideNetworkIndicator();
        }

        #region Commands

        /// <summary>
        /// On Android the first call of each item click command is ignored and only clears its
        /// flag. Later calls, and every call on other platforms, are handled normally. The flags
        /// are never reset for this instance.
        /// </summary>
        private bool isFirstRouteLoading = true;
        private bool isFirstTypeOfProblemLoading = true;
        private bool isFirstTypeOfWorkLoading = true;
        private bool isFirstTypeOfServiceLoading = true;
        private bool isFirstCauseOfProblemLoading = true;
        private bool isFirstResolutionLoading = true;

        /// <summary>
        /// Created on first read and then reused, so a view binding to the property always gets the
        /// same command instance.
        /// </summary>
        private MvxCommand<string> mRouteItemClickCommand;
        public MvxCommand<string> RouteItemClickCommand
        {
            get { return mRouteItemClickCommand ?? (mRouteItemClickCommand = new MvxCommand<string>(RouteItemClick)); }
        }
        /// <summary>
        /// routeName must not be null and must be one of RoutesText. IndexOf gives the first match,
        /// so duplicate names resolve to the first route. "Show All" is matched by exact,
        /// case-sensitive text.
        /// </summary>
        private async void RouteItemClick(string routeName)
        {
            // The flag is cleared only on the Android path, so on other platforms it stays true
            // and has no effect.
            if (isFirstRouteLoading && mPlatformService.OS == OSType.Android)
            {
                isFirstRouteLoading = false;
                return;
            }

            // The placeholder click replaces Equipments with a fresh placeholder-only list and
            // makes no request.
            if (routeName.Equals("Show All"))
            {
                var defaultList = new List<Equipment>();
                defaultList.Add(new Equipment() { ObjectName = "Show All" });
                Equipments = defaultList;
                SelectedRoute = null;
                SelectedEquipment = null;
                return;
            }

            // SelectedRoute changes even if ShowProgress then returns false; in that case
            // Equipments still holds the previous route's list.
            int index = RoutesText.IndexOf(routeName);
            // Example: RoutesText [Show All, North, South] and "South" give index 2, so Routes[2]
            // is selected. A name missing from RoutesText gives -1, and the indexer then throws.
            SelectedRoute = Routes[index];

            if (!mProgressService.ShowProgress())
                return;

            mPlatformService.ShowNetworkIndicator();
            // GetEquipmentsByRoute catches session expiry itself. The saved EquipmentID is
            // re-selected if the new route's list contains it.
            await GetEquipmentsByRoute(SelectedRoute.ObjectID);
            // GetEquipmentsByRoute catches only session expiry, so any other exception from it
            // skips these two hide calls.
            mProgressService.HideProgress();
            mPlatformService.HideNetworkIndicator();
        }

        private MvxCommand<string> mTypeOfProblemItemClickCommand;
        public MvxCommand<string> TypeOfProblemItemClickCommand
        {
            get { return mTypeOfProblemItemClickCommand ?? (mTypeOfProblemItemClickCommand = new MvxCommand<string>(TypeOfProblemItemClick)); }
        }
        /// <summary>
        /// Picks a problem type by name without any request, since the problem list is the last
        /// level of the chain.
        /// </summary>
        private void TypeOfProblemItemClick(string typeName)
        {
            if (isFirstTypeOfProblemLoading && mPlatformService.OS == OSType.Android)
            {
                isFirstTypeOfProblemLoading = false;
                return;
            }

            // Null rather than the placeholder entry, so a save afterwards stores a null
            // TypeOfProblemID.
            if (typeName.Equals("Show All"))
            {
                SelectedTypeOfProblem = null;
                return;
            }

            int index = TypeOfProblemText.IndexOf(typeName);
            SelectedTypeOfProblem = TypeOfProblem[index];

        }

        private MvxCommand<string> mTypeOfWorkItemClickCommand;
        public MvxCommand<string> TypeOfWorkItemClickCommand
        {
            get { return mTypeOfWorkItemClickCommand ?? (mTypeOfWorkItemClickCommand = new MvxCommand<string>(TypeOfWorkItemClickAsync)); }
        }
        /// <summary>
        /// Choosing a work type reloads TypeOfServices for it and clears the service and problem
        /// choices. Unlike LoadData, saved IDs are not restored here.
        /// </summary>
        private async void TypeOfWorkItemClickAsync(string typeName)
        {
            if (isFirstTypeOfWorkLoading && mPlatformService.OS == OSType.Android)
            {
                isFirstTypeOfWorkLoading = false;
                return;
            }

            // A fresh placeholder list on every call, shared by TypeOfServices and TypeOfProblem
            // below.
            var defaultList = new List<Code>();
            defaultList.Add(new Code() { ObjectName = "Show All" });

            if (typeName.Equals("Show All"))
            {
                SelectedTypeOfWork = null;
                TypeOfServices = defaultList;
                TypeOfProblem = defaultList;
                SelectedTypeOfService = null;
                SelectedTypeOfProblem = null;
                return;
            }

            // Same name-to-index lookup as RouteItemClick; index 0 of TypeOfWorkText is the
            // placeholder.
            int index = TypeOfWorkText.IndexOf(typeName);
            SelectedTypeOfWork = TypeOfWork[index];

            // When this returns, the work type has already changed, but the old service and
            // problem lists and selections remain.
            if (!mProgressService.ShowProgress())
                return;

            mPlatformService.ShowNetworkIndicator();

            try
            {
                // Uses the work type's ObjectID as the parent key, as LoadData does.
                var response = await mApiService.GetCode("TypeOfService", SelectedTypeOfWork.ObjectID);
                // The placeholder goes in first on a non-empty reply, so TypeOfServicesText lines
                // up with TypeOfServices for the click handler.
                if (response != null && response.List != null && response.List.Count > 0)
                {
                    response.List.Insert(0, new Code() { ObjectName = "Show All" });
                    TypeOfServices = response.List;
                    // The problem list goes back to the placeholder, because any earlier problem
                    // list belonged to the previous service.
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
            catch(SessionExpiredException)
            {
                // On session expiry the service and problem lists keep their previous contents,
                // though SelectedTypeOfWork has already changed.
                HandleSessionExpiredAsync();
            }

            mProgressService.HideProgress();
            mPlatformService.HideNetworkIndicator();
        }
        private MvxCommand<string> mTypeOfServiceItemClickCommand;
        public MvxCommand<string> TypeOfServiceItemClickCommand
        {
            get { return mTypeOfServiceItemClickCommand ?? (mTypeOfServiceItemClickCommand = new MvxCommand<string>(TypeOfServiceItemClickAsync)); }
        }
        /// <summary>
        /// Choosing a service reloads TypeOfProblem and clears the problem choice; the work type is
        /// left as it is.
        /// </summary>
        private async void TypeOfServiceItemClickAsync(string typeName)
        {
            if (isFirstTypeOfServiceLoading && mPlatformService.OS == OSType.Android)
            {
                isFirstTypeOfServiceLoading = false;
                return;
            }

            var defaultList = new List<Code>();
            defaultList.Add(new Code() { ObjectName = "Show All" });

            if (typeName.Equals("Show All"))
            {
                SelectedTypeOfService = null;
                TypeOfProblem = defaultList;
                SelectedTypeOfProblem = null;
                return;
            }

            // Example: TypeOfServicesText [Show All, Repair] and "Repair" give index 1, selecting
            // TypeOfServices[1].
            int index = TypeOfServicesText.IndexOf(typeName);
            SelectedTypeOfService = TypeOfServices[index];

            // Returning here keeps the previous problem list even though the service has already
            // changed.
            if (!mProgressService.ShowProgress())
                return;

            mPlatformService.ShowNetworkIndicator();

            try
            {
                // Keyed by the service's ObjectID alone; the work type is not sent.
                var response = await mApiService.GetCode("TypeOfProblem", SelectedTypeOfService.ObjectID);
                if (response != null && response.List != null && response.List.Count > 0)
                {
                    response.List.Insert(0, new Code() { ObjectName = "Show All" });
                    TypeOfProblem = response.List;
                    SelectedTypeOfProblem = null;
                }
                else
                {
                    TypeOfProblem = defaultList;
                    SelectedTypeOfProblem = null;
                }
            }
            catch (SessionExpiredException)
            {
                HandleSessionExpiredAsync();
            }
            mProgressService.HideProgress();
            mPlatformService.HideNetworkIndicator();
        }

        private MvxCommand<string> mCauseOfProblemItemClickCommand;
        public MvxCommand<string> CauseOfProblemItemClickCommand
        {
            get { return mCauseOfProblemItemClickCommand ?? (mCauseOfProblemItemClickCommand = new MvxCommand<string>(CaseOfProblemItemClick)); }
        }
        private void CaseOfProblemItemClick(string item)
        {
            if (isFirstCauseOfProblemLoading && mPlatformService.OS == OSType.Android)
            {
                isFirstCauseOfProblemLoading = false;
                return;
            }

            // Here "Show All" clears the selection to null, while Initialize selects the
            // placeholder entry. SaveClickAsync stores null for the former and the placeholder's
            // ObjectID for the latter.
            if (item.Equals("Show All"))
            {
            	SelectedCauseOfProblem = null;
				return;
            }

            // Example: causes [Show All, Wear, Leak] and "Leak" give index 2, selecting
            // CausesOfProblem[2]. No request follows, since causes have no child list.
            int index = CauseOfProblemTexts.IndexOf(item);
            SelectedCauseOfProblem = CausesOfProblem[index];
        }

        private MvxCommand<string> mResolutionItemClickCommand;
        public MvxCommand<string> ResolutionItemClickCommand
        {
            get { return mResolutionItemClickCommand ?? (mResolutionItemClickCommand = new MvxCommand<string>(ResolutionItemClick)); }
        }
        private void ResolutionItemClick(string item)
        {
            if (isFirstResolutionLoading && mPlatformService.OS == OSType.Android)
            {
                isFirstResolutionLoading = false;
                return;
            }

            // Same as causes: "Show All" gives null here, while Initialize selects the placeholder
            // entry.
            if (item.Equals("Show All"))
            {
                SelectedResolution = null;
                return;
            }

            // Maps by position into Resolutions with no request; us.JobFilter keeps its saved
            // ResolutionID until SaveClickAsync.
            int index = ResolutionTexts.IndexOf(item);
            SelectedResolution = Resolutions[index];
        }

        /// <summary>
        /// Each date command is built on first read and reused after that.
        /// </summary>
        private MvxCommand mScheduleStartFromClickCommand;
        public MvxCommand ScheduleStartFromClickCommand
        {
            get { return mScheduleStartFromClickCommand ?? (mScheduleStartFromClickCommand = new MvxCommand(ScheduleStartFromClick)); }
        }
        /// <summary>
        /// Does nothing when no View is attached. The picker callback goes through the setter, so
        /// the date text is refreshed too. The other date commands below follow the same rule.
        /// </summary>
        private void ScheduleStartFromClick()
        {
            if (View != null)
            {
                View.ShowDatePicker(ScheduleStartFrom, (date) =>
                {
                    ScheduleStartFrom = date;
                });
            }
        }

        private MvxCommand mScheduleStartToClickCommand;
        public MvxCommand ScheduleStartToClickCommand
        {
            get { return mScheduleStartToClickCommand ?? (mScheduleStartToClickCommand = new MvxCommand(ScheduleStartToClick)); }
        }
        private void ScheduleStartToClick()
        {
            if (View != null)
            {
                View.ShowDatePicker(ScheduleStartTo, (date) =>
                {
                    ScheduleStartTo = date;
                });
            }
        }

        private MvxCommand mScheduleEndFromClickCommand;
        public MvxCommand ScheduleEndFromClickCommand
        {
            get { return mScheduleEndFromClickCommand ?? (mScheduleEndFromClickCommand = new MvxCommand(ScheduleEndFromClick)); }
        }
        private void ScheduleEndFromClick()
        {
            if (View != null)
            {
                View.ShowDatePicker(ScheduleEndFrom, (date) =>
                {
                    ScheduleEndFrom = date;
                });
            }
        }

        private MvxCommand mScheduleEndToClickCommand;
        public MvxCommand ScheduleEndToClickCommand
        {
            get { return mScheduleEndToClickCommand ?? (mScheduleEndToClickCommand = new MvxCommand(ScheduleEndToClick)); }
        }
        private void ScheduleEndToClick()
        {
            if (View != null)
            {
                View.ShowDatePicker(ScheduleEndTo, (date) =>
                {
                    ScheduleEndTo = date;
                });
            }
        }

        private MvxCommand mActualStartFromClickCommand;
        public MvxCommand ActualStartFromClickCommand
        {
            get { return mActualStartFromClickCommand ?? (mActualStartFromClickCommand = new MvxCommand(ActualStartFromClick)); }
        }
        private void ActualStartFromClick()
        {
            if (View != null)
            {
                View.ShowDatePicker(ActualStartFrom, (date) =>
                {
                    ActualStartFrom = date;
                });
            }
        }

        private MvxCommand mActualStartToClickCommand;
        public MvxCommand ActualStartToClickCommand
        {
            get { return mActualStartToClickCommand ?? (mActualStartToClickCommand = new MvxCommand(ActualStartToClick)); }
        }
        private void ActualStartToClick()
        {
            if (View != null)
            {
                View.ShowDatePicker(ActualStartTo, (date) =>
                {
                    ActualStartTo = date;
                });
            }
        }

        private MvxCommand mActualEndFromClickCommand;
        public MvxCommand ActualEndFromClickCommand
        {
            get { return mActualEndFromClickCommand ?? (mActualEndFromClickCommand = new MvxCommand(ActualEndFromClick)); }
        }
        private void ActualEndFromClick()
        {
            if (View != null)
            {
                View.ShowDatePicker(ActualEndFrom, (date) =>
                {
                    ActualEndFrom = date;
                });
            }
        }

        private MvxCommand mActualEndToClickCommand;
        public MvxCommand ActualEndToClickCommand
        {
            get { return mActualEndToClickCommand ?? (mActualEndToClickCommand = new MvxCommand(ActualEndToClick)); }
        }
        private void ActualEndToClick()
        {
            if (View != null)
            {
                View.ShowDatePicker(ActualEndTo, (date) =>
                {
                    ActualEndTo = date;
                });
            }
        }

        private MvxCommand<string> mStatusClickCommand;
        public MvxCommand<string> StatusClickCommand
        {
            get { return mStatusClickCommand ?? (mStatusClickCommand = new MvxCommand<string>(StatusClick)); }
        }
        /// <summary>
        /// Toggles by display name. The list is changed in place, so the change must be raised by
        /// hand. Remove drops only the first occurrence.
        /// </summary>
        private void StatusClick(string status)
        {
            // The name should be one of Statuses, because SaveClickAsync looks every selected name
            // up in us.JobStatuses.
            if (SelectedStatuses.Contains(status))
            {
                SelectedStatuses.Remove(status);
                RaisePropertyChanged(() => SelectedStatuses);
            }
            else
            {
                SelectedStatuses.Add(status);
                RaisePropertyChanged(() => SelectedStatuses);
            }
        }

        private MvxCommand mResetClickCommand;
        public MvxCommand ResetClickCommand
        {
            get { return mResetClickCommand ?? (mResetClickCommand = new MvxCommand(ResetClick)); }
        }
        /// <summary>
        /// Clears only the choices on this model. The loaded lists stay as they are, and
        /// us.JobFilter is untouched until SaveClickAsync. Statuses get a new empty list, and the
        /// description an empty string rather than null.
        /// </summary>
        private void ResetClick()
        {
            // Each date setter also empties its text, so the date fields on the screen clear as
            // well.
            ScheduleEndTo = null;
            ScheduleEndFrom = null;
            ScheduleStartTo = null;
            ScheduleStartFrom = null;
            ActualEndTo = null;
            ActualEndFrom = null;
            ActualStartTo = null;
            ActualStartFrom = null;
            // Equipments still holds the last route's items after this, even though SelectedRoute
            // is now null.
            SelectedRoute = null;
            SelectedEquipment = null;
            SelectedTypeOfWork = null;
            SelectedTypeOfService = null;
            SelectedTypeOfProblem = null;
            SelectedResolution = null;
            SelectedCauseOfProblem = null;
            // A new list rather than Clear(), so the setter raises the change for the binding.
            SelectedStatuses = new List<string>();
			ResolutionDescription = "";
        }

        private MvxCommand mSaveClickCommand;
        public MvxCommand SaveClickCommand
        {
            get { return mSaveClickCommand ?? (mSaveClickCommand = new MvxCommand(SaveClickAsync)); }
        }
        private async void SaveClickAsync()
        {
            string statusCodes = null;
            // Maps the shown names back to codes in click order and joins them with commas, the
            // format Initialize splits. Example: SelectedStatuses [Closed, Open] with codes Open=A
            // and Closed=C gives "C,A". No selection stores null, not an empty string. A name
            // missing from us.JobStatuses makes First throw InvalidOperationException.
            if (SelectedStatuses.Count > 0)
            {
                statusCodes = us.JobStatuses.First(item => item.StatusName.Equals(SelectedStatuses[0])).StatusCode;
                for (int i = 1; i < SelectedStatuses.Count; i++)
                {
                    string statusCode = us.JobStatuses.First(item => item.StatusName.Equals(SelectedStatuses[i])).StatusCode;
                    statusCodes = statusCodes + "," + statusCode;
                }
            }

            // Every field is overwritten, including ones left null, so a save replaces the whole
            // previous filter.
            us.JobFilter.Description = ResolutionDescription;
            us.JobFilter.ActualStartDateTimeFrom = ActualStartFrom;
            us.JobFilter.ActualStartDateTimeTo = ActualStartTo;
            us.JobFilter.ActualEndDateTimeFrom = ActualEndFrom;
            us.JobFilter.ActualEndDateTimeTo = ActualEndTo;
            us.JobFilter.ScheduleStartDateTimeFrom = ScheduleStartFrom;
            us.JobFilter.ScheduleStartDateTimeTo = ScheduleStartTo;
            us.JobFilter.ScheduleEndDateTimeFrom = ScheduleEndFrom;
            us.JobFilter.ScheduleEndDateTimeTo = ScheduleEndTo;
            us.JobFilter.Status = statusCodes;
            // Only IDs are stored, not the objects, so Initialize and LoadData must find them
            // again in freshly built lists by ObjectID.
            us.JobFilter.RouteID = SelectedRoute != null ? SelectedRoute.ObjectID : null;
            // Read back only by GetEquipmentsByRoute, which LoadData calls only once a route has
            // been restored.
            us.JobFilter.EquipmentID = SelectedEquipment != null ? SelectedEquipment.ObjectID : null;
            us.JobFilter.TypeOfWorkID = SelectedTypeOfWork != null ? SelectedTypeOfWork.ObjectID : null;
            us.JobFilter.TypeOfServiceID = SelectedTypeOfService != null ? SelectedTypeOfService.ObjectID : null;
            us.JobFilter.TypeOfProblemID = SelectedTypeOfProblem != null ? SelectedTypeOfProblem.ObjectID : null;
			us.JobFilter.CauseOfProblemID = SelectedCauseOfProblem != null ? SelectedCauseOfProblem.ObjectID : null;
            us.JobFilter.ResolutionID = SelectedResolution != null ? SelectedResolution.ObjectID : null;

            // Publish only after every field of us.JobFilter is written, so a subscriber that
            // refreshes on this message sees the new filter. The screen is closed afterwards.
            Mvx.Resolve<IMvxMessenger>().Publish(new UpdateDataMessage<Job>(this, UpdateType.Refresh, null, null));

            await mNavigationService.Close(this);
        }

        #endregion

        /// <summary>
        /// Replaces Equipments with the route's list, placeholder at index 0, and re-selects the
        /// saved EquipmentID when present; otherwise the selection is null. Callers show and hide
        /// the progress indicator. Only SessionExpiredException is caught here.
        /// </summary>
        async Task GetEquipmentsByRoute(string routeId)
        {
            // Every branch below assigns both Equipments and SelectedEquipment, so a completed
            // call never leaves the previous route's list in place.
            try
            {
                // Each call replaces Equipments, but SearchedEquipments is not refreshed until
                // EquipmentHint is set again.
                var response = await mApiService.GetEquipments(routeId);

                var defaultList = new List<Equipment>();
                defaultList.Add(new Equipment() { ObjectName = "Show All" });

                if (response != null)
                {
                    if (response.ListEquipment != null && response.ListEquipment.Count > 0)
                    {
                        // Inserted before the search, so the found index is also the index in
                        // Equipments.
                        response.ListEquipment.Insert(0, new Equipment() { ObjectName = "Show All" });

                        // The saved ID is matched against this route's list only; an ID from
                        // another route gives -1 and no selection.
                        if (!string.IsNullOrEmpty(us.JobFilter.EquipmentID))
                        {
                            List<string> listString = response.ListEquipment.Select(item => item.ObjectID).ToList<string>();
                            int index = listString.IndexOf(us.JobFilter.EquipmentID);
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
                        else
                        {
                            Equipments = response.ListEquipment;
                            SelectedEquipment = null;
                        }
                    }
                    else
                    {
                        // A non-null reply with no equipment still shows the placeholder entry.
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
            catch (SessionExpiredException)
            {
                // On session expiry Equipments and SelectedEquipment keep their previous values.
                HandleSessionExpiredAsync();
            }
        }

    }
}
