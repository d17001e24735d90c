/*
 * Drives the app through its launcher, location permission prompt, login, browser sign-in,
 * password reset and forced password change by sending text commands and matching the returned
 * screen text for screen names, toasts, alerts, intents and field values. Each test creates and
 * disposes its own app, while all share the one test server, whose store keeps what earlier tests
 * changed. The last two tests also call the server over HTTP to check what the app's flow left
 * behind.
 */
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using Velvivex.Core.Infrastructure.Auth;
using Xunit;

namespace Velvivex.Tests
{
    /// <summary>The app from its launcher on the device, against the test server.</summary>
    public class StartAndLoginTests
    {
        [Fact]
        public void Start_asks_for_location_and_a_grant_leads_through_the_splash_to_login()
        {
            using var app = new AppOnDevice();
            // Right after start, the screen shows the location permission request.
            Assert.Contains("PERMISSION: android.permission.ACCESS_FINE_LOCATION", app.Screen);

            Assert.Contains("SCREEN: LoginView", app.Send("perm grant"));
        }

        [Fact]
        public void Start_with_location_denied_opens_the_app_settings()
        {
            using var app = new AppOnDevice();

            // Denying location leads to this app's own settings page instead of on to login.
            Assert.Contains("INTENT: android.settings.APPLICATION_DETAILS_SETTINGS package:com.ixterio.simplicity.velvivex.live", app.Send("perm deny"));
        }

        [Fact]
        public void Login_with_the_password_shown_and_the_keyboard_done_reaches_main()
        {
            using var app = new AppOnDevice();
            app.Send("perm grant", "type login_user_text tech1", "type login_password_text tech1pass");

            // Showing the password puts its plain text in the screen dump, proving the typed value
            // landed in the field.
            Assert.Contains("login_password_text EditText \"tech1pass\"", app.Send("tap login_show_password"));
            // The keyboard's done action on the password field submits the login as well.
            Assert.Contains("SCREEN: MainView", app.Send("ime login_password_text done"));
        }

        [Fact]
        public void Login_refuses_an_empty_password_and_a_lost_network()
        {
            using var app = new AppOnDevice();

            Assert.Contains("TOAST: Please enter password", app.LogIn("tech1", ""));
            // With the password filled, turning the network off makes the failure come from
            // connectivity, not from input checks.
            var screen = app.Send("type login_password_text tech1pass", "network off", "tap login_button_login");
            Assert.Contains("TOAST: Cannot connect internet.", screen);
            // A failed login keeps the user on the login view.
            Assert.Contains("SCREEN: LoginView", screen);
        }

        [Fact]
        public void Restart_after_a_login_goes_straight_to_main()
        {
            using var app = new AppOnDevice();
            app.LogIn("tech2", "tech2pass");

            // The saved session survives the restart, so login is skipped.
            Assert.Contains("SCREEN: MainView", app.Restart());
        }

        [Fact]
        public async Task Browser_sign_in_redirect_fills_the_user_name_with_the_account_email()
        {
            using var app = new AppOnDevice();
            app.Send("perm grant");
            // A sign-in begun on this phone (its state kept in the app's secure storage), answered by the provider.
            var begun = await new OidcHelper(OidcOptions.Create("tech1")).GetAuthorizationEndpointUrlAsync();
            // Redirects are not followed, so the provider's answer stays in the Location header.
            using var browser = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false });
            var redirect = (await browser.GetAsync(begun)).Headers.Location;

            Assert.Contains("login_user_text EditText \"alan.tan@velvivex.test\"", app.Send("open " + redirect));
        }

        [Fact]
        public void Forgotten_password_shows_the_messages_and_the_server_answer()
        {
            using var app = new AppOnDevice();
            app.Send("perm grant", "tap login_forget_password");

            Assert.Contains("TOAST: 'Email' must not be empty.", app.Send("tap btnSend"));
            // An unregistered address brings a server error alert, which the next step dismisses
            // with OK.
            Assert.Contains("ALERT: Error: This email is not registered", app.Send("type etEmail nobody", "tap btnSend"));
            var screen = app.Send("button OK", "type etEmail bella.lim@velvivex.test", "ime etEmail send");
            Assert.Contains("TOAST: Reset Password email has been sent", screen);
            Assert.Contains("SCREEN: LoginView", screen);
        }

        [Fact]
        public async Task Must_change_password_leads_to_change_password_then_main_with_the_new_password_stored()
        {
            using var app = new AppOnDevice();

            Assert.Contains("SCREEN: ChangePasswordView", app.LogIn("new2", "welcome2"));
            // The initial password must not be kept in the stored preferences.
            Assert.DoesNotContain("welcome2", System.IO.File.ReadAllText(System.IO.Path.Combine(app.DataDir, "preferences.json")));
            Assert.Contains("TOAST: Re-Type New Password isn't match", app.Send("type etNewPassword fresh1", "type etRetypePassword fresh2", "tap btnSend"));
            Assert.Contains("SCREEN: MainView", app.Send("type etRetypePassword fresh1", "ime etRetypePassword send"));

            using var http = new HttpClient();
            // Logging on with the new password confirms the server no longer demands a change.
            var answer = await http.PostAsJsonAsync(TestServer.ApiRoot + "/session/logon", new { UserName = "new2", Password = "fresh1" });
            Assert.Contains("\"IsNeedToChangePwd\":false", await answer.Content.ReadAsStringAsync());
        }
    }
}
