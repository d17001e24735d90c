/*
 * Backs an equipment movement report screen. The user picks a date range through the attached
 * View's date picker, types a site block unit and picks a type of work. GenerateReportClickCommand
 * then runs GetDataAsync, which validates these inputs and asks the API for movement histories. It
 * fills Histories with one item per record and flags every item with whether the selected type is
 * callback ("CB"). Initialize fills the type list from us.TypesOfService and sets the default
 * selection and a 14-day range. The date commands do nothing until View is assigned.
 */
using velvivex.core.Exceptions;
using velvivex.core.Helpers;
using velvivex.core.Models;
using velvivex.core.Navigation;
using velvivex.core.Services;
using velvivex.core.ViewModels.Items;
using MvvmCross.Core.Navigation;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using Newtonsoft.Json;
using Plugin.Connectivity;
using Plugin.Settings;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace velvivex.core.ViewModels
{
    public class EquipmentMovementHistoryViewModel : BaseViewModel
    {
        public EquipmentMovementHistoryViewModel(IMvxNavigationService navigationService, IMessageboxService messageboxService, IPlatformService platformService, IProgressService progressService, IApiService apiService, ICacheService cacheService) 
            : base(navigationService, messageboxService, progressService, platformService, apiService, cacheService)
        {
            
        }

        /// <summary>
        /// Set from outside. When it is null, both date commands do nothing.
        /// </summary>
        public IEquipmentMovementHistory View { get; set; }

        private DateTime? mDateFrom;
        public DateTime? DateFrom
        {
            get { return mDateFrom; }
            set
            {
                mDateFrom = value;
                // The setter keeps DateFromText in step with the date. A null date gives an empty
                // string instead of a formatted one.
                DateFromText = mDateFrom.HasValue ? DateHelper.ToDateString(mDateFrom) : string.Empty;
                RaisePropertyChanged(() => DateFrom);
            }
        }

        private string mDateFromText;
        public string DateFromText
        {
            get { return mDateFromText; }
            set
            {
                mDateFromText = value;
                RaisePropertyChanged(() => DateFromText);
            }
        }

        private DateTime? mDateTo;
        public DateTime? DateTo
        {
            get { return mDateTo; }
            set
            {
                mDateTo = value;
                // Mirrors DateFrom: clearing the date also clears DateToText.
                DateToText = mDateTo.HasValue ? DateHelper.ToDateString(mDateTo) : string.Empty;
                RaisePropertyChanged(() => DateTo);
            }
        }

        private string mDateToText;
        public string DateToText
        {
            get { return mDateToText; }
            set
            {
                mDateToText = value;
                RaisePropertyChanged(() => DateToText);
            }
        }

        private string mSiteBlockUnit;
        public string SiteBlockUnit
        {
            get { return mSiteBlockUnit; }
            set
            {
                mSiteBlockUnit = value;
                RaisePropertyChanged(() => SiteBlockUnit);
            }
        }

        private List<Code> mTypeOfWork = new List<Code>();
        public List<Code> TypeOfWork
        {
            get { return mTypeOfWork; }
            set
            {
                mTypeOfWork = value;
                RaisePropertyChanged(() => TypeOfWork);

                // TypeOfWorkText is rebuilt in place so bound views keep the same collection.
                // Codes with a null or empty ObjectName are skipped. For example, names ["Repair",
                // "", "Callback"] give ["Repair", "Callback"], so positions in the two lists can
                // differ. That is why item clicks are matched by name rather than by index.
                TypeOfWorkText.Clear();
                TypeOfWorkText.AddRange(mTypeOfWork.Where(item => !string.IsNullOrEmpty(item.ObjectName)).Select(item => item.ObjectName));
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

        private MvxObservableCollection<EquipmentMovementHistoryItemViewModel> mHistories = new MvxObservableCollection<EquipmentMovementHistoryItemViewModel>();
        public MvxObservableCollection<EquipmentMovementHistoryItemViewModel> Histories
        {
            get { return mHistories; }
            set
            {
                mHistories = value;
                RaisePropertyChanged(() => Histories);
            }
        }

        /// <summary>
        /// Recomputed on every successful fetch from the selected code's CodeName.
        /// </summary>
        private bool mIsCallback;
        public bool IsCallback
        {
            get { return mIsCallback; }
            set
            {
                mIsCallback = value;
                RaisePropertyChanged(() => IsCallback);
            }
        }

        public async override Task Initialize()
        {
            await base.Initialize();

            if (us.TypesOfService != null && us.TypesOfService.Count > 0)
            {
                TypeOfWork = us.TypesOfService;
                // The default selection is the first code whose CodeName is "CB". Null CodeNames
                // are turned into "" so IndexOf can compare them. For example, CodeNames [null,
                // "PM", "CB"] give index 2. When no code matches, index 0 is used.
                var index = us.TypesOfService.Select(item => item.CodeName ?? "").ToList().IndexOf("CB");
                if (index < 0) index = 0;
                SelectedTypeOfWork = us.TypesOfService[index];
            }
            else
            {
                // This clears the list directly rather than through the setter, so TypeOfWorkText
                // is not rebuilt and no change is raised for TypeOfWork.
                TypeOfWork.Clear();
                SelectedTypeOfWork = null;
            }

            // The default range runs from 14 days before now up to now. Both are set through the
            // setters, so the text fields update too.
            DateFrom = DateTime.Now.AddDays(-14);
            DateTo = DateTime.Now;
        }

        MvxCommand mDateFromClickCommand;
        public MvxCommand DateFromClickCommand
        {
            get
            {
                mDateFromClickCommand = mDateFromClickCommand ?? new MvxCommand(DateFromClick);
                return mDateFromClickCommand;
            }
        }

        private void DateFromClick()
        {
            // The picker opens at the current date. Its callback assigns through the property, so
            // DateFromText follows.
            if (View != null)
                View.ShowDatePicker(DateFrom, (date) =>
                {
                    DateFrom = date;
                });
        }

        MvxCommand mDateToClickCommand;
        public MvxCommand DateToClickCommand
        {
            get
            {
                mDateToClickCommand = mDateToClickCommand ?? new MvxCommand(DateToClick);
                return mDateToClickCommand;
            }
        }

        private void DateToClick()
        {
            if (View != null)
                View.ShowDatePicker(DateTo, (date) =>
                {
                    DateTo = date;
                });
        }

        /// <summary>
        /// Starts true. On Android, the first item-click call only clears the flag and is otherwise
        /// ignored.
        /// </summary>
        private bool isFirstTypeOfWorkLoading = true;
        MvxCommand<string> mTypeOfWorkItemClickCommand;
        public MvxCommand<string> TypeOfWorkItemClickCommand
        {
            get
            {
                mTypeOfWorkItemClickCommand = mTypeOfWorkItemClickCommand ?? new MvxCommand<string>(TypeOfWorkItemClick);
                return mTypeOfWorkItemClickCommand;
            }
        }

        private void TypeOfWorkItemClick(string typeName)
        {
            // On other platforms, the first click selects normally and the flag is never cleared.
            if (isFirstTypeOfWorkLoading && mPlatformService.OS == OSType.Android)
            {
                isFirstTypeOfWorkLoading = false;
                return;
            }

            // The picked name is mapped to the first code in TypeOfWork with that ObjectName.
            var index = TypeOfWork.FindIndex(item => item.ObjectName == typeName);
            SelectedTypeOfWork = TypeOfWork[index];
        }

        MvxCommand mGenerateReportClickCommand;
        public MvxCommand GenerateReportClickCommand
        {
            get
            {
                mGenerateReportClickCommand = mGenerateReportClickCommand ?? new MvxCommand(GenerateReportClick);
                return mGenerateReportClickCommand;
            }
        }

        private async void GenerateReportClick()
        {
            // Runs the report fetch with the progress display shown.
            GetDataAsync(true);
        }

        public async Task GetDataAsync(bool hasProgress = true)
        {
            // Checks run in this order: connectivity, site block unit, then type of work. Each
            // failure shows a toast and returns before any progress UI appears. DateFrom and
            // DateTo are not checked and are passed as they are.
            if (!CrossConnectivity.Current.IsConnected)
            {
                Mvx.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
                return;
            }

            if (string.IsNullOrEmpty(SiteBlockUnit))
            {
                mMessageboxService.ShowToast("Site Block Unit is required", 1500);
                return;
            }

            if (SelectedTypeOfWork == null)
            {
                mMessageboxService.ShowToast("Job Type is required", 1500);
                return;
            }

            if (hasProgress)
            {
                mPlatformService.ShowNetworkIndicator();
                if (!mProgressService.ShowProgress())
                    return;
            }

            try
            {
                // The type is sent by the selected code's ObjectID, not by its name.
                var res = await mApiService.GetEquipmentMovementHistories(DateFrom, DateTo, SiteBlockUnit, SelectedTypeOfWork.ObjectID);
                // Old rows stay until the response arrives. A null result leaves the list empty
                // and IsCallback unchanged.
                Histories.Clear();
                if (res != null)
                {
                    // This is true only when CodeName equals "CB" exactly. The same value is given
                    // to every item built in this fetch.
                    IsCallback = "CB".Equals(SelectedTypeOfWork.CodeName);
                    Histories.AddRange(res.Select(item =>
                    {
                        return new EquipmentMovementHistoryItemViewModel(this, item, IsCallback);
                    }));
                }
            }
            catch (SessionExpiredException)
            {
                HandleSessionExpiredAsync();
            }

            // Reached after both a normal fetch and a session expiry.
            if (hasProgress)
            {
                mPlatformService.HideNetworkIndicator();
                mProgressService.HideProgress();
            }
        }
    }
}
