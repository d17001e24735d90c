/*
 * Drives the app on a device against the shared test server as seeded users, covering the Main
 * screen, duty and route, the three lists, location, app lifecycle and push token. Each step's
 * result is checked in the screen text that Send returns, then confirmed in the server's store or
 * through its API. The store keeps changes between tests, so each test resets or creates what it
 * asserts on and deletes what it creates.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using ApiServer;
using Xunit;
using static Velvivex.Tests.TestServer;

namespace Velvivex.Tests
{
    /// <summary>The Main screen, its menu, duty and route, the three lists, location, app state and push token, on the device.</summary>
    public class MainAndListsTests
    {
        /// <summary>
        /// Finds a seeded user's record in the server store by login name; First throws if no user
        /// has that login.
        /// </summary>
        static JsonObject User(string login) => Server.Users.First(u => Store.S(u, "LoginName") == login);

        [Fact]
        public void A_technician_picks_a_route_signs_on_and_off_duty_signs_out_of_the_route_and_logs_out()
        {
            // tech1 starts off duty and off any route, whatever an earlier test left.
            (User("tech1")["IsSignedOnDuty"], User("tech1")["RouteID"]) = (0, null);
            using var app = new AppOnDevice();
            var main = app.LogIn("tech1", "tech1pass");
            // Off duty, the alarm button offers to sign on, and a technician has no scan button.
            Assert.Contains("main_container_alarm_button TextView \"SIGN ON DUTY\"", main);
            Assert.DoesNotContain("main_container_scan_button", main);

            // Signing on duty first asks for a route; choosing list item 1 and Done stores both
            // duty and route r-east on the server.
            Assert.Contains("DIALOG: SelectRouteDialog", app.Send("tap main_container_alarm_button"));
            Assert.Contains("TOAST: Sign on route successfully", app.Send("item lvRoutes 1", "tap btn_done"));
            Assert.Equal((1, "r-east"), (Store.I(User("tech1"), "IsSignedOnDuty"), Store.S(User("tech1"), "RouteID")));

            // Tapping the same button while on duty raises an alert that the shift hasn't ended;
            // Yes moves on to a claim screen and clears duty, but the route stays.
            Assert.Contains("ALERT: Your shift has not ended yet", app.Send("tap btnMenu", "tap main_container_alarm_button"));
            Assert.Contains("SCREEN: CreateClaimView", app.Send("button Yes"));
            Assert.Equal(0, Store.I(User("tech1"), "IsSignedOnDuty"));

            // Signing out of the route clears RouteID. Finishing then logs out, and the restart
            // still lands on login, so the logout outlasts a restart.
            Assert.Contains("TOAST: Sign out route successfully", app.Send("back", "tap btnMenu", "tap main_container_arrow_button"));
            Assert.Null(Store.S(User("tech1"), "RouteID"));
            Assert.Contains("SCREEN: LoginView", app.Send("tap btnMenu", "tap main_container_finish_button"));
            Assert.Contains("SCREEN: LoginView", app.Restart());
        }

        [Fact]
        public void The_menu_gives_a_supervisor_the_map_and_summary_and_no_duty_or_route()
        {
            using var app = new AppOnDevice();
            var main = app.LogIn("sup1", "sup1pass");

            Assert.Contains("tv_title TextView \"MAP\"", main);
            Assert.Contains("main_container_scan_button TextView \"Map\"", main);
            Assert.Contains("main_container_summary_button", main);
            Assert.DoesNotContain("main_container_alarm_button", main);
            Assert.DoesNotContain("main_container_route_button", main);
        }

        [Fact]
        public async Task My_jobs_page_at_the_end_until_the_last_page_search_refresh_and_open_a_job()
        {
            using var http = await Api("tech2", "tech2pass");
            // Eleven more jobs for tech2 push My Jobs past one page of 10, so paging is exercised.
            var created = new JsonObject[11];
            for (int i = 0; i < created.Length; i++)
                created[i] = await (await http.PostAsJsonAsync("job", new { RouteID = "r-east", EquipmentID = "e-310a", TypeOfWorkID = "tow-repair", TypeOfServiceID = "tos-cb", WorkDescription = "Paging " + i }))
                    .Content.ReadFromJsonAsync<JsonObject>();
            try
            {
                // A page size of 100 fetches every job of tech2 at once; this count is what the
                // device list must grow to.
                var total = (await http.GetFromJsonAsync<JsonObject>("jobs?GetMyJob=true&pageSize=100"))["List"].AsArray().Count;
                using var app = new AppOnDevice();
                Assert.Contains("lvJobs MvxListView (10)", app.LogIn("tech2", "tech2pass"));
                // Dragging from y=300 to 0 at the list's end loads the next pages. A second drag
                // after the last page must keep the same count, with no extra rows.
                Assert.Contains($"lvJobs MvxListView ({total})", app.Send("draw lvJobs 0,300 0,0"));
                Assert.Contains($"lvJobs MvxListView ({total})", app.Send("draw lvJobs 0,300 0,0"));

                var number = Store.S(created[3], "ObjectNumber");
                var found = app.Send("type txtSearchBox " + number, "ime txtSearchBox search");
                Assert.Contains("lvJobs MvxListView (1)", found);
                Assert.Contains($"[0] \"{number}\"", found);
                // Clearing the search and pulling down to refresh puts the list back to its first
                // page of 10.
                Assert.Contains("lvJobs MvxListView (10)", app.Send("type txtSearchBox", "draw refreshLayout 0,0 0,300"));
                Assert.Contains("SCREEN: CreateJobView", app.Send("item lvJobs 0"));
            }
            finally
            {
                // Runs even if an assertion fails, so the created jobs don't stay in the shared
                // store.
                foreach (var job in created)
                    await http.DeleteAsync("job/" + Store.S(job, "ObjectID"));
            }
        }

        [Fact]
        public void A_supervisor_sees_the_claims_searches_them_and_opens_one()
        {
            using var app = new AppOnDevice();
            app.LogIn("sup1", "sup1pass");
            Assert.Contains("lvMasterClaimsList MvxListView", app.Send("tap btnMenu", "tap main_container_draw_button"));

            var found = app.Send("type txtKeyword DC-000203", "ime txtKeyword search");
            Assert.Contains("lvMasterClaimsList MvxListView (1)", found);
            Assert.Contains("[0] \"DC-000203\"", found);
            Assert.Contains("SCREEN: CreateClaimView", app.Send("item lvMasterClaimsList 0"));
        }

        [Fact]
        public void A_section_head_starts_on_the_OT_requests_searches_them_and_opens_one()
        {
            using var app = new AppOnDevice();
            Assert.Contains("tv_title TextView \"OT REQUEST\"", app.LogIn("head1", "head1pass"));

            var found = app.Send("type txtSearchBox OT-000302", "ime txtSearchBox search");
            Assert.Contains("lvOTRequests MvxListView (1)", found);
            // The quoted slashes stay literal whatever the current culture; a bare '/' would be
            // the culture's date separator.
            Assert.Contains($"[0] \"OT-000302\" \"Pending Approval\" \"Alan Tan\" \"{DateTime.Today.AddDays(-1):dd'/'MM'/'yyyy} 11:00\"", found);
            Assert.Contains("SCREEN: CreateOTRequestView", app.Send("item lvOTRequests 0"));
        }

        [Fact]
        public async Task A_location_of_the_device_reaches_the_servers_map_tracking()
        {
            using var app = new AppOnDevice();
            app.LogIn("tech2", "tech2pass");
            // The supervisor then reads this simulated position back through the map tracking API.
            app.Send("location 1.2345 103.5432");

            using var http = await Api("sup1", "sup1pass");
            var technicians = (await http.GetFromJsonAsync<JsonObject>("Work/getTechnicianForMapTracking"))["Technicians"].AsArray();
            var tech2 = technicians.Single(t => Store.S(t, "UserID") == Store.S(User("tech2"), "ObjectID"));
            Assert.Equal((1.2345, 103.5432), (Store.N(tech2, "Latitude"), Store.N(tech2, "Longtitude")));
        }

        [Fact]
        public void Back_on_Main_sends_the_app_to_the_background()
        {
            // The lifecycle messages go to standard error, so it is captured here and restored in
            // finally for other tests.
            var log = new StringWriter();
            var error = Console.Error;
            Console.SetError(log);
            try
            {
                using var app = new AppOnDevice();
                app.LogIn("tech2", "tech2pass");
                Assert.Contains("SCREEN: (home)", app.Send("back"));
            }
            finally
            {
                Console.SetError(error);
            }
            // Read after the device is disposed, so the log holds the whole run from start to
            // background.
            Assert.Contains("ApplicationLifecycleHandler: app went to foreground", log.ToString());
            Assert.Contains("ApplicationLifecycleHandler: app went to background", log.ToString());
        }

        [Fact]
        public void The_token_Firebase_gives_at_the_first_start_goes_with_the_next_login()
        {
            using var app = new AppOnDevice();
            app.LogIn("tech2", "tech2pass");

            // The token the app saved in its data folder must equal the PushToken that the login
            // stored for tech2.
            var token = File.ReadAllText(Path.Combine(app.DataDir, "firebase_token"));
            Assert.Equal(token, Store.S(User("tech2"), "PushToken"));
        }
    }
}
