/*
 * Lets callers navigate with MvvmCross while passing presentation settings: the Navigate
 * extensions turn a PresentationData into an IMvxBundle and hand it to the navigation service.
 * PresentationData holds the settings with their defaults and writes them as string entries, which
 * PresentationOptionsExtensions.PresentationOptions reads back into a new PresentationData.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Velvivex.Core.ViewModels;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;

namespace Velvivex.Core.Navigation
{
    public static class CustomMvxNavigationExtensions
    {
        public static Task Navigate<TViewModel>(this IMvxNavigationService navigationService, PresentationData options) where TViewModel : BaseViewModel
        {
            return navigationService.Navigate<TViewModel>(options.CreatePresentationBundle());
        }

        /// <summary>
        /// Overload for view models that take a parameter; the parameter goes to MvvmCross
        /// unchanged beside the bundle.
        /// </summary>
        public static Task Navigate<TViewModel, TParameter>(this IMvxNavigationService navigationService, TParameter param, PresentationData options) where TViewModel : IMvxViewModel<TParameter> where TParameter : class
        {
            return navigationService.Navigate<TViewModel, TParameter>(param, options.CreatePresentationBundle());
        }
    }

    public class PresentationData
    {
        /// <summary>
        /// Option starts as Default and Animated as true; TabbarOption and TabbarIndex keep their
        /// zero defaults.
        /// </summary>
        public PresentationData()
        {
            Option = PresentationOption.Default;
            Animated = true;
        }

        public PresentationOption Option { get; set; }
        public bool Animated { get; set; }
        public PresentationTabSubOption TabbarOption { get; set; }
        public Type ParentViewModel { get; set; }
        public int TabbarIndex { get; set; }

        /// <summary>
        /// Every value is written as text: enums by their integer, Animated by bool.ToString as
        /// "True" or "False", which bool.TryParse accepts on the way back.
        /// </summary>
        public IMvxBundle CreatePresentationBundle()
        {
            // ParentViewModel is optional; its key is left out of the bundle when it is null.
            var values = new Dictionary<string, string> {
                { "CUSTOM_PRESENTATION", "" },
                { "PresentationOption", ((int)this.Option).ToString() },
                { "Animated", this.Animated.ToString() },
                { "TabbarOption", ((int)this.TabbarOption).ToString() },
                { "TabbarIndex", this.TabbarIndex.ToString() }
            };
            // Type.ToString gives the namespace-qualified name without the assembly, and that is
            // the text later handed to Type.GetType when the bundle is read.
            if (this.ParentViewModel != null)
                values.Add("ParentViewModel", this.ParentViewModel.ToString());
            return new MvxBundle(values);
        }
    }
}
