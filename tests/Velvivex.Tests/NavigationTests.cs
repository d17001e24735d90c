/*
 * Checks that the splash view model, on an expired session, wipes the stored user data and shows
 * login through a custom presentation that clears the stack.
 */
using System.Threading.Tasks;
using MvvmCross;
using MvvmCross.ViewModels;
using Velvivex.Core.Helpers;
using Velvivex.Core.Navigation;
using Velvivex.Core.ViewModels;
using Xunit;

namespace Velvivex.Tests
{
    public class NavigationTests
    {
        [Fact]
        public async Task Expired_session_clears_the_stored_user_and_shows_login_over_a_cleared_stack()
        {
            var app = new CoreApp();
            // User data is planted first so the test can see it cleared back to the empty default.
            Settings.Set("KUserData", "{\"Status\":1}");
            var splash = Mvx.IoCProvider.IoCConstruct<SplashViewModel>();

            await splash.HandleSessionExpiredAsync();

            Assert.Equal("", Settings.Get("KUserData", ""));
            // Exactly one request is expected: the login instance, with options naming Main as
            // parent, clearing the stack and animated.
            var request = Assert.IsType<MvxViewModelInstanceRequest>(Assert.Single(app.Shown));
            Assert.IsType<LoginViewModel>(request.ViewModelInstance);
            Assert.True(request.PresentationValues.ContainsKey(PresentationBundleFlagKeys.CustomPresentation));
            var options = request.PresentationValues.PresentationOptions();
            Assert.Equal(PresentationOption.ClearStackAndShow, options.Option);
            Assert.Equal(typeof(MainViewModel), options.ParentViewModel);
            Assert.True(options.Animated);
        }
    }
}
