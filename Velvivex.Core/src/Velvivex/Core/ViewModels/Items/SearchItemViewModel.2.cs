/*
 * Wraps one SearchedTechnician for a search result list and exposes only its full name as Name,
 * which shows "--" when no technician is given.
 */
using velvivex.core.Models;

namespace velvivex.core.ViewModels.Items
{
    public class SearchItemViewModel : BaseItemViewModel
    {
        #region Backing Fields
        private SearchedTechnician mTechnician;
        private string mName;
        #endregion

        #region Constructors
        public SearchItemViewModel(SearchedTechnician technician)
        {
            Technician = technician;
        }
        #endregion

        #region Properties
        public SearchedTechnician Technician
        {
            get
            {
                return mTechnician;
            }
            set
            {
                mTechnician = value;
                // Name is set before the Technician notification; a technician with a null
                // TechnicianFullName shows null, not "--".
                if (value != null)
                {
                    Name = value.TechnicianFullName;
                }
                else
                {
                    Name = "--";
                }
                RaisePropertyChanged(() => Technician);
            }
        }

        /// <summary>
        /// Name can also be set directly, which leaves Technician unchanged.
        /// </summary>
        public string Name
        {
            get
            {
                return mName;
            }
            set
            {
                mName = value;
                RaisePropertyChanged(() => Name);
            }
        }
        #endregion
    }
}
