/*
 * Backs a job summary screen where the user picks a date period, a route and a type of work, and
 * sees job statistics for that combination. Routes come from GetAccessibleRoute and types of work
 * from GetTypeOfWorks, and their setters rebuild the name lists the pickers show. Each picker
 * command stores its selection. Once a named route, a date type and a named type of work are all
 * set, the handler fetches daily, weekly or monthly statistics through GetJobStatisticsByDateType
 * and replaces JobStatistics. Typing into RouteHint filters SearchedRoutes and can reload types of
 * work and the chart for the selected route. On Touch devices, one-shot flags make the first call
 * into the date and route handlers, and separately the first type-of-work click, do nothing.
 */
using Velvivex.Core.Exceptions;
using Velvivex.Core.Helpers;
using Velvivex.Core.Models;
using Velvivex.Core.Services;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Velvivex.Core.ViewModels
{
    public class JobSummaryViewModel : BaseViewModel
    {
        #region Constructor

        public JobSummaryViewModel(IMvxNavigationService navigationService,
                                   IMessageboxService messageboxService,
                                   IProgressService progressService,
                                   IPlatformService platformService,
                                   IApiService apiService,
                                   ICacheService cacheService) : base(navigationService, messageboxService, progressService, platformService, apiService, cacheService)
        {
            // Only FirstTouchCommand is built here; the other commands are created on first read
            // of their properties.
            FirstTouchCommand = new MvxCommand(FirstTouch);
        }

        #endregion

        #region Properties

        public ICommand FirstTouchCommand { get; set; }

        /// <summary>
        /// Setting a single space makes RouteHint non-empty, so its setter takes the search branch.
        /// The trimmed text is empty, and every name contains "", so SearchedRoutes becomes all
        /// routes. If Routes is not empty and a route is already selected, types of work and the
        /// chart are then reloaded for that route.
        /// </summary>
        private void FirstTouch()
        {
            RouteHint = " ";
        }

        public bool mNeedRefreshChecklist;

        private string mSelectedDateType;
        /// <summary>
        /// Holds one of the entries of DateTypeText. GetJobStatisticsByDateType recognises only the
        /// exact strings Daily, Weekly and Monthly.
        /// </summary>
        public string SelectedDateType
        {
            set
            {
                mSelectedDateType = value;
                RaisePropertyChanged(nameof(SelectedDateType));
            }
            get { return mSelectedDateType; }
        }

        private bool mIsEditable;
        public bool IsEditable
        {
            set
            {
                mIsEditable = value;
                RaisePropertyChanged(nameof(IsEditable));
            }
            get { return mIsEditable; }
        }

        /// <summary>
        /// Nothing in this class adds entries. DateTypeItemClick looks the clicked text up here by
        /// exact match.
        /// </summary>
        private MvxObservableCollection<string> mDateTypeText = new MvxObservableCollection<string>();
        public MvxObservableCollection<string> DateTypeText
        {
            get { return mDateTypeText; }
            set
            {
                mDateTypeText = value;
                RaisePropertyChanged(nameof(DateTypeText));
            }
        }



        private List<Route> mRoutes = new List<Models.Route>();
        private Route mSelectedRoute;

        /// <summary>
        /// The setter rebuilds RoutesText, so the pickers only update when a new list is assigned;
        /// adding to Routes in place leaves RoutesText stale.
        /// </summary>
        public List<Route> Routes
        {
            get { return mRoutes; }
            set
            {
                mRoutes = value;
                RaisePropertyChanged(nameof(Routes));

                RoutesText.Clear();
                // Unnamed routes are skipped, so RoutesText lines up with Routes by position only
                // while every route has a non-empty ObjectName. RouteItemClick skips them too.
                RoutesText.AddRange(mRoutes.Where(item => !string.IsNullOrEmpty(item.ObjectName)).Select(item => item.ObjectName));
                RaisePropertyChanged(() => RoutesText);
            }
        }

        private List<Code> mTypeOfWorks = new List<Models.Code>();
        private Code mSelectedTypeofWork;

        public List<Code> TypeOfWorks
        {
            get { return mTypeOfWorks; }
            set
            {
                mTypeOfWorks = value;
                RaisePropertyChanged(nameof(TypeOfWorks));

                TypeOfWorksText.Clear();
                // Same rule as RoutesText: codes with no name are left out. The "--" entry has
                // one, so it stays at index 0 in both.
                TypeOfWorksText.AddRange(mTypeOfWorks.Where(item => !string.IsNullOrEmpty(item.ObjectName)).Select(item => item.ObjectName));
                RaisePropertyChanged(() => TypeOfWorksText);
            }
        }

        private MvxObservableCollection<string> mTypeOfWorksText = new MvxObservableCollection<string>();

        /// <summary>
        /// Rebuilt by the TypeOfWorks setter. JobTypeBind and the RouteHint setter also empty it
        /// ahead of a reload.
        /// </summary>
        public MvxObservableCollection<string> TypeOfWorksText
        {
            set
            {
                mTypeOfWorksText = value;
                RaisePropertyChanged(nameof(TypeOfWorksText));
            }
            get => mTypeOfWorksText;
        }

        private List<Route> mSearchedRoutes = new List<Route>();

        public Route SelectedRoute
        {
            get { return mSelectedRoute; }
            set
            {
                mSelectedRoute = value;
                RaisePropertyChanged(nameof(SelectedRoute));
            }
        }

        public List<Route> SearchedRoutes
        {
            get { return mSearchedRoutes; }
            set
            {
                mSearchedRoutes = value;
                RaisePropertyChanged(nameof(SearchedRoutes));
            }
        }

        private string mRouteHint;

        private Route mDropdownSelectedRoute;
        private MvxCommand<string> mDateTypeItemClickCommand;
        private MvxCommand<string> mRouteItemClickCommand;

        public string RouteHint
        {
            get
            {
                return mRouteHint;
            }
            set
            {
                mRouteHint = value;
                if (!string.IsNullOrEmpty(mRouteHint))
                {
                    // Example: a hint of "  North " becomes "north" and matches a route named
                    // "North Yard". A null ObjectName is treated as "", which matches only a hint
                    // that is all spaces.
                    string searchText = mRouteHint.Trim().ToLower();
                    var searchedRoutes = Routes.Where(item => (item.ObjectName ?? "").ToLower().Contains(searchText));
                    SearchedRoutes = searchedRoutes.ToList();

                    // A reload happens only when some route matched and a route is already chosen,
                    // and it uses SelectedRoute, not the filtered results. TypeOfWorksText is
                    // emptied at once, so the old names go before the request returns.
                    if (SearchedRoutes.Count > 0 && SelectedRoute != null)
                    {
                        TypeOfWorksText.Clear();
                        // Neither call is awaited, so this setter returns before either finishes.
                        // On Touch, if the shared first-load flag is still set, JobTypeBind
                        // consumes it and returns, and RouteItemBindChart then runs normally.
                        JobTypeBind(SelectedRoute.ObjectID);

                        RouteItemBindChart(SelectedRoute.HandledName);
                    }
                }
                else
                    SearchedRoutes = new List<Route>(Routes);
            }
        }

        /// <summary>
        /// Choosing from the dropdown also sets SelectedRoute, but unlike RouteItemClick it fetches
        /// no statistics.
        /// </summary>
        public Route DropdownSelectedRoute
        {
            set
            {
                mDropdownSelectedRoute = value;

                SelectedRoute = value;

                RaisePropertyChanged(nameof(DropdownSelectedRoute));
            }

            get => mDropdownSelectedRoute;
        }

        private MvxObservableCollection<string> mRoutesText = new MvxObservableCollection<string>();

        /// <summary>
        /// Rebuilt only by the Routes setter.
        /// </summary>
        public MvxObservableCollection<string> RoutesText
        {
            set
            {
                mRoutesText = value;
                RaisePropertyChanged(nameof(RoutesText));
            }
            get => mRoutesText;
        }

        private List<JobStatistics> mJobStatistics = new List<JobStatistics>();

        /// <summary>
        /// The handlers replace this list as a whole. The List.Clear they call first sends no
        /// notification; only assigning through this setter does.
        /// </summary>
        public List<JobStatistics> JobStatistics
        {
            get { return mJobStatistics; }
            set
            {
                mJobStatistics = value;
                RaisePropertyChanged(nameof(JobStatistics));
            }
        }

        /// <summary>
        /// The switch in GetJobStatisticsByDateType compares these strings exactly, so a date type
        /// that differs in case or spacing gets null from it.
        /// </summary>
        private const string daily = "Daily";
        private const string monthly = "Monthly";
        private const string weekly = "Weekly";
        public MvxCommand<string> DateTypeItemClickCommand
        {
            get { return mDateTypeItemClickCommand ?? (mDateTypeItemClickCommand = new MvxCommand<string>(DateTypeItemClick)); }
        }

        /// <summary>
        /// Shared by DateTypeItemClick, JobTypeBind, RouteItemBindChart and RouteItemClick. On
        /// Touch, the first of them to run clears it and returns without doing anything; later
        /// calls run normally. On other platforms it is never cleared and has no effect.
        /// </summary>
        private bool isFirstDateTypeLoading = true;
        private async void DateTypeItemClick(string typeName)
        {
            if (isFirstDateTypeLoading && mPlatformService.OS == OS.Touch)
            {
                isFirstDateTypeLoading = false;
                return;
            }

            // typeName must be an entry of DateTypeText. The value stored is the list's own entry
            // at that position.
            var index = DateTypeText.IndexOf(typeName);
            SelectedDateType = DateTypeText[index];
            bool hasProgress = true;

            // The date type is stored before this check, so when offline the selection still
            // changes but no statistics are fetched.
            if (!NetworkConnectivity.HasInternetAccess)
            {
                Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast($"Cannot connect internet.\nPlease recheck your connection.", 1500);
                return;
            }

            if (string.IsNullOrEmpty(SelectedDateType))
            {
                mMessageboxService.ShowToast("Date type is required", 1500);
                return;
            }
            // hasProgress is set to true above, so the indicator and progress are shown here and
            // hidden after the try block.
            if (hasProgress)
            {
                mPlatformService.ShowNetworkIndicator();
                mProgressService.ShowProgress();
            }

            try
            {
                // Statistics are fetched only when a named route, a date type and a named type of
                // work are all chosen. Otherwise JobStatistics stays as it was. A missing ObjectID
                // is sent as an empty string.
                if (SelectedRoute != null && !string.IsNullOrEmpty(SelectedRoute.ObjectName)
                    && !string.IsNullOrEmpty(SelectedDateType)
                    && (SelectedTypeOfWork != null && !string.IsNullOrEmpty(SelectedTypeOfWork.ObjectName)))
                {
                    List<JobStatistics> jobStatistics = new List<JobStatistics>();
                    jobStatistics = await GetJobStatisticsByDateType(SelectedDateType, SelectedRoute != null && SelectedRoute.ObjectID != null ? SelectedRoute.ObjectID : string.Empty, SelectedTypeOfWork != null && SelectedTypeOfWork.ObjectID != null ? SelectedTypeOfWork.ObjectID : string.Empty);
                    // The current list is emptied in place and then replaced. The new result
                    // becomes JobStatistics, or a single zero row with an empty name when the API
                    // returns an empty list, so after a fetch it holds at least one item.
                    JobStatistics.Clear();

                    if (jobStatistics.Count > 0)
                    {
                        JobStatistics = jobStatistics;
                    }
                    else
                    {
                        var list = new List<JobStatistics>() { new JobStatistics() { Name = "", Total = 0, InProgress = 0, OMS = 0, FinalEnd = 0 } };
                        JobStatistics = list;
                        JobStatistics = list;
                    }
                }
            }
            catch (SessionExpiredException)
            {
                HandleSessionExpiredAsync();
            }

            if (hasProgress)
            {
                mPlatformService.HideNetworkIndicator();
                mProgressService.HideProgress();
            }
        }

        /// <summary>
        /// Reloads types of work for a route. A null or empty RouteID makes GetTypeOfWorks fall
        /// back to the general TypeOfService codes.
        /// </summary>
        public async void JobTypeBind(string RouteID)
        {
            if (isFirstDateTypeLoading && mPlatformService.OS == OS.Touch)
            {
                isFirstDateTypeLoading = false;
                return;
            }
            bool hasProgress = true;

            if (!NetworkConnectivity.HasInternetAccess)
            {
                Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast($"Cannot connect internet.\nPlease recheck your connection.", 1500);
                return;
            }

            try
            {
                // Clearing first empties the picker before the request returns; the TypeOfWorks
                // setter later refills it, starting with "--".
                TypeOfWorksText.Clear();
                await GetTypeOfWorks(RouteID);
            }
            catch (SessionExpiredException)
            {
                HandleSessionExpiredAsync();
            }

            if (hasProgress)
            {
                mPlatformService.HideNetworkIndicator();
                mProgressService.HideProgress();
            }
        }

        /// <summary>
        /// Re-fetches statistics for the current SelectedRoute, SelectedDateType and
        /// SelectedTypeOfWork, using the same rules as DateTypeItemClick.
        /// </summary>
        public async void RouteItemBindChart(string routeName)
        {
            if (isFirstDateTypeLoading && mPlatformService.OS == OS.Touch)
            {
                isFirstDateTypeLoading = false;
                return;
            }
            bool hasProgress = true;

            if (!NetworkConnectivity.HasInternetAccess)
            {
                Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast($"Cannot connect internet.\nPlease recheck your connection.", 1500);
                return;
            }

            // Requires SelectedRoute to be set, because its ObjectName is read here.
            if (string.IsNullOrEmpty(SelectedRoute.ObjectName))
            {
                mMessageboxService.ShowToast("Route is required", 1500);
                return;
            }

            try
            {
                if (SelectedRoute != null && !string.IsNullOrEmpty(SelectedRoute.ObjectName)
                     && !string.IsNullOrEmpty(SelectedDateType)
                     && (SelectedTypeOfWork != null && !string.IsNullOrEmpty(SelectedTypeOfWork.ObjectName)))
                {
                    List<JobStatistics> jobStatistics = new List<JobStatistics>();

                    jobStatistics = await GetJobStatisticsByDateType(SelectedDateType, SelectedRoute != null && SelectedRoute.ObjectID != null ? SelectedRoute.ObjectID : string.Empty, SelectedTypeOfWork != null && SelectedTypeOfWork.ObjectID != null ? SelectedTypeOfWork.ObjectID : string.Empty);

                    JobStatistics.Clear();

                    if (jobStatistics.Count > 0)
                    {
                        JobStatistics = jobStatistics;
                    }
                    else
                    {
                        var list = new List<JobStatistics>() { new JobStatistics() { Name = "", Total = 0, InProgress = 0, OMS = 0, FinalEnd = 0 } };
                        JobStatistics = list;
                        JobStatistics = list;
                    }
                }
            }
            catch (SessionExpiredException)
            {
                HandleSessionExpiredAsync();
            }

            if (hasProgress)
            {
                mPlatformService.HideNetworkIndicator();
                mProgressService.HideProgress();
            }
        }

        public MvxCommand<string> RouteItemClickCommand
        {
            get { return mRouteItemClickCommand ?? (mRouteItemClickCommand = new MvxCommand<string>(RouteItemClick)); }
        }
        private async void RouteItemClick(string routeName)
        {
            if (isFirstDateTypeLoading && mPlatformService.OS == OS.Touch)
            {
                isFirstDateTypeLoading = false;
                return;
            }

            // routeName must be in RoutesText. Its position is used as an index into the named
            // routes, which RoutesText lists in the same order.
            var index = RoutesText.IndexOf(routeName);

            // Example: with routes named A, "" and B, RoutesText is [A, B]. Clicking B gives index
            // 1, and the filtered list [A, B] yields route B. Types of work are not reloaded here,
            // so the current SelectedTypeOfWork is kept for the new route.
            SelectedRoute = Routes.Where(item => !string.IsNullOrEmpty(item.ObjectName)).ToList()[index];

            bool hasProgress = true;

            // SelectedRoute is already changed at this point, so an offline click still updates
            // the selection.
            if (!NetworkConnectivity.HasInternetAccess)
            {
                Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast($"Cannot connect internet.\nPlease recheck your connection.", 1500);
                return;
            }

            if (string.IsNullOrEmpty(SelectedRoute.ObjectName))
            {
                mMessageboxService.ShowToast("Route is required", 1500);
                return;
            }

            if (hasProgress)
            {
                mPlatformService.ShowNetworkIndicator();
                mProgressService.ShowProgress();
            }

            try
            {
                if (SelectedRoute != null && !string.IsNullOrEmpty(SelectedRoute.ObjectName)
                     && !string.IsNullOrEmpty(SelectedDateType)
                     && (SelectedTypeOfWork != null && !string.IsNullOrEmpty(SelectedTypeOfWork.ObjectName)))
                {
                    List<JobStatistics> jobStatistics = new List<JobStatistics>();

                    jobStatistics = await GetJobStatisticsByDateType(SelectedDateType, SelectedRoute != null && SelectedRoute.ObjectID != null ? SelectedRoute.ObjectID : string.Empty, SelectedTypeOfWork != null && SelectedTypeOfWork.ObjectID != null ? SelectedTypeOfWork.ObjectID : string.Empty);
                    JobStatistics.Clear();

                    if (jobStatistics.Count > 0)
                    {
                        JobStatistics = jobStatistics;
                    }
                    else
                    {
                        var list = new List<JobStatistics>() { new JobStatistics() { Name = "", Total = 0, InProgress = 0, OMS = 0, FinalEnd = 0 } };
                        JobStatistics = list;
                        JobStatistics = list;
                    }
                }
            }
            catch (SessionExpiredException)
            {
                HandleSessionExpiredAsync();
            }

            if (hasProgress)
            {
                mPlatformService.HideNetworkIndicator();
                mProgressService.HideProgress();
            }
        }

        /// <summary>
        /// Null means no type of work is chosen, which includes picking "--". Every statistics
        /// fetch is skipped while it is null.
        /// </summary>
        public Code SelectedTypeOfWork
        {
            get { return mSelectedTypeofWork; }
            set
            {
                mSelectedTypeofWork = value;
                RaisePropertyChanged(nameof(SelectedTypeOfWork));
            }
        }

        /// <summary>
        /// Picks the daily, monthly or weekly summary call from dateType and passes it the same
        /// route and type-of-service IDs. Any other date type returns null without calling the API.
        /// </summary>
        private async Task<List<JobStatistics>> GetJobStatisticsByDateType(string dateType, string routeID, string typeofserviceID)
        {
            switch (dateType)
            {
                case daily:
                    return await mApiService.GetDailySummary(routeID, typeofserviceID);
                case monthly:
                    return await mApiService.GetMonthlySummary(routeID, typeofserviceID);
                case weekly:
                    return await mApiService.GetWeeklySummary(routeID, typeofserviceID);
                default:
                    return null;
            }
        }
        #endregion

        #region API
        /// <summary>
        /// Routes and SelectedRoute change only when the response holds at least one route.
        /// Otherwise the current routes and selection are kept.
        /// </summary>
        public async Task GetAccessibleRoute()
        {
            try
            {
                var response = await mApiService.GetRouteList(false);
                if (response.Routes != null && response.Routes.Count > 0)
                {
                    Routes = response.Routes;
                    // The selection is cleared after a new list arrives, so the user picks again
                    // from the routes now shown.
                    SelectedRoute = null;
                }
            }
            catch (SessionExpiredException)
            {
                HandleSessionExpiredAsync();
            }
        }

        public async Task GetTypeOfWorks(string routeID)
        {
            try
            {
                BaseListResponse<Code> response = new BaseListResponse<Code>();
                // Used when the request returns nothing, so the picker still holds the "--" entry.
                var defaultList = new List<Code>() { new Code() { ObjectName = "--" } };
                // Example: a null or "" routeID loads all TypeOfService codes, while "R1" loads
                // only the codes for that route.
                if (string.IsNullOrEmpty(routeID))
                    response = await mApiService.GetCode("TypeOfService", null);
                else
                    response = await mApiService.GetCodeByRoute(routeID);

                if (response != null && response.List != null && response.List.Count > 0)
                {
                    // A "--" entry with no ObjectID is inserted at the front of the response list
                    // itself, so TypeOfWorks and TypeOfWorksText both start with it.
                    response.List.Insert(0, new Code() { ObjectName = "--" });
                    TypeOfWorks = response.List;
                    // Both branches reset the selection, so after any reload no statistics are
                    // fetched until a type of work is picked again.
                    SelectedTypeOfWork = null;
                }
                else
                {
                    TypeOfWorks = defaultList;
                    SelectedTypeOfWork = null;
                }
            }
            catch (SessionExpiredException)
            {
                HandleSessionExpiredAsync();
            }
        }

        #endregion

        #region Command

        private MvxCommand<string> mTypeOfWorkItemClickCommand;
        /// <summary>
        /// Separate from isFirstDateTypeLoading: on Touch the first type-of-work click does nothing
        /// and clears this flag. It is public, so callers can set it again.
        /// </summary>
        public bool isFirstTypeOfWorkLoading = true;
        public MvxCommand<string> TypeOfWorkItemClickCommand
        {
            get { return mTypeOfWorkItemClickCommand ?? (mTypeOfWorkItemClickCommand = new MvxCommand<string>(TypeOfWorkItemClickAsync)); }
        }

        private async void TypeOfWorkItemClickAsync(string typeName)
        {
            if (isFirstTypeOfWorkLoading && mPlatformService.OS == OS.Touch)
            {
                isFirstTypeOfWorkLoading = false;
                return;
            }

            // Picking "--" clears the selection and returns without fetching, so JobStatistics
            // keeps the last result.
            if (typeName.Equals("--"))
            {
                SelectedTypeOfWork = null;
                return;
            }

            // The picked name is looked up in TypeOfWorks by its ObjectName.
            var index = TypeOfWorks.FindIndex(item => item.ObjectName == typeName);
            // FindIndex returns the first match, so if two codes share a name the first one is
            // chosen.
            SelectedTypeOfWork = TypeOfWorks[index];

            // Progress is shown before the selections are tested, so it appears briefly even when
            // no fetch happens. No connectivity check is made first.
            mProgressService.ShowProgress();
            mPlatformService.ShowNetworkIndicator();
            try
            {
                if (SelectedRoute != null && !string.IsNullOrEmpty(SelectedRoute.ObjectName)
                    && !string.IsNullOrEmpty(SelectedDateType)
                    && (SelectedTypeOfWork != null && !string.IsNullOrEmpty(SelectedTypeOfWork.ObjectName)))
                {
                    List<JobStatistics> jobStatistics = new List<JobStatistics>();

                    jobStatistics = await GetJobStatisticsByDateType(SelectedDateType, SelectedRoute != null && SelectedRoute.ObjectID != null ? SelectedRoute.ObjectID : string.Empty, SelectedTypeOfWork != null && SelectedTypeOfWork.ObjectID != null ? SelectedTypeOfWork.ObjectID : string.Empty);
                    JobStatistics.Clear();

                    if (jobStatistics.Count > 0)
                    {
                        JobStatistics = jobStatistics;
                    }
                    else
                    {
                        // Same empty-result rule as the other handlers: one zero row with an empty
                        // name.
                        JobStatistics = new List<JobStatistics>() { new JobStatistics() { Name = "", Total = 0, InProgress = 0, OMS = 0, FinalEnd = 0 } };
                    }
                }
            }
            catch (SessionExpiredException)
            {
                HandleSessionExpiredAsync();
            }

            mProgressService.HideProgress();
            mPlatformService.HideNetworkIndicator();
        }

        #endregion
    }
}
