/*
 * Each test resolves the app's view models and its IApiService from the global MvvmCross
 * container, which the CoreApp field fills and registers the real ApiService into. Login tests run
 * the login command, wait on the progress recorder and then check stored settings, recorded
 * navigations and toasts. The other tests sign in through CoreApp.SignIn, which writes KUserData
 * directly, and then call the API themselves. Because the container is global, the assembly turns
 * off parallel test runs.
 */
using System.Threading.Tasks;
using MvvmCross;
using MvvmCross.ViewModels;
using Newtonsoft.Json;
using Velvivex.Core.Exceptions;
using Velvivex.Core.Helpers;
using Velvivex.Core.Models;
using Velvivex.Core.Services;
using Velvivex.Core.ViewModels;
using Xunit;

namespace Velvivex.Tests
{
    /// <summary>The core's own ApiService against the API server stand-in (see TestServer).</summary>
    public class ApiServiceTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test sets MvvmCross up again with a
        /// fresh data folder and empty recorders.
        /// </summary>
        private readonly CoreApp mApp = new CoreApp(new ApiService());
        /// <summary>
        /// Resolved on every use, so it is always the service registered by the latest setup.
        /// </summary>
        private IApiService Api => Mvx.IoCProvider.Resolve<IApiService>();

        [Fact]
        public async Task Login_stores_the_session_that_a_later_authenticated_call_carries()
        {
            // IoCConstruct injects the recording message box and progress services and the
            // registered API into the view model.
            var login = Mvx.IoCProvider.IoCConstruct<LoginViewModel>();
            login.UserName = "new1";
            login.Password = "welcome1";

            login.LoginClickCommand.Execute();
            // Execute returns before the async login ends; ProgressDone polls until two progress
            // calls (show, hide) are recorded, for at most 500 × 20 ms = 10 s, and does not fail
            // on timeout.
            await mApp.ProgressDone();

            var user = JsonConvert.DeserializeObject<UserInfo>(Settings.Get("KUserData", ""));
            Assert.False(string.IsNullOrEmpty(user.SessionToken));
            Assert.IsType<ChangePasswordViewModel>(((MvxViewModelInstanceRequest)Assert.Single(mApp.Shown)).ViewModelInstance);
            // GetCode needs a session, so a non-empty list shows that the stored token is sent and
            // accepted.
            Assert.NotEmpty((await Api.GetCode("TypeOfWork")).List);
        }

        [Fact]
        public async Task Login_with_a_wrong_password_shows_the_server_message_and_stores_nothing()
        {
            var login = Mvx.IoCProvider.IoCConstruct<LoginViewModel>();
            login.UserName = "tech1";
            login.Password = "wrong";

            login.LoginClickCommand.Execute();
            await mApp.ProgressDone();

            Assert.Equal("Invalid user name or password", Assert.Single(mApp.Toasts));
            Assert.Equal("", Settings.Get("KUserData", ""));
            Assert.Empty(mApp.Shown);
        }

        [Fact]
        public async Task A_list_pages_by_number_and_size_with_a_true_page_count()
        {
            await mApp.SignIn("sup1", "sup1pass");

            // A page size of 100 is taken to hold every claim, so this count is the total; with
            // page size 1, TotalPage must equal it (for example, 3 claims give 3 pages).
            var all = await Api.GetClaims(null, null, null, null, 1, 100);
            var first = await Api.GetClaims(null, null, null, null, 1, 1);
            var second = await Api.GetClaims(null, null, null, null, 2, 1);

            Assert.Equal(all.List.Count, first.TotalPage);
            Assert.NotEqual(Assert.Single(first.List).ObjectID, Assert.Single(second.List).ObjectID);
        }

        [Fact]
        public async Task A_job_action_moves_the_status_a_later_read_shows_and_only_for_a_role_allowed_it()
        {
            const string job = "10000000-0000-4000-8000-000000000106";
            await mApp.SignIn("tech1", "tech1pass");
            // A refused action answers null and shows a message box whose second argument is the
            // server's message.
            Assert.Null(await Api.SubmitJobAction(job, "ManagerApprove"));
            Assert.Contains(mApp.Messagebox.Calls, c => c.Name == "Show" && (string)c.Args[1] == "You are not allowed to do this action");
            Assert.Equal("PendingManagerApproval", (await Api.GetJob(job)).CurrentActivity.CurrentActivityCode);

            // SignIn overwrites KUserData, so later calls carry sup1's session instead of tech1's.
            await mApp.SignIn("sup1", "sup1pass");
            await Api.SubmitJobAction(job, "ManagerApprove");

            Assert.Equal("PendingAssignment", (await Api.GetJob(job)).CurrentActivity.CurrentActivityCode);
        }

        [Fact]
        public async Task An_authenticated_call_with_a_session_the_server_ended_raises_session_expired()
        {
            await mApp.SignIn("tech2", "tech2pass");
            // Status 1 is the expected answer to the logout; the following GetCode must throw
            // SessionExpiredException instead of returning data.
            Assert.Equal(1, (await Api.Logout()).Status);

            await Assert.ThrowsAsync<SessionExpiredException>(() => Api.GetCode("TypeOfWork"));
        }
    }
}
