/*
 * Shows a list of technicians passed in on navigation and lets the user filter it by name and pick
 * one. Prepare wraps each incoming technician in an item view model and fills both the full
 * Technicians list and the displayed SearchedTechnicians list. A search click hides the keyboard
 * and refills SearchedTechnicians with the technicians whose name contains the typed text. Picking
 * an item publishes a refresh message carrying that technician through the messenger, then closes
 * this view model.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using Velvivex.Core.Messengers;
using Velvivex.Core.Models;
using Velvivex.Core.Services;
using Velvivex.Core.ViewModels.Items;

namespace Velvivex.Core.ViewModels
{
    /// <summary>
    /// SearchedTechnician
    /// </summary>
    public class SearchViewModel : BaseViewModel<List<SearchedTechnician>>
    {
        /// <summary>
        /// Backing fields for the commands, created on first access and reused after that.
        /// </summary>
        MvxCommand mSearchClickCommand;
        MvxCommand<SearchItemViewModel> mTechnicianItemClickCommand;

        /// <summary>
        /// Only forwards the services to the base class; this class keeps no state of its own from
        /// them.
        /// </summary>
        public SearchViewModel(IMvxNavigationService navigationService, IMessageboxService messageboxService, IPlatformService platformService, IProgressService progressService, IApiService apiService, ICacheService cacheService)
            : base(navigationService, messageboxService, progressService, platformService, apiService, cacheService)
        {

        }
        /// <summary>
        /// View
        /// </summary>
        public ISearchView View { get; set; }
        /// <summary>
        /// Locations
        /// </summary>
        MvxObservableCollection<SearchItemViewModel> mLocations = new MvxObservableCollection<SearchItemViewModel>();

        /// <summary>
        /// Assigning a new collection raises a property change, while AddRange and Clear on the
        /// existing one raise collection changes instead.
        /// </summary>
        public MvxObservableCollection<SearchItemViewModel> Locations
        {
            get => mLocations;
            set
            {
                mLocations = value;
                RaisePropertyChanged(() => Locations);
            }
        }

        /// <summary>
        /// Technicians
        /// </summary>
        MvxObservableCollection<SearchItemViewModel> mTechnicians = new MvxObservableCollection<SearchItemViewModel>();

        public MvxObservableCollection<SearchItemViewModel> Technicians
        {
            get => mTechnicians;
            set
            {
                mTechnicians = value;
                RaisePropertyChanged(() => Technicians);
            }
        }

        /// <summary>
        /// SearchedTechnicians
        /// </summary>
        MvxObservableCollection<SearchItemViewModel> mSearchedTechnicians = new MvxObservableCollection<SearchItemViewModel>();

        public MvxObservableCollection<SearchItemViewModel> SearchedTechnicians
        {
            get => mSearchedTechnicians;
            set
            {
                mSearchedTechnicians = value;
                RaisePropertyChanged(() => SearchedTechnicians);
            }
        }

        /// <summary>
        /// Starts empty, so a search before any typing matches every technician.
        /// </summary>
        string mSearchText = string.Empty;
        public string SearchText
        {
            get => mSearchText;
            set
            {
                mSearchText = value;
                RaisePropertyChanged(() => SearchText);
            }
        }

        //=====================
        // START
        //=====================

        public override void Prepare(List<SearchedTechnician> parameter)
        {
            //send all items to Technicians
            var items = parameter.Select(item => new SearchItemViewModel(item));

            // items is a deferred Select, so each AddRange runs it again and builds new
            // SearchItemViewModel objects, and the two lists hold separate wrappers around the
            // same technicians.
            Technicians.AddRange(items);
            SearchedTechnicians.AddRange(items);
        }

        //=====================
        // INITIALIZE
        //=====================
        public override async Task Initialize()
        {
            // Adds nothing to the base initialization.
            await base.Initialize();
        }

        //=====================
        // COMMAND
        //=====================
        public MvxCommand SearchClickCommand =>
            mSearchClickCommand ?? (mSearchClickCommand = new MvxCommand(() => SearchClick()));

        /// <summary>
        /// View may be unset, in which case only the filtering runs.
        /// </summary>
        private void SearchClick()
        {
            // close keyboard
            View?.HideKeyboard();
            // handle search
            HandleSearch();
        }

        public MvxCommand<SearchItemViewModel> TechnicianItemClickCommand =>
            mTechnicianItemClickCommand ?? (mTechnicianItemClickCommand = new MvxCommand<SearchItemViewModel>((item) => TechnicianItemClickAsync(item)));

        /// <summary>
        /// Reads item.Technician, so a null item throws before anything is published.
        /// </summary>
        private async void TechnicianItemClickAsync(SearchItemViewModel item)
        {
            //publish message
            Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(new UpdateDataMessage<SearchedTechnician>(this, UpdateType.Refresh, item.Technician));
            // The message goes out before the close, so the chosen technician is sent before
            // navigating back.
            await mNavigationService.Close(this);
        }

        //============
        // Methods
        //============

        private void HandleSearch()
        {
            //find string
            var searchText = (SearchText ?? "").ToLower().Trim();

            //search by name
            var items = Technicians.Where(item => (item.Name ?? "").ToLower().Trim().Contains(searchText));

            // The deferred filter reads Technicians, not SearchedTechnicians, so clearing first
            // loses nothing. Query and names are lowercased and trimmed, and null counts as empty,
            // so an empty query matches all; for example "  ANN " becomes "ann" and matches
            // "Joanna".
            SearchedTechnicians.Clear();
            SearchedTechnicians.AddRange(items);
        }
    }
}
