/*
 * Drives the main screen after sign-in. It loads reference code lists and workflow statuses from
 * the API, reads the stored user from the KUserData setting, and sets the child MenuViewModel's
 * tabs and buttons from the user's roles and duty and route state. Initialize creates MenuVm, and
 * LoadData then configures it, so that order matters. For a technician on duty without a route,
 * LoadData fills Routes and asks View to show a route picker. The select, done and cancel commands
 * then drive that popup, signing in to the chosen route and writing the updated user back to
 * KUserData.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using velvivex.core.Exceptions;
using velvivex.core.Models;
using velvivex.core.Services;
using velvivex.core.ViewModels.Items;
using MvvmCross.Core.Navigation;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using Newtonsoft.Json;
using Plugin.Connectivity;
using Plugin.Settings;
using MvvmCross.Plugins.Messenger;

namespace velvivex.core.ViewModels
{
	using velvivex.core.Enums;
	using MvvmCross.Platform.Platform;

	public class MainViewModel : BaseViewModel
	{
		/// <summary>
		/// Deserialized copy of the KUserData setting. LoadData and UpdateLocation reload it, and
		/// after route changes it is serialized back so the setting and this field match.
		/// </summary>
		public UserInfo mUserInfo;

		/// <summary>
		/// Reset to false each time LoadData finds a stored user, and set true only for
		/// WORKSUPERVISOR or WORKMANAGERPRIVATE roles.
		/// </summary>
		public bool mCanHasNewJob;

		private MenuViewModel mMenuVm;
		public MenuViewModel MenuVm {
			get { return mMenuVm; }
			set {
				mMenuVm = value;
				RaisePropertyChanged(() => MenuVm);
			}
		}

		private string mDutyTitle;
		public string DutyTitle {
			get { return mDutyTitle; }
			set {
				mDutyTitle = value;
				RaisePropertyChanged(() => DutyTitle);
			}
		}

		private bool mHasNewClaim;
		public bool HasNewClaim {
			get { return mHasNewClaim; }
			set {
				mHasNewClaim = value;
				RaisePropertyChanged(() => HasNewClaim);
			}
		}

		private bool mHasNewOTRequest;
		public bool HasNewOTRequest {
			get { return mHasNewOTRequest; }
			set {
				mHasNewOTRequest = value;
				RaisePropertyChanged(() => HasNewOTRequest);
			}
		}


		private bool mHasFilter;
		public bool HasFilter {
			get { return mHasFilter; }
			set {
				mHasFilter = value;
				RaisePropertyChanged(() => HasFilter);
			}
		}

		private bool mHasNewJob;
		public bool HasNewJob {
			get { return mHasNewJob; }
			set {
				mHasNewJob = value;
				RaisePropertyChanged(() => HasNewJob);
			}
		}

		private ClaimType mClaimType;
		public ClaimType ClaimType {
			get { return mClaimType; }
			set {
				mClaimType = value;
				RaisePropertyChanged(() => ClaimType);
			}
		}

		/// <summary>
		/// Choices for the select-route popup. LoadData appends to this list, and
		/// SelextRouteItemClick keeps at most one item Selected.
		/// </summary>
		private MvxObservableCollection<SelectRouteItemViewModel> mRoutes = new MvxObservableCollection<SelectRouteItemViewModel>();
		public MvxObservableCollection<SelectRouteItemViewModel> Routes {
			get { return mRoutes; }
			set {
				mRoutes = value;
				RaisePropertyChanged(() => Routes);
			}
		}

		private string mTitle;
		public string Title {
			get { return mTitle; }
			set {
				mTitle = value;
				RaisePropertyChanged(() => Title);
			}
		}

		public MainViewModel(
			IMvxNavigationService navigationService,
			IMessageboxService messageboxService,
			IPlatformService platformService,
			IProgressService progressService,
			IApiService apiService,
			ICacheService cacheService
		) : base(
			navigationService,
			messageboxService,
			progressService,
			platformService,
			apiService,
			cacheService
		)
		{
			
		}

		/// <summary>
		/// Target for screen callbacks such as menu and popup display. It can be null, so most uses
		/// check it first.
		/// </summary>
		public IMainView View { get; set; }

		/// <summary>
		/// Creates MenuVm after base initialization. LoadData dereferences MenuVm without a null
		/// check and depends on this having run.
		/// </summary>
		public override async Task Initialize()
		{
			await base.Initialize();
			InitChildVMs();
		}

		public override void ViewAppeared()
		{
			base.ViewAppeared();
			// The GPS check runs every time the view appears, not only on first load.
			CheckGPSAndForceTurnOnIfNeeds();
		}

		protected override async void LoadData()
		{
			base.LoadData();

			try
			{
				// If ShowProgress returns false, the load stops before any request is made. The
				// normal path and the session-expired path both hide progress and the network
				// indicator again.
				if(!mProgressService.ShowProgress())
					return;

				mPlatformService.ShowNetworkIndicator();

				// All thirteen code requests start before any is awaited, so they run
				// concurrently. Task.WhenAll then waits for all of them, and an exception from any
				// one of them surfaces at that await.
				var getTypesOfWorkTask = mApiService.GetCode("TypeOfWork", null);
				var getTypesOfServiceTask = mApiService.GetCode("TypeOfService", null);
				var getTypesOfProblemTask = mApiService.GetCode("TypeOfProblem", null);
				var getCausesOfProblemTask = mApiService.GetCode("CauseOfProblem", null);
				var getResolutionsTask = mApiService.GetCode("Resolution", null);
				var getJobTypesTask = mApiService.GetCode("OTJobType", null);
				var getReasonsTask = mApiService.GetCode("ReasonForOT", null);
				var getTransportTypesTask = mApiService.GetCode("TransportType", null);
				var getAllowanceTypesTask = mApiService.GetCode("AllowanceType", null);
				var getJobUrgencyTask = mApiService.GetCode("JobUrgency", null);
				var getBreakdownCodesTask = mApiService.GetCode("BreakdownCode", null);
				var getBreakdownSubCodesTask = mApiService.GetCode("BreakdownSubCode", null);
				var getPriorityCallbacksCodesTask = mApiService.GetCode("ERPPriority", null);

                var tasks = new List<Task>
				{
					getTypesOfWorkTask,
					getTypesOfServiceTask,
					getTypesOfProblemTask,
					getCausesOfProblemTask,
					getResolutionsTask,
					getJobTypesTask,
					getReasonsTask,
					getTransportTypesTask,
					getAllowanceTypesTask,
					getJobUrgencyTask,
					getBreakdownCodesTask,
					getBreakdownSubCodesTask,
					getPriorityCallbacksCodesTask
                };
				await Task.WhenAll(tasks);

				// Workflow status lists are fetched one after another. A null response is stored
				// on us as an empty list rather than null.
				var jobWorkflowStatuses = await mApiService.GetWorkflowStatusList("OWork");
				var claimWorkflowStatuses = await mApiService.GetWorkflowStatusList("OClaim");
				var otRequestWorkflowStatuses = await mApiService.GetWorkflowStatusList("OOTRequest");

				if (jobWorkflowStatuses != null)
					us.JobStatuses = jobWorkflowStatuses;
				else
					us.JobStatuses = new List<WorkflowStatus>();

				if (claimWorkflowStatuses != null)
					us.ClaimStatuses = claimWorkflowStatuses;
				else
					us.ClaimStatuses = new List<WorkflowStatus>();

				if (otRequestWorkflowStatuses != null)
					us.OTRequestStatuses = otRequestWorkflowStatuses;
				else
					us.OTRequestStatuses = new List<WorkflowStatus>();

				// Each completed code task is turned into a non-null list by HandleCodeTask.
				us.TypesOfWork = HandleCodeTask(getTypesOfWorkTask);
				us.TypesOfService = HandleCodeTask(getTypesOfServiceTask);
				us.TypesOfProblem = HandleCodeTask(getTypesOfProblemTask);
				us.CausesOfProblem = HandleCodeTask(getCausesOfProblemTask);
				us.Resolutions = HandleCodeTask(getResolutionsTask);
				us.JobTypes = HandleCodeTask(getJobTypesTask);
				us.Reasons = HandleCodeTask(getReasonsTask);
				us.TransportTypes = HandleCodeTask(getTransportTypesTask);
				us.AllowanceTypes = HandleCodeTask(getAllowanceTypesTask);
				us.JobUrgency = HandleCodeTask(getJobUrgencyTask);
				us.BreakdownCodes = HandleCodeTask(getBreakdownCodesTask);
				us.BreakdownSubCodes = HandleCodeTask(getBreakdownSubCodesTask);
				us.PriorityCallbacks = HandleCodeTask(getPriorityCallbacksCodesTask);

                // The stored user decides the menu layout. If nothing is deserialized, role
                // handling is skipped and only the cleanup and ShowMenu at the end run.
                mUserInfo = JsonConvert.DeserializeObject<UserInfo>(CrossSettings.Current.GetValueOrDefault("KUserData", ""));
				if (mUserInfo != null)
				{
					MenuVm.FullName = mUserInfo.UserFullName;
					// The menu's email slot shows the route name, or "--" when the user has no
					// route.
					MenuVm.Email = mUserInfo.Route != null ? mUserInfo.Route.ObjectName : "--";

					mCanHasNewJob = false;
					// With null or empty roles, the menu flags keep whatever values MenuVm already
					// had.
					if(mUserInfo.UserRoles != null && mUserInfo.UserRoles.Count > 0)
					{
						// Supervisor and private-manager roles are checked before WORKTECHNICIAN,
						// so a user with both gets the map layout. That means job and map tabs, no
						// duty or route buttons, and navigation to the map.
						if(mUserInfo.UserRoles.Any(item => item.RoleCode.Equals("WORKSUPERVISOR")) || mUserInfo.UserRoles.Any(item => item.RoleCode.Equals("WORKMANAGERPRIVATE")))
						{
							MenuVm.HasJobTab = true;
							MenuVm.HasMapTab = true;
							MenuVm.HasSignOnOffDutyBtn = false;
							MenuVm.HasSwitchRouteBtn = false;
							MenuVm.HasSignOutRouteBtn = false;
							MenuVm.HasSignInRouteBtn = false;
							Title = "MAP";
							mCanHasNewJob = true;
							await mNavigationService.Navigate<MapViewModel>();
						}
						else if(mUserInfo.UserRoles.Any(item => item.RoleCode.Equals("WORKTECHNICIAN")))
						{
							MenuVm.HasMapTab = false;
							MenuVm.HasSignOnOffDutyBtn = true;
							// IsSignedOnDuty is compared with 1. On duty opens the job list;
							// otherwise the job tab is hidden and the OT request list opens.
							if(mUserInfo.IsSignedOnDuty == 1)
							{
								DutyTitle = "SIGN OFF DUTY";
								MenuVm.HasJobTab = true;
								MenuVm.JobClickCommand.Execute();
							}
							else
							{
								DutyTitle = "SIGN ON DUTY";
								MenuVm.HasJobTab = false;
								MenuVm.OtRequestClickCommand.Execute();
							}

							// Route fields are recomputed from Route on each load. On duty with no
							// route gives only sign-in. On duty with a route gives sign-out and
							// switch. Off duty with a route gives sign-out only.
							if(mUserInfo.Route == null)
							{
								MenuVm.HasSignInRouteBtn = (mUserInfo.IsSignedOnDuty == 1);
								MenuVm.HasSwitchRouteBtn = false;
								MenuVm.HasSignOutRouteBtn = false;
								mUserInfo.IsSignedOnRoute = false;
								mUserInfo.RouteId = "";
							}
							else
							{
								MenuVm.HasSignInRouteBtn = false;
								mUserInfo.IsSignedOnRoute = true;
								mUserInfo.RouteId = mUserInfo.Route.ObjectID;
								MenuVm.HasSignOutRouteBtn = true;
								MenuVm.HasSwitchRouteBtn = (mUserInfo.IsSignedOnDuty == 1);
							}

							// Persists the recomputed IsSignedOnRoute and RouteId so later reads
							// of KUserData see them.
							CrossSettings.Current.AddOrUpdateValue("KUserData", JsonConvert.SerializeObject(mUserInfo));

							// An on-duty technician without a route is asked to pick one. Progress
							// is hidden before the popup appears, and the popup's close callback
							// reopens the menu.
							if (mUserInfo.IsSignedOnDuty == 1 && !mUserInfo.IsSignedOnRoute)
							{
								var rs = await mApiService.GetRouteList(true);
								mProgressService.HideProgress();
								mPlatformService.HideNetworkIndicator();

								if(rs != null)
								{
									if(rs.Routes != null)
									{
										var items = rs.Routes.Select(item => new SelectRouteItemViewModel(item));
										Routes.AddRange(items);

										if (View != null)
										{
											View.ShowSelectRoutePopup(() =>{
												View.ShowMenu();
											});
										}
									}
									else
										mMessageboxService.ShowToast("No route found", 1500);
								}
							}
						}
						else
						{
							// Users whose roles match none of the checked codes get no tabs or
							// buttons and land on OT requests.
							MenuVm.HasJobTab = false;
							MenuVm.HasMapTab = false;
							MenuVm.HasSignOnOffDutyBtn = false;
							MenuVm.HasSwitchRouteBtn = false;
							MenuVm.HasSignOutRouteBtn = false;
							MenuVm.HasSignInRouteBtn = false;

							MenuVm.OtRequestClickCommand.Execute();
						}
					}
				}

				// Runs after every role branch, including the route prompt, so the load always
				// ends by opening the menu when View is set.
				mProgressService.HideProgress();
				mPlatformService.HideNetworkIndicator();

				if(View != null)
				{
					View.ShowMenu();
				}
			}
			catch(SessionExpiredException)
			{
				// A session-expired error from any awaited request ends up here. Indicators are
				// hidden before HandleSessionExpiredAsync, which is not awaited.
				mProgressService.HideProgress();
				mPlatformService.HideNetworkIndicator();
				HandleSessionExpiredAsync();
			}
		}

		private MvxCommand mMenuClickCommand;
		public MvxCommand MenuClickCommand
		{
			get
			{
				// The command is created on first access and then cached, so bindings reuse one
				// instance; the other commands below follow the same pattern.
				return mMenuClickCommand ?? (mMenuClickCommand = new MvxCommand(MenuClick));
			}
		}
		private void MenuClick()
		{
			if (View != null)
			{
				View.ShowMenu();
			}
		}

		private MvxCommand mNewOTRequestClickCommand;
		public MvxCommand NewOTRequestClickCommand
		{
			get
			{
				return mNewOTRequestClickCommand ?? (mNewOTRequestClickCommand = new MvxCommand(NewOTRequestClickAsync));
			}
		}
		private async void NewOTRequestClickAsync()
		{
			await mNavigationService.Navigate<CreateOTRequestViewModel, OTRequest>(null);
		}

		private MvxCommand mNewClaimClickCommand;
		public MvxCommand NewClaimClickCommand
		{
			get
			{
				return mNewClaimClickCommand ?? (mNewClaimClickCommand = new MvxCommand(NewClaimClick));
			}
		}
		private void NewClaimClick()
		{
			mNavigationService.Navigate<CreateClaimViewModel, BriefClaim>(null);
		}

		private MvxCommand mFilterClickCommand;
		public MvxCommand FilterClickCommand
		{
			get
			{
				return mFilterClickCommand ?? (mFilterClickCommand = new MvxCommand(FilterClick));
			}
		}
		private void FilterClick()
		{
			// HasNewClaim is tested first, so the claim filter takes precedence even if the OT
			// menu item is selected.
			if (HasNewClaim)
			{
				// Onclaim page
				mNavigationService.Navigate<FilterClaimViewModel>();
			}
			else if (MenuVm.OtRequestSelected)
			{
				// OT page
				mNavigationService.Navigate<FilterOtRequestViewModel>();
			}
			else
			{
				// Onjob page
				mNavigationService.Navigate<FilterJobViewModel>();
			}
		}

		private MvxCommand mNewJobClickCommand;
		public MvxCommand NewJobClickCommand
		{
			get
			{
				return mNewJobClickCommand ?? (mNewJobClickCommand = new MvxCommand(NewJobClick));
			}
		}
		private async void NewJobClick()
		{
			await mNavigationService.Navigate<CreateJobViewModel, Job>(null);
		}



		private MvxCommand mCancelSelectRouteClickCommand;
		public MvxCommand CancelSelectRouteClickCommand
		{
			get
			{
				return mCancelSelectRouteClickCommand ?? (mCancelSelectRouteClickCommand = new MvxCommand(CancelSelectRouteClick));
			}
		}
		private void CancelSelectRouteClick()
		{
			// Leaves the same end state as the popup's close callback in LoadData: popup hidden
			// and menu shown.
			View.HideSelectRoutePopup();
			View.ShowMenu();
		}

		private MvxCommand<SelectRouteItemViewModel> mSelextRouteItemClickCommand;
		public MvxCommand<SelectRouteItemViewModel> SelextRouteItemClickCommand
		{
			get
			{
				return mSelextRouteItemClickCommand ?? (mSelextRouteItemClickCommand = new MvxCommand<SelectRouteItemViewModel>(SelextRouteItemClick));
			}
		}
		/// <summary>
		/// Clears every item before marking the tapped one, which keeps a single selection. Tapping
		/// the already-selected item leaves it selected.
		/// </summary>
		private void SelextRouteItemClick(SelectRouteItemViewModel item)
		{
			foreach (var i in Routes)
				i.Selected = false;

			item.Selected = true;
		}

		private MvxCommand mDoneSelectRouteClickCommand;
		public MvxCommand DoneSelectRouteClickCommand
		{
			get
			{
				return mDoneSelectRouteClickCommand ?? (mDoneSelectRouteClickCommand = new MvxCommand(DoneSelectRouteClick));
			}
		}
		private async void DoneSelectRouteClick()
		{
			// When offline, the tap stops here with a toast, before the selection is checked.
			if (!CrossConnectivity.Current.IsConnected)
			{
				Mvx.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
				return;
			}

			// Takes the ObjectID of the first selected item. The result is null when nothing is
			// selected, which leads to the "Please select a route" toast.
			var routeId = Routes.Where(item => item.Selected).Select(item => item.Route.ObjectID).FirstOrDefault();
			if (routeId != null)
			{
				mPlatformService.ShowNetworkIndicator();
				if(!mProgressService.ShowProgress())
					return;

				try{
					var rs = await mApiService.SignInRoute(routeId);
					// Only a successful sign-in changes state. Otherwise the popup stays open and
					// only the indicators are hidden below.
					if (rs != null && rs.IsSignInOutRouteSuccessful)
					{
						mUserInfo.IsSignedOnRoute = true;
						mUserInfo.RouteId = routeId;
						// Uses the same selected item that supplied routeId.
						mUserInfo.Route = Routes.First(item => item.Selected).Route;

						// The menu flags match the with-route case in LoadData: sign-out shown,
						// and switch only when on duty.
						MenuVm.HasSwitchRouteBtn = (mUserInfo.IsSignedOnDuty == 1);
						MenuVm.HasSignOutRouteBtn = true;
						MenuVm.HasSignInRouteBtn = false;

						MenuVm.Email = mUserInfo.Route.ObjectName;
						CrossSettings.Current.AddOrUpdateValue("KUserData", JsonConvert.SerializeObject(mUserInfo));

						Mvx.Resolve<IMessageboxService>().ShowToast("Sign on route successfully", 1500);

						if (View != null)
						{
							View.HideSelectRoutePopup();
						}

						// After a successful sign-in, the job list opens, as it does for an
						// on-duty technician in LoadData.
						MenuVm.JobClickCommand.Execute();
					}
				}
				catch (SessionExpiredException)
				{	
					HandleSessionExpiredAsync();
				}

                // Runs after success, an unsuccessful response, or session expiry.
                mPlatformService.HideNetworkIndicator();
				mProgressService.HideProgress();
			}
			else
			{
				Mvx.Resolve<IMessageboxService>().ShowToast("Please select a route", 1500);
			}
		}

		private void InitChildVMs()
		{
			var loader = Mvx.Resolve<IMvxViewModelLoader>();

			// Loads MenuVm through the MvvmCross loader with no saved state, then gives it a
			// back-reference to this view model.
			MenuVm  = loader.LoadViewModel(new MvxViewModelRequest(typeof(MenuViewModel)), null) as MenuViewModel;

			MenuVm.ParentVm = this;
		}

		private UserInfo LoadUser()
		{
			// Returns null for a missing or empty setting instead of deserializing it.
			var data = CrossSettings.Current.GetValueOrDefault("KUserData", string.Empty);
			if (!string.IsNullOrEmpty(data))
			{
				return JsonConvert.DeserializeObject<UserInfo>(data);
			}

			return null;
		}

		private List<Code> HandleCodeTask(Task<BaseListResponse<Code>> task)
		{
			// After Task.WhenAll in LoadData, each task passed here has completed. A null response
			// or a null list gives an empty list.
			if (task.IsCompleted)
			{
				var rs = task.Result;
				if(rs != null && rs.List != null)
				{
					// Null entries are dropped; for example, a list [a, null, b] yields [a, b].
					return rs.List.Where(item => item != null).ToList();
				}
			}

			return new List<Code>();
		}

		public async void UpdateLocation(double lat, double lng)
		{
			// Stores the position on us rounded to five decimals, even when offline; for example,
			// 10.1234567 becomes 10.12346. The upload below sends the unrounded values.
			us.LocationLat = System.Math.Round(lat, 5);
			us.LocationLng = System.Math.Round(lng, 5);

			if (!CrossConnectivity.Current.IsConnected)
				return;

			try
			{
				// The user is reread from KUserData on each call, replacing mUserInfo, and only
				// WORKTECHNICIAN users upload a location.
				mUserInfo = JsonConvert.DeserializeObject<UserInfo>(CrossSettings.Current.GetValueOrDefault("KUserData", ""));
				if (mUserInfo != null && mUserInfo.UserRoles != null)
				{
					if(mUserInfo.UserRoles.Any(item => item.RoleCode.Equals("WORKTECHNICIAN")))
					{
						var rs = await mApiService.UpdateTechnicianLocation(lat, lng);
						// A Status of 1 is only traced; any other response is ignored.
						if(rs != null && rs.Status == 1)
						{
							MvxTrace.Trace("Uploaded location");
						}
					}
				}
			}
			catch (SessionExpiredException)
			{	
				HandleSessionExpiredAsync();
			}
		}
		
		public void BackToLogin()
		{
			mNavigationService.Navigate<LoginViewModel>();
		}
		
		public void Reload()
		{
			mNavigationService.Navigate<MainViewModel>();
		}	
	}
}
