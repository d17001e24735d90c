/*
 * Backs the technician search screen opened from the map. Prepare wraps each technician passed in
 * as a SearchItemViewModel and fills both the full Technicians collection and the displayed
 * SearchedTechnicians collection. The search button filters Technicians by a case-insensitive
 * substring of the item name into SearchedTechnicians. Choosing an item publishes a Refresh
 * UpdateDataMessage carrying that technician, which MapViewModel handles, and then closes this
 * screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using velvivex.core.Exceptions;
using velvivex.core.Helpers;
using velvivex.core.Logs;
using velvivex.core.Models;
using velvivex.core.Services;
using velvivex.core.Messengers;
using velvivex.core.ViewModels.Items;

using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using MvvmCross.Core.Navigation;

namespace velvivex.core.ViewModels
{
    public class SearchViewModel : BaseViewModel<List<SearchedTechnician>>
    {
        private MvxObservableCollection<SearchItemViewModel> mLocations = new MvxObservableCollection<SearchItemViewModel>();
        /// <summary>
        /// Unfiltered source for every search; it is filled once in Prepare and only read
        /// afterwards.
        /// </summary>
        private MvxObservableCollection<SearchItemViewModel> mTechnicians = new MvxObservableCollection<SearchItemViewModel>();
        /// <summary>
        /// The filtered subset that is displayed. HandleSearch clears and refills this same
        /// instance, so the bound list keeps one collection object.
        /// </summary>
        private MvxObservableCollection<SearchItemViewModel> mSearchedTechnicians = new MvxObservableCollection<SearchItemViewModel>();
        private string mSearchText = string.Empty;
        private MvxCommand mSearchClickCommand;
        private MvxCommand<SearchItemViewModel> mTechnicianItemClickCommand;

        public SearchViewModel(
            IMvxNavigationService navigationService,
            IMessageboxService messageboxService,
            IPlatformService platformService,
            IProgressService progressService,
            IApiService apiService,
            ICacheService cacheService
        ) : base(navigationService, messageboxService, progressService, platformService, apiService, cacheService)
        {
        }

        public ISearchView View { get; set; }

        #region UI Properties
        public MvxObservableCollection<SearchItemViewModel> Locations
        {
            get { return this.mLocations; }
            set
            {
                this.mLocations = value;
                this.RaisePropertyChanged(() => this.Locations);
            }
        }

        public MvxObservableCollection<SearchItemViewModel> Technicians
        {
            get { return this.mTechnicians; }
            set
            {
                this.mTechnicians = value;
                this.RaisePropertyChanged(() => this.Technicians);
            }
        }

        public MvxObservableCollection<SearchItemViewModel> SearchedTechnicians
        {
            get { return this.mSearchedTechnicians; }
            set
            {
                this.mSearchedTechnicians = value;
                this.RaisePropertyChanged(() => this.SearchedTechnicians);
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
        #endregion


        // MARK: - Initialize
        public override void Prepare(List<SearchedTechnician> parameter)
        {
            // Select is lazy and this sequence is enumerated once per AddRange, so each collection
            // gets its own SearchItemViewModel instances. A null parameter makes Select throw.
            IEnumerable<SearchItemViewModel> items = parameter.Select(item => new SearchItemViewModel(item));
            this.Technicians.AddRange(items);
            this.SearchedTechnicians.AddRange(items);
        }

        public override async Task Initialize()
        {
            await base.Initialize();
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
            if (View != null)
            {
                // The keyboard is hidden before filtering, whenever a view is attached.
                View.HideKeyboard();
            }
            HandleSearch();
        }

        public MvxCommand<SearchItemViewModel> TechnicianItemClickCommand
        {
            get
            {
                return this.mTechnicianItemClickCommand ?? (this.mTechnicianItemClickCommand = new MvxCommand<SearchItemViewModel>(TechnicianItemClickAsync));
            }
        }

        /// <summary>
        /// Publishes the selection before closing, so the map receives it. The map then waits 500
        /// ms before applying it.
        /// </summary>
        private async void TechnicianItemClickAsync(SearchItemViewModel item)
        {
            Mvx.Resolve<IMvxMessenger>().Publish(new UpdateDataMessage<SearchedTechnician>(this, UpdateType.Refresh, item.Technician, null));
            await this.mNavigationService.Close(this);
        }
        #endregion

        private void HandleSearch()
        {
            // Null search text becomes empty, and every string contains the empty string, so a
            // blank query shows all items. For example, "  JoHn " becomes "john" and matches the
            // name "Johnny Doe". A null item name becomes "" and matches only a blank query.
            var searchText = (this.SearchText ?? "").ToLower().Trim();
            IEnumerable<SearchItemViewModel> results = this.Technicians.Where(item => (item.Name ?? "").ToLower().Trim().Contains(searchText));

            // Cleared and refilled in place rather than replaced, so the bound view sees
            // collection change notifications.
            this.SearchedTechnicians.Clear();
            this.SearchedTechnicians.AddRange(results);
        }
    }
}
