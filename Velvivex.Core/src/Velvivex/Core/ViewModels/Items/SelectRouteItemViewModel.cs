/*
 * Wraps one Route as a selectable list row: the Route setter copies its name and number into
 * bindable properties, and Selected holds the row's pick state. Selected is separate from Route,
 * so replacing the route leaves the selection flag as it was.
 */
using Velvivex.Core.Models;

namespace Velvivex.Core.ViewModels.Items
{
    public class SelectRouteItemViewModel : BaseItemViewModel
    {
        /// <summary>
        /// Holds the single route behind this row, despite the plural field name.
        /// </summary>
        private Route mRoutes;
        public SelectRouteItemViewModel(Route route)
        {
            Route = route;
        }

        public Route Route
        {
            get { return mRoutes; }
            set
            {
                mRoutes = value;
                // A null route shows "--" for both fields. Otherwise the values are copied with no
                // fallback, so null names or numbers pass through.
                if (value != null)
                {
                    Name = value.ObjectName;
                    ObjectNumber = value.ObjectNumber;
                }
                else
                {
                    Name = "--";
                    ObjectNumber = "--";
                }
                RaisePropertyChanged("Route");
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

        private string mObjectNumber;
        public string ObjectNumber
        {
            get { return mObjectNumber; }
            set
            {
                mObjectNumber = value;
                RaisePropertyChanged("ObjectNumber");
            }
        }

        private bool mSelected;

        /// <summary>
        /// Selection flag for this row. No code here clears it or ties it to other rows.
        /// </summary>
        public bool Selected
        {
            get { return mSelected; }
            set
            {
                mSelected = value;
                RaisePropertyChanged("Selected");
            }
        }
    }
}
