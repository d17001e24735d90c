/*
 * Wraps one Technician as a list row under TechniciansViewModel, showing its name and letting the
 * user remove it from the current job. A delete asks for confirmation, checks connectivity, calls
 * the API, then reloads the parent and rebuilds its JobTechnicians list from the job the server
 * returns. The row reaches the job through ParentVm.ParentVm, so both parent levels must be set
 * before a delete runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using velvivex.core.Exceptions;
using velvivex.core.Models;
using velvivex.core.Services;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using Plugin.Connectivity;

namespace velvivex.core.ViewModels.Items
{
    #region TechnicianItemViewModel

    public class TechnicianItemViewModel : BaseItemViewModel
    {
        private Technician mTechnician;
        private string mName;

        public TechnicianItemViewModel(TechniciansViewModel viewModel, Technician technician)
        {
            ParentVm = viewModel;
            Technician = technician;
        }

        public TechniciansViewModel ParentVm { get; set; }

        /// <summary>
        /// Setting the model also refreshes Name, so a null technician and a technician with no
        /// name both display "--".
        /// </summary>
        public Technician Technician
        {
            get { return mTechnician; }
            set
            {
                mTechnician = value;
                if (value != null)
                {
				    this.Name = value.TechnicianName ?? "--";
                }
                else
                    this.Name = "--";
                RaisePropertyChanged("Technician");
            }
        }

        public string Name
        {
            get { return mName; }
            set
            {
                mName = value;
                RaisePropertyChanged("Name");
            }
        }

        private MvxCommand mDeleteClickCommand;

        public MvxCommand DeleteClickCommand
        {
            // The command is created on first access and cached, so bindings always get the same
            // instance.
            get { return mDeleteClickCommand ?? (mDeleteClickCommand = new MvxCommand(DeleteClick)); }
        }

        private void DeleteClick()
        {
			// While the parent reports the job as not editable, a toast explains why and no
			// confirmation dialog opens.
			if (!ParentVm.IsEditable)
			{
                Mvx.Resolve<IMessageboxService>().ShowToast("You can't delete the technician in this job state");
				return;
			}
            // The "No" handler is empty; only the "Yes" handler runs the async delete.
            Mvx.Resolve<IMessageboxService>().ShowOptions("Delete Technician",
                "Are you sure you want to delete this technician?", "No", () =>
                {
                }, "Yes", async () =>
                {
					// Connectivity is checked inside the Yes handler, so an offline user still
					// sees the dialog before the toast.
					if (!CrossConnectivity.Current.IsConnected)
					{
						Mvx.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.");
						return;
					}
                    // Both indicators are hidden in the finally block, so they clear on success,
                    // on a null result, on session expiry and on any other exception.
                    Mvx.Resolve<IPlatformService>().ShowNetworkIndicator();
                    Mvx.Resolve<IProgressService>().ShowProgress();
                    try
                    {
                        var rs = await Mvx.Resolve<IApiService>().DeleteTechnicianInJob(ParentVm.ParentVm.Job.ObjectID, Technician.TechnicianID);
                        // When the API returns null, no toast is shown and the list is left as it
                        // was.
                        if (rs != null)
                        {
                            Mvx.Resolve<IMessageboxService>().ShowToast("Deleted!");

                            // Reload Data
                            await ParentVm.GetDataAsync(false);

                            List<Technician> arrTechnicians = rs.Technicians;
                            // The list is cleared before the null check, so a response without
                            // Technicians leaves it empty and keeps the old Job on the
                            // grandparent.
                            ParentVm.JobTechnicians.Clear();
                            if(arrTechnicians != null)
                            {
                                ParentVm.ParentVm.Job = rs;
                                // Each returned technician gets a fresh row bound to the same
                                // parent.
                                ParentVm.JobTechnicians.AddRange(arrTechnicians.Select((item) => new TechnicianItemViewModel(ParentVm, item)));
                            }
                        }
                    }
                    catch (SessionExpiredException)
                    {
                        // Session expiry is handed to the parent; the finally block still hides
                        // the indicators.
                        ParentVm.HandleSessionExpiredAsync();
                    }
                    finally
                    {
                        Mvx.Resolve<IPlatformService>().HideNetworkIndicator();
                        Mvx.Resolve<IProgressService>().HideProgress();
                    }
                }, true);
        }
    }

    #endregion
}
