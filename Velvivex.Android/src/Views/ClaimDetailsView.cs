/*
 * A claim-details screen that sets its layout once the view model is attached. It then adds a
 * press effect to the add-item, add-material-item and save buttons. Init relies on that layout, so
 * it runs after base.OnCreate.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Velvivex.Android.Extensions;
using Velvivex.Core.ViewModels;

namespace Velvivex.Android.Views
{
    [Activity(Theme = "@style/AppTheme", LaunchMode = LaunchMode.SingleTop, ScreenOrientation = ScreenOrientation.SensorPortrait, WindowSoftInputMode = SoftInput.StateHidden)]
    public class ClaimDetailsView : BaseView<ClaimDetailsViewModel>
    {
        public void Init()
        {
            // FindViewById only finds these buttons after SetContentView in OnViewModelSet, which
            // is why Init follows base.OnCreate.
            FindViewById<LinearLayout>(Resource.Id.btnAddItem).SetButtonEffectByFilter();
            FindViewById<LinearLayout>(Resource.Id.btnAddMaterialItem).SetButtonEffectByFilter();
            FindViewById<LinearLayout>(Resource.Id.btnSave).SetButtonEffectByFilter();
        }

        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();

            SetContentView(Resource.Layout.action_claim_details);

        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            Init();
        }
    }
}
