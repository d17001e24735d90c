/*
 * Exercises a supervisor's map, equipment movement report and weekly job summary on the device.
 * Each test first posts data through the server API with the Post helper, then logs in as sup1. It
 * then looks for that data in the screen text.
 */
using System;
using System.Globalization;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.RegularExpressions;
using Xunit;

namespace Velvivex.Tests
{
    /// <summary>A supervisor's map, equipment movement report and job summary, on the device.</summary>
    public class MapAndSummaryTests
    {
        [Fact]
        public void Map_shows_where_technicians_are_opens_ones_job_and_finds_one_by_search()
        {
            // Moves tech2 to a known point so its marker can be matched by coordinates; the test
            // ends by posting a second point.
            Post("tech2", "tech2pass", "work/updatelocationoftechnician", new { LocationLat = "1.3401", LocationLong = "103.9602" });
            using var app = new AppOnDevice();

            // The marker's index in the map dump is captured so the tap that follows hits that
            // marker.
            var marker = Regex.Match(app.LogIn("sup1", "sup1pass"), @"\[(\d+)\] marker ""u-tech2"" 1\.3401,103\.9602");
            Assert.True(marker.Success);
            var popup = app.Send("item map " + marker.Groups[1].Value);
            Assert.Contains("DIALOG: MapDetailDialog", popup);
            Assert.Contains("\"Bella Lim\"", popup);
            Assert.Contains("\"WO-000103\"", popup);
            var job = app.Send("tap btn_job");
            Assert.Contains("SCREEN: CreateJobView", job);
            Assert.Contains("\"WO-000103\"", job);
            app.Send("back");
            // Searching "bel" and picking the first match should fill the search box with the name
            // and centre the camera on tech2 at zoom 13.
            var found = app.Send("tap et_search", "type search_view_text bel", "ime search_view_text search", "item lvTechnicians 0");
            Assert.Contains("et_search TextView \"Bella Lim\"", found);
            Assert.Contains("camera=1.3401,103.9602 zoom=13", found);
            Post("tech2", "tech2pass", "work/updatelocationoftechnician", new { LocationLat = "1.3691", LocationLong = "103.9496" });
        }

        [Fact]
        public void Equipment_movement_report_lists_the_callbacks_the_server_dates_by_creation()
        {
            Post("sup1", "sup1pass", "job", new
            {
                RouteID = "r-west", EquipmentID = "e-mw1", TypeOfWorkID = "tow-repair", TypeOfServiceID = "tos-cb",
                WorkDescription = "Handrail stops (movement report)", ScheduledStartDateTime = DateTime.Today.AddDays(5).ToString("yyyy-MM-dd'T'09:00:00")
            });
            using var app = new AppOnDevice();
            app.LogIn("sup1", "sup1pass");

            // With no site block unit, generating is refused; a from-date of yesterday then covers
            // the job created today.
            Assert.Contains("TOAST: Site Block Unit is required", app.Send("tap main_container_about_button", "tap emh_generate_report"));
            var report = app.Send("type emh_site_block_unit JUR-MALL", "tap emh_date_from", "date " + DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd"), "tap emh_generate_report");
            // The row is dated today, the day the job was created, not its schedule five days
            // ahead.
            Assert.Contains("[0] \"" + DateTime.Today.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture), report);
            Assert.Contains("\"Handrail stops (movement report)\"", report);
        }

        [Fact]
        public void Weekly_summary_chart_counts_the_servers_jobs_of_the_route_and_type()
        {
            Post("sup1", "sup1pass", "job", new
            {
                RouteID = "r-west", EquipmentID = "e-mw1", TypeOfWorkID = "tow-maint", TypeOfServiceID = "tos-nlt",
                WorkDescription = "No load test (summary)", ScheduledStartDateTime = DateTime.Today.ToString("yyyy-MM-dd'T'10:00:00")
            });
            using var app = new AppOnDevice();
            app.LogIn("sup1", "sup1pass");

            var chart = app.Send("tap main_container_summary_button", "tap jsv_route", "item jsv_route 2", "item spTypesOfWork 8", "item spinner_date_type 2");
            // DayOfWeek counts Sunday as 0, so (d + 6) % 7 gives the days since Monday: Sunday
            // gives 6, Wednesday (3) gives 2.
            var monday = DateTime.Today.AddDays(-(((int)DateTime.Today.DayOfWeek + 6) % 7));
            string Week(int back) => monday.AddDays(-7 * back).ToString("dd/MM", CultureInfo.InvariantCulture);
            Assert.Contains("jsv_route MvxAutoCompleteTextView \"West Route\"", chart);
            Assert.Contains("\"Weekly Job Statistics\"", chart);
            // Only the job posted today counts, in this week's column, and it has not reached a
            // final end.
            Assert.Contains($"\"Total: {Week(3)} 0, {Week(2)} 0, {Week(1)} 0, {Week(0)} 1\"", chart);
            Assert.Contains($"\"Final End: {Week(3)} 0, {Week(2)} 0, {Week(1)} 0, {Week(0)} 0\"", chart);
        }

        // One post to the test server with a session of the given user, as the app makes it.
        private static void Post(string user, string password, string path, object body)
        {
            // Each post signs in afresh and disposes of the client after the one request.
            using var http = TestServer.Api(user, password).Result;
            // Result blocks on each task, and EnsureSuccessStatusCode throws on a failed status,
            // failing the calling test.
            http.PostAsync(path, JsonContent.Create(body, options: new JsonSerializerOptions())).Result.EnsureSuccessStatusCode();
        }
    }
}
