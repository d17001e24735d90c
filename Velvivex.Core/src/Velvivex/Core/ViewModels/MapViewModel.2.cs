/*
 * Backs the technician-tracking map. On initialization it subscribes to refresh messages, waits
 * briefly, and loads the technician list from the API into Technicians. Tapping a marker fetches
 * that technician's tracking details, copies them into the popup text properties, and asks the
 * view to show the popup. View Job then loads the selected marker's servicing job and opens the
 * job screen. The search button passes the current list to SearchViewModel, whose choice comes
 * back as an UpdateDataMessage that fills the search text and moves the map. Every network call
 * checks connectivity first and hands a SessionExpiredException to HandleSessionExpiredAsync.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using velvivex.core.Exceptions;
using velvivex.core.Helpers;
using velvivex.core.Logs;
using velvivex.core.Models;
using velvivex.core.Services;
using velvivex.core.Messengers;

using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using MvvmCross.Core.Navigation;
using Plugin.Connectivity;

namespace velvivex.core.ViewModels
{
    public class MapViewModel : BaseSubViewModel
    {
        /// <summary>
        /// These three hold text for the details popup; MarkerClick replaces their initial literals
        /// each time a marker's details load.
        /// </summary>
        private string mLocationName = "Alex Sample";
        private string mJobNumber = "221";
        private string mStartTime = "221";
        private string mLongitude;
        private string mLatitude;
        private string mAddress;
        private string mSearchText;
        /// <summary>
        /// Starts as an empty list, and GetTechniciansAsync never assigns null, so SearchClick
        /// passes a list even before the first load finishes.
        /// </summary>
        private List<SearchedTechnician> mTechnicians = new List<SearchedTechnician>();
        /// <summary>
        /// Details of the last tapped marker. ViewJobClick reads its ServicingWorkID, and
        /// MarkerClick sets it to null when no details arrive, no view is attached, or the session
        /// expires.
        /// </summary>
        private SearchedTechnicianDetails mSelectedMarker;
        private MvxCommand mSearchClickCommand;
        private MvxCommand<SearchedTechnician> mMarkerClickCommand;
        private MvxCommand mViewJobClickCommand;
        private MvxCommand mCancelPopupClickCommand;

        /// <summary>
        /// Kept so UnRegisterMessengers can unsubscribe, and because the MvvmCross messenger holds
        /// subscriptions weakly by default, so the token keeps the subscription alive.
        /// </summary>
        MvxSubscriptionToken subscriptionToken;

        public MapViewModel(
            IMvxNavigationService navigationService,
            IMessageboxService messageboxService,
            IPlatformService platformService,
            IProgressService progressService,
            IApiService apiService,
            ICacheService cacheService
        ) : base(navigationService, messageboxService, platformService, progressService, apiService, cacheService)
        {
        }

        public IMapView View { get; set; }


        #region UI Properties
        public string LocationName
        {
            get { return this.mLocationName; }
            set
            {
                this.mLocationName = value;
                this.RaisePropertyChanged(() => this.LocationName);
            }
        }

        public string JobNumber
        {
            get { return this.mJobNumber; }
            set
            {
                this.mJobNumber = value;
                this.RaisePropertyChanged(() => this.JobNumber);
            }
        }

        public string StartTime
        {
            get { return this.mStartTime; }
            set
            {
                this.mStartTime = value;
                this.RaisePropertyChanged(() => this.StartTime);
            }
        }

        public string Longitude
        {
            get { return this.mLongitude; }
            set
            {
                this.mLongitude = value;
                this.RaisePropertyChanged(() => this.Longitude);
            }
        }

        public string Latitude
        {
            get { return this.mLatitude; }
            set
            {
                this.mLatitude = value;
                this.RaisePropertyChanged(() => this.Latitude);
            }
        }

        public string Address
        {
            get { return this.mAddress; }
            set
            {
                this.mAddress = value;
                this.RaisePropertyChanged(() => this.Address);
            }
        }

        public List<SearchedTechnician> Technicians
        {
            get { return this.mTechnicians; }
            set
            {
                this.mTechnicians = value;
                this.RaisePropertyChanged(() => this.Technicians);
            }
        }

        public string SearchText
        {
            get { return this.mSearchText; }
            set
            {
                this.mSearchText = value;
                this.RaisePropertyChanged(() => this.SearchText);
            }
        }

        public SearchedTechnicianDetails SelectedMarker
        {
            get { return this.mSelectedMarker; }
            set
            {
                this.mSelectedMarker = value;
                this.RaisePropertyChanged(() => this.SelectedMarker);
            }
        }
        #endregion

        // MARK: - Initialize
        public override async Task Initialize()
        {
            await base.Initialize();
            // Subscribes on every Initialize; ViewDestroy removes the subscription only on the
            // Touch platform.
            RegisterMessengers();

            this.SearchText = string.Empty;
            await Task.Delay(500); //DELAY to Wait Child ViewController Loaded on iPhone
            // Not awaited because GetTechniciansAsync is async void, so Initialize completes while
            // the list is still loading.
            GetTechniciansAsync();
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            // Only when the platform service reports OS.Touch is the messenger subscription
            // removed here, before the base teardown runs.
            if (this.mPlatformService.OS == OS.Touch)
            {
                UnRegisterMessengers();
            }
            base.ViewDestroy(viewFinishing);
        }

        #region Button Clicks
        public MvxCommand SearchClickCommand
        {
            get
            {
                return this.mSearchClickCommand ?? (this.mSearchClickCommand = new MvxCommand(SearchClick));
            }
        }

        private void SearchClick()
        {
            // Passes the current Technicians list as the navigation parameter. The choice made on
            // the search screen comes back through the messenger, not as a navigation result.
            mNavigationService.Navigate<SearchViewModel, List<SearchedTechnician>>(this.Technicians);
        }

        public MvxCommand<SearchedTechnician> MarkerClickCommand
        {
            get
            {
                return this.mMarkerClickCommand ?? (this.mMarkerClickCommand = new MvxCommand<SearchedTechnician>(MarkerClick));
            }
        }

        /// <summary>
        /// Fetches tracking details for the tapped technician by UserID. It fills the popup only
        /// when a view is attached; otherwise it clears SelectedMarker without showing anything.
        /// </summary>
        private async void MarkerClick(SearchedTechnician item)
        {
            if (!CrossConnectivity.Current.IsConnected)
            {
                Mvx.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
                return;
            }

            this.mPlatformService.ShowNetworkIndicator();
            // When ShowProgress returns false, the method returns before the API call.
            if (!this.mProgressService.ShowProgress()) { return; }

            try
            {
                var response = await this.mApiService.GetTechnicianDetailTrackingForMap(item.UserID);
                if (response != null)
                {
                    if (View != null)
                    {
                        this.SelectedMarker = response;

                        // Missing name, work number and address fall back to "--" so the popup
                        // never shows a blank for them.
                        this.LocationName = response.TechnicianFullName ?? "--";
                        this.JobNumber = response.ServicingWorkNumber ?? "--";
                        // A null start time shows "--"; any other value is formatted by
                        // DateHelper.ToDateTimeString.
                        this.StartTime = (response.ServicingWorkStartDateTime == null) ? "--" : DateHelper.ToDateTimeString(response.ServicingWorkStartDateTime);
                        this.Longitude = response.LocationLong.ToString() ?? "";
                        this.Latitude = response.LocationLat.ToString() ?? "";
                        this.Address = response.CurrentAddress ?? "--";
                        // Called only after every popup property has been set, so the popup opens
                        // with the new technician's values.
                        this.View.ShowTechnicianDetailsPopup();
                    }
                    else
                    {
                        this.SelectedMarker = null;
                    }
                }
                else
                {
                    this.SelectedMarker = null;
                }
            }
            catch (SessionExpiredException)
            {
                this.SelectedMarker = null;
                HandleSessionExpiredAsync();
            }

            // Reached after a filled popup, an empty response or a session expiry, and hides both
            // indicators in each case.
            this.mPlatformService.HideNetworkIndicator();
            this.mProgressService.HideProgress();
        }

        public MvxCommand ViewJobClickCommand
        {
            get
            {
                return this.mViewJobClickCommand ?? (this.mViewJobClickCommand = new MvxCommand(ViewJobClick));
            }
        }

        private async void ViewJobClick()
        {
            // The popup is hidden first, so it closes even when the method returns early because
            // there is no selection or no work id.
            if (View != null)
            {
                View.HideTechnicianDetailsPopup();
            }

            if (this.SelectedMarker == null) { return; }
            // A technician without a servicing work id has no job to open, so nothing further
            // happens.
            if (string.IsNullOrEmpty(this.SelectedMarker.ServicingWorkID)) { return; }


            if (!CrossConnectivity.Current.IsConnected)
            {
                Mvx.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
                return;
            }


            this.mPlatformService.ShowNetworkIndicator();
            if (!this.mProgressService.ShowProgress()) { return; }

            try
            {
                // Loads the full job for the selected work id; a null job leaves the user on the
                // map with no message.
                var job = await this.mApiService.GetJob(this.SelectedMarker.ServicingWorkID);
                if (job != null)
                {
                    // The Job object is handed to CreateJobViewModel as its navigation parameter.
                    await mNavigationService.Navigate<CreateJobViewModel, Job>(job);
                }
            }
            catch (SessionExpiredException)
            {
                HandleSessionExpiredAsync();
            }

            this.mPlatformService.HideNetworkIndicator();
            this.mProgressService.HideProgress();
        }

        public MvxCommand CancelPopupClickCommand
        {
            get
            {
                return this.mCancelPopupClickCommand ?? (this.mCancelPopupClickCommand = new MvxCommand(CancelPopupClick));
            }
        }

        /// <summary>
        /// Only hides the popup; SelectedMarker keeps its value.
        /// </summary>
        private async void CancelPopupClick()
        {
            if (View != null)
            {
                View.HideTechnicianDetailsPopup();
            }
        }
        #endregion


        /// <summary>
        /// Loads the technician list by calling the API with a null argument and replaces
        /// Technicians as a whole. A null response or a null inner list becomes an empty list, so
        /// the property is never set to null here.
        /// </summary>
        private async void GetTechniciansAsync()
        {
            if (!CrossConnectivity.Current.IsConnected)
            {
                Mvx.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
                return;
            }

            this.mPlatformService.ShowNetworkIndicator();
            if (!this.mProgressService.ShowProgress()) { return; }

            try
            {
                var response = await this.mApiService.GetTechnicianForMapTracking(null);
                if (response != null && response.Technicians != null)
                {
                    this.Technicians = response.Technicians;
                }
                else
                {
                    this.Technicians = new List<SearchedTechnician>();
                }
            }
            catch (SessionExpiredException)
            {
                HandleSessionExpiredAsync();
            }

            this.mPlatformService.HideNetworkIndicator();
            this.mProgressService.HideProgress();
        }

        /// <summary>
        /// Clears only the search text; Technicians and the map view are left as they are.
        /// </summary>
        public void ResetSearch()
        {
            this.SearchText = string.Empty;
        }

        #region Messenger Registration
        public void RegisterMessengers()
        {
            // SubscribeOnMainThread delivers each message on the UI thread, so the handler can set
            // bound properties and call the view directly.
            subscriptionToken = Mvx.Resolve<IMvxMessenger>().SubscribeOnMainThread<UpdateDataMessage<SearchedTechnician>>(HandleAppStateActionAsync);
        }

        /// <summary>
        /// Acts only on UpdateType.Refresh and only while a view is attached; other message types
        /// are ignored. SearchViewModel publishes this message just before it closes. After a 500
        /// ms wait, the chosen technician's name is put in the search text and View.MoveTo receives
        /// their latitude and longitude.
        /// </summary>
        private async void HandleAppStateActionAsync(UpdateDataMessage<SearchedTechnician> obj)
        {
            if (obj.Type == UpdateType.Refresh) //Refresh
            {
                if (View != null)
                {
                    await Task.Delay(500);
                    this.SearchText = obj.Data.TechnicianFullName;
                    View.MoveTo(obj.Data.Latitude, obj.Data.Longtitude);
                }
            }
        }

        public void UnRegisterMessengers()
        {
            if (subscriptionToken != null)
            {
                Mvx.Resolve<IMvxMessenger>().Unsubscribe<UpdateDataMessage<SearchedTechnician>>(subscriptionToken);
                subscriptionToken = null;
            }
        }
        #endregion
    }
}
