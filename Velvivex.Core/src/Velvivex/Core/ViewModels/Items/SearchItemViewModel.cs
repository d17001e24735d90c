/*
 * Wraps one SearchedTechnician as a search result row, exposing only its full name for binding.
 * Setting Technician, including through the constructor, refreshes Name and then raises change
 * notification.
 */
using Velvivex.Core.Models;

namespace Velvivex.Core.ViewModels.Items
{
    public class SearchItemViewModel : BaseItemViewModel
    {
        private SearchedTechnician mTechnician;

        public SearchItemViewModel(SearchedTechnician technician)
        {
            Technician = technician;
        }

        public SearchedTechnician Technician
        {
            get { return mTechnician; }
            set
            {
                mTechnician = value;
                if (value != null)
                {
                    // The full name is copied without a fallback, so null stays null. Only a
                    // missing technician gives "--".
                    Name = value.TechnicianFullName;
                }
                else
                {
                    Name = "--";
                }
                RaisePropertyChanged("Technician");
            }
        }

        /// <summary>
        /// Display name derived from Technician by its setter.
        /// </summary>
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
    }
}
