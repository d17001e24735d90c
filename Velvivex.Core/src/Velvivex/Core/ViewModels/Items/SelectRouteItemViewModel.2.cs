/*
 * Wraps one Route as a selectable list row. Assigning Route copies its name and object number into
 * Name and ObjectNumber, or sets both to "--" when the route is null, and Selected holds the row's
 * selection state apart from the route.
 */
using velvivex.core.Helpers;
using velvivex.core.Models;

namespace velvivex.core.ViewModels.Items
{
    public class SelectRouteItemViewModel : BaseItemViewModel
    {
        #region Backing Fields
        private Route mRoutes;
        private string mName;
        private string mObjectNumber;
        private bool mSelected;
        #endregion

        #region Constructors
        public SelectRouteItemViewModel(Route route)
        {
            Route = route;
        }
        #endregion

        #region Properties 

        public Route Route
        {
            get
            {
                return mRoutes;
            }
            set
            {
                mRoutes = value;
                // A route with a null ObjectName or ObjectNumber passes that null through; only a
                // missing route gives "--".
                if(value != null)
                {
                    Name = value.ObjectName;
                    ObjectNumber = value.ObjectNumber;
                }
                else
                {
                    Name = "--";
                    ObjectNumber = "--";
                }
                RaisePropertyChanged(() => Route);
            }
        }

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

        public string ObjectNumber
        {
            get
            {
                return mObjectNumber;
            }
            set
            {
                mObjectNumber = value;
                RaisePropertyChanged(() => ObjectNumber);
            }
        }

        /// <summary>
        /// Selected is not derived from Route and is not reset when Route changes, so a reassigned
        /// row keeps its selection.
        /// </summary>
        public bool Selected
        {
            get
            {
                return mSelected;
            }
            set
            {
                mSelected = value;
                RaisePropertyChanged(() => Selected);
            }
        }
        #endregion
    }
}
