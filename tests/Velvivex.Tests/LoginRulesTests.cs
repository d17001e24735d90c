/*
 * Checks the login and forgotten-password view models directly on a CoreApp, without a device. An
 * empty field must raise its own toast, and for login no screen may be shown.
 */
using System.Linq;
using MvvmCross;
using Velvivex.Core.ViewModels;
using Xunit;

namespace Velvivex.Tests
{
    public class LoginRulesTests
    {
        [Theory]
        [InlineData("", "secret", "Please enter user name")]
        [InlineData("tech01", "", "Please enter password")]
        public void Login_with_an_empty_field_shows_its_message_and_stays(string userName, string password, string message)
        {
            var app = new CoreApp();
            var login = Mvx.IoCProvider.IoCConstruct<LoginViewModel>();
            login.UserName = userName;
            login.Password = password;

            login.LoginClickCommand.Execute();

            Assert.Equal(message, app.Toasts.Last());
            Assert.Empty(app.Shown);
        }

        [Fact]
        public void Forgotten_password_with_an_empty_email_shows_its_message()
        {
            var app = new CoreApp();
            var forgetPassword = Mvx.IoCProvider.IoCConstruct<ForgetPasswordViewModel>();
            // A single space rather than an empty string still expects the message, so whitespace
            // alone counts as no email.
            forgetPassword.Email = " ";

            forgetPassword.SendClickCommand.Execute();

            Assert.Equal("Please enter Email/Employee Code", app.Toasts.Last());
        }
    }
}
