/*
 * Wraps one Technician assigned to a job as a row inside TechniciansViewModel, showing the
 * technician's name and offering a delete command. The delete path checks the parent's IsEditable
 * flag, asks for confirmation, checks connectivity, and calls the API to remove the technician
 * from the job. It then reloads the parent's data and rebuilds its JobTechnicians list from the
 * returned job. The row reaches the owning job through ParentVm.ParentVm.Job, so both parent links
 * must be set before the command runs.
 */
using System;
using System.Linq;
using Velvivex.Core.Models;
using Velvivex.Core.Services;
using MvvmCross;
using MvvmCross.Commands;

namespace Velvivex.Core.ViewModels.Items
{
    public class TechnicianItemViewModel : BaseItemViewModel
    {
        /// <summary>
        /// Owning list view model, used for the editable check, the reload, and the technician list
        /// that the delete rebuilds.
        /// </summary>
        public TechniciansViewModel ParentVm { get; set; }
        private Technician mTechnician;

        public TechnicianItemViewModel(TechniciansViewModel viewModel, Technician technician)
        {
            ParentVm = viewModel;
            Technician = technician;
        }

        public Technician Technician
        {
            get { return mTechnician; }
            set
            {
                mTechnician = value;
                if (value != null)
                {
                    // A missing technician or a null name both show as "--".
                    Name = value.TechnicianName ?? "--";
                }
                else
                {
                    Name = "--";
                }
                RaisePropertyChanged("Technician");
            }
        }

        private string mName;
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
        /// <summary>
        /// Created on first access and then reused for later bindings.
        /// </summary>
        public MvxCommand DeleteClickCommand => mDeleteClickCommand ??
        (mDeleteClickCommand = new MvxCommand(DeleteClick));
        private void DeleteClick()
        {
            // Blocks deletion when the parent marks the job as not editable, showing a 1500 ms
            // toast and returning before any prompt.
            if (!ParentVm.IsEditable)
            {
                var msgS = Mvx.IoCProvider.Resolve<IMessageboxService>();
                msgS.ShowToast("You can't delete the technician in this job state", 1500);
                return;
            }
            Mvx.IoCProvider.Resolve<IMessageboxService>()
                .ShowOptions(
                title: "Delete Technician",
                message: "Are you sure you want to delete this technician?",
                negativeButtonText: "No",
                negativeButtonAction: () => { },
                positiveButtonText: "Yes",
                positiveButtonAction: async () =>
                {
                    // Stops early without a connection, before any progress UI is shown, so there
                    // is nothing to hide.
                    if (!Helpers.NetworkConnectivity.HasInternetAccess)
                    {
                        Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
                        return;
                    }
                    Mvx.IoCProvider.Resolve<IPlatformService>().ShowNetworkIndicator();
                    Mvx.IoCProvider.Resolve<IProgressService>().ShowProgress();
                    try
                    {
                        // The job ID comes from the grandparent view model and the technician ID
                        // from this row's Technician.
                        var result = await Mvx.IoCProvider.Resolve<IApiService>().DeleteTechnicianInJob(ParentVm.ParentVm.Job.ObjectID, Technician.TechnicianID);
                        // A null result shows nothing and changes no list. The finally block still
                        // hides the indicators.
                        if (result != null)
                        {
                            Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Deleted!", 1500);
                            // The parent reload is awaited first. After that, the technician list
                            // is cleared and refilled from the delete response, not from the
                            // reload.
                            await ParentVm.GetDataAsync(false);
                            var technicians = result.Technicians;
                            // The list is cleared even when the response has no technicians. In
                            // that case the grandparent's Job is left unchanged.
                            ParentVm.JobTechnicians.Clear();
                            if (technicians != null)
                            {
                                ParentVm.ParentVm.Job = result;
                                // Each rebuilt row gets the same parent, so its own delete command
                                // works in the same way.
                                ParentVm.JobTechnicians.AddRange(technicians.Select(item => new TechnicianItemViewModel(ParentVm, item)));
                            }
                        }
                    }
                    catch (Exceptions.SessionExpiredException)
                    {
                        // An expired session is handed to the parent. Other exceptions are not
                        // caught here.
                        ParentVm.HandleSessionExpiredAsync();
                    }
                    finally
                    {
                        // Runs on success, on a null result, and on exceptions, so the indicators
                        // shown above are always hidden once the call ends.
                        Mvx.IoCProvider.Resolve<IPlatformService>().HideNetworkIndicator();
                        Mvx.IoCProvider.Resolve<IProgressService>().HideProgress();
                    }
                }, cancellable: true);
        }
    }
}
