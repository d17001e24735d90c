/*
 * Drives a map screen that shows technicians as markers and a details popup for the one tapped.
 * Initialize reads location permission, subscribes to refresh messages, clears the search text
 * and, after a short pause, loads the technician list into Technicians. Tapping a marker fetches
 * that technician's tracking details, copies them into the bindable popup fields and asks the
 * attached IMapView to show the popup; the view-job command then loads the selected job and opens
 * the job screen. The three API-calling methods share one pattern: toast and return when offline,
 * show indicators, catch session expiry, then hide indicators.
 */
using System;
using System.Collections.Generic;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Velvivex.Core.Exceptions;
using Velvivex.Core.Helpers;
using Velvivex.Core.Messengers;
using Velvivex.Core.Models;
using Velvivex.Core.Services;
using Newtonsoft.Json;
using System.Threading.Tasks;

namespace Velvivex.Core.ViewModels
{
    public class MapViewModel : BaseSubViewModel
    {
        private string mLocationName = "Alex Sample";
        private string mJobNumber = "221";
        private string mStartTime = "221";
        private string mLongitude;
        private string mLatitude;
        private string mAddress;
        private string mSearchText;
        /// <summary>
        /// Details last fetched for a tapped marker; ViewJobClick reads its ServicingWorkID. Set to
        /// null when the fetch returns nothing, no view is attached, or the session expires.
        /// </summary>
        private SearchedTechnicianDetails mSelectedMarker;
        private MvxCommand mSearchClickCommand;
        private MvxCommand<SearchedTechnician> mMarkerClickCommand;
        private MvxCommand mViewJobClickCommand;
        private MvxCommand mCancelPopupClickCommand;
        /// <summary>
        /// Token from RegisterMessengers, kept so UnRegisterMessengers can remove that
        /// subscription; null while none is active.
        /// </summary>
        private MvxSubscriptionToken subscriptionToken;
        private List<SearchedTechnician> mTechnicians = new List<SearchedTechnician>();

        public MapViewModel(IMvxNavigationService navigationService, IMessageboxService messageboxService, IPlatformService platformService, IProgressService progressService, IApiService apiService, ICacheService cacheService)
         : base(navigationService, messageboxService, platformService, progressService, apiService, cacheService)
        {
        }

        /// <summary>
        /// Platform map view assigned from outside; every use below checks it for null, so calls
        /// made while no view is attached leave the UI untouched.
        /// </summary>
        public IMapView View
        {
            get;
            set;
        }

        /// <summary>
        /// Filled once in Initialize from the platform service; the private setter raises no
        /// property-change notification.
        /// </summary>
        public bool HasLocationAccessGranted
        {
            get;
            private set;
        }

        public string LocationName
        {
            get
            {
                return mLocationName;
            }

            set
            {
                mLocationName = value;
                RaisePropertyChanged(nameof(LocationName));
            }
        }

        public string JobNumber
        {
            get
            {
                return mJobNumber;
            }

            set
            {
                mJobNumber = value;
                RaisePropertyChanged(nameof(JobNumber));
            }
        }

        public string StartTime
        {
            get
            {
                return mStartTime;
            }

            set
            {
                mStartTime = value;
                RaisePropertyChanged(nameof(StartTime));
            }
        }

        public string Longitude
        {
            get
            {
                return mLongitude;
            }

            set
            {
                mLongitude = value;
                RaisePropertyChanged(nameof(Longitude));
            }
        }

        public string Latitude
        {
            get
            {
                return mLatitude;
            }

            set
            {
                mLatitude = value;
                RaisePropertyChanged(nameof(Latitude));
            }
        }

        public string Address
        {
            get
            {
                return mAddress;
            }

            set
            {
                mAddress = value;
                RaisePropertyChanged(nameof(Address));
            }
        }

        /// <summary>
        /// Replaced as a whole list rather than mutated, so the change notification fires for the
        /// map binding; SearchClick hands this same list to the search screen.
        /// </summary>
        public List<SearchedTechnician> Technicians
        {
            get
            {
                return mTechnicians;
            }

            set
            {
                mTechnicians = value;
                RaisePropertyChanged(nameof(Technicians));
            }
        }

        public string SearchText
        {
            get
            {
                return mSearchText;
            }

            set
            {
                mSearchText = value;
                RaisePropertyChanged(nameof(SearchText));
            }
        }

        public SearchedTechnicianDetails SelectedMarker
        {
            get
            {
                return mSelectedMarker;
            }

            set
            {
                mSelectedMarker = value;
                RaisePropertyChanged(nameof(SelectedMarker));
            }
        }

        /// <summary>
        /// Order matters: the subscription must exist before any refresh message arrives, and the
        /// search text is cleared before the list loads.
        /// </summary>
        public override async Task Initialize()
        {
            await base.Initialize();

            HasLocationAccessGranted = await mPlatformService.HasLocationAccessGrantedAsync();

            RegisterMessengers();

            SearchText = string.Empty;

            // After a 500 ms pause the load is started without being awaited, so Initialize
            // completes before the technician list arrives.
            await Task.Delay(500);
            GetTechniciansAsync();
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            // The subscription is removed only when the platform reports OS.Touch; on other
            // platforms it stays registered after the view is destroyed.
            if (mPlatformService.OS == OS.Touch)
            {
                UnRegisterMessengers();
            }

            base.ViewDestroy(viewFinishing);
        }


        public MvxCommand SearchClickCommand
        {
            get
            {
                // Created on first access and cached, so bindings always receive the same command
                // instance.
                return mSearchClickCommand ?? (mSearchClickCommand = new MvxCommand(SearchClick));
            }
        }
        private void SearchClick()
        {
            // Passes the current technician list as the navigation parameter; the navigation task
            // is not awaited.
            mNavigationService.Navigate<SearchViewModel, List<SearchedTechnician>>(Technicians);
        }

        public MvxCommand<SearchedTechnician> MarkerClickCommand
        {
            get
            {
                return mMarkerClickCommand ?? (mMarkerClickCommand = new MvxCommand<SearchedTechnician>(MarkerClick));
            }
        }
        /// <summary>
        /// Loads details for the tapped technician by UserID and fills the popup fields from them
        /// before showing the popup.
        /// </summary>
        private async void MarkerClick(SearchedTechnician item)
        {
            if (!NetworkConnectivity.HasInternetAccess)
            {
                Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
                return;
            }
            mPlatformService.ShowNetworkIndicator();
            mProgressService.ShowProgress();
            try
            {
                var result = await mApiService.GetTechnicianDetailTrackingForMap(item.UserID);
                if (result != null)
                {
                    if (View != null)
                    {
                        // Missing text values become "--" so the popup never shows a blank label;
                        // StartTime is formatted only when the nullable start time has a value.
                        SelectedMarker = result;
                        LocationName = result.TechnicianFullName ?? "--";
                        JobNumber = result.ServicingWorkNumber ?? "--";
                        StartTime = !result.ServicingWorkStartDateTime.HasValue ? "--" : result.ServicingWorkStartDateTime.ToDateTimeString();
                        Longitude = result.LocationLong.ToString() ?? "";
                        Latitude = result.LocationLat.ToString() ?? "";
                        Address = result.CurrentAddress ?? "--";

                        View.ShowTechnicianDetailsPopup();
                    }
                    else
                    {
                        // With no view to show the popup, the details are dropped so no selection
                        // remains that the user never saw.
                        SelectedMarker = null;
                    }
                }
                else
                {
                    SelectedMarker = null;
                }
            }
            catch (SessionExpiredException)
            {
                // Clearing the selection first keeps ViewJobClick from acting on stale details;
                // the session handler is started without awaiting.
                SelectedMarker = null;
                HandleSessionExpiredAsync();
            }
            // Reached after both a normal result and session expiry, so the indicators shown above
            // are hidden in either case.
            mPlatformService.HideNetworkIndicator();
            mProgressService.HideProgress();
        }

        public MvxCommand ViewJobClickCommand
        {
            get
            {
                return mViewJobClickCommand ?? (mViewJobClickCommand = new MvxCommand(ViewJobClick));
            }
        }
        /// <summary>
        /// Hides the popup first in every case, then opens the job tied to the selected marker.
        /// </summary>
        private async void ViewJobClick()
        {
            if (View != null)
            {
                View.HideTechnicianDetailsPopup();
            }
            // A selection without a ServicingWorkID has no job to open, so nothing is fetched.
            if (SelectedMarker == null || string.IsNullOrEmpty(SelectedMarker.ServicingWorkID))
            {
                return;
            }
            if (!NetworkConnectivity.HasInternetAccess)
            {
                Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
                return;
            }
            mPlatformService.ShowNetworkIndicator();
            mProgressService.ShowProgress();
            try
            {
                var result = await mApiService.GetJob(SelectedMarker.ServicingWorkID);
                if (result != null)
                {
                    // Awaited, so the progress indicator stays visible until navigation to the job
                    // screen finishes.
                    await mNavigationService.Navigate<CreateJobViewModel, Job>(result);
                }
            }
            catch (SessionExpiredException)
            {
                HandleSessionExpiredAsync();
            }
            mPlatformService.HideNetworkIndicator();
            mProgressService.HideProgress();
        }

        public MvxCommand CancelPopupClickCommand
        {
            get
            {
                return mCancelPopupClickCommand ?? (mCancelPopupClickCommand = new MvxCommand(CancelPopupClick));
            }
        }
        /// <summary>
        /// Only hides the popup; SelectedMarker keeps its value until the next marker tap.
        /// </summary>
        private async void CancelPopupClick()
        {
            if (View != null)
            {
                View.HideTechnicianDetailsPopup();
            }
        }

        /// <summary>
        /// Fetches all technicians for the map, passing null as the API argument.
        /// </summary>
        private async void GetTechniciansAsync()
        {
            if (!NetworkConnectivity.HasInternetAccess)
            {
                Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
                return;
            }
            mPlatformService.ShowNetworkIndicator();
            mProgressService.ShowProgress();
            try
            {
                var tech = await mApiService.GetTechnicianForMapTracking(null);
                // A null response or null list becomes an empty list, so this path never sets
                // Technicians to null; on session expiry the previous list is left in place.
                if (tech != null && tech.Technicians != null)
                {
                    Technicians = tech.Technicians;
                }
                else
                {
                    Technicians = new List<SearchedTechnician>();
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
        /// Empties the search text, which raises its change notification.
        /// </summary>
        public void ResetSearch()
        {
            SearchText = string.Empty;
        }

        public void RegisterMessengers()
        {
            // Handlers run on the main thread, which the map move in HandleAppStateActionAsync
            // relies on for UI work.
            subscriptionToken = Mvx.IoCProvider.Resolve<IMvxMessenger>().SubscribeOnMainThread<UpdateDataMessage<SearchedTechnician>>(HandleAppStateActionAsync);
        }
        /// <summary>
        /// Only Refresh messages are acted on, and only while a view is attached; after a 500 ms
        /// pause the search box shows the technician's name and the map centres on the sent
        /// coordinates.
        /// </summary>
        private async void HandleAppStateActionAsync(UpdateDataMessage<SearchedTechnician> obj)
        {
            if (obj.Type == UpdateType.Refresh)
            {
                if (View != null)
                {
                    await Task.Delay(500);
                    SearchText = obj.Data.TechnicianFullName;
                    View.MoveTo(obj.Data.Latitude, obj.Data.Longtitude);
                }
            }
        }
        /// <summary>
        /// A second call does nothing, because the token is cleared after unsubscribing.
        /// </summary>
        public void UnRegisterMessengers()
        {
            if (subscriptionToken != null)
            {
                Mvx.IoCProvider.Resolve<IMvxMessenger>().Unsubscribe<UpdateDataMessage<SearchedTechnician>>(subscriptionToken);
                subscriptionToken = null;
            }
        }
    }
}
