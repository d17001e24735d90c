/*
 * Runs the OT request screens on the device as sup1 against the test server: filtering the list,
 * drafting and submitting a new request, and rejecting one created through the API. Results are
 * checked in the screen text and again in the stored OT request on the server.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using ApiServer;
using Xunit;

namespace Velvivex.Tests
{
    /// <summary>The OT request filter and the OT request screen, on the device against the test server.</summary>
    public class OtRequestTests
    {
        /// <summary>
        /// Looks up a request in the server store by its number; Single throws if none or more than
        /// one matches.
        /// </summary>
        static JsonObject OnServer(string number) =>
            TestServer.Server.OTRequests.Single(o => Store.S(o, "ObjectNumber") == number);

        // The supervisor's OT request list, from the launcher.
        static AppOnDevice SupervisorOnOtRequests()
        {
            var app = new AppOnDevice();
            app.LogIn("sup1", "sup1pass");
            // From the menu, the instruction button opens the OT request list.
            app.Send("tap btnMenu", "tap main_container_instruction_button");
            return app;
        }

        /// <summary>
        /// Builds three Send commands: tap the field, answer its date picker, then its time picker
        /// in 24-hour HH:mm, e.g. "time 18:00".
        /// </summary>
        static string[] Pick(string id, DateTime at) =>
            new[] { "tap " + id, "date " + at.ToString("yyyy-MM-dd"), "time " + at.ToString("HH:mm") };

        [Fact]
        public void Filter_by_job_type_and_status_narrows_the_list_and_reset_widens_it()
        {
            using var app = SupervisorOnOtRequests();

            // Job type 1 with status Approved leaves OT-000301 and drops the other two seeded
            // requests; reset and save bring back the draft OT-000303.
            var screen = app.Send("tap ibFilter", "item sJobTypes 1", "tap sp_status", "button Approved", "button Ok", "tap llSave");
            Assert.Contains("\"OT-000301\" \"Approved\"", screen);
            Assert.DoesNotContain("OT-000302", screen);
            Assert.DoesNotContain("OT-000303", screen);

            Assert.Contains("\"OT-000303\" \"Draft\"", app.Send("tap ibFilter", "tap btn_ot_reset", "tap llSave"));
        }

        [Fact]
        public void Supervisor_drafts_an_OT_request_for_a_searched_technician_and_submits_it()
        {
            using var app = SupervisorOnOtRequests();
            var start = DateTime.Today.AddDays(8).AddHours(18);
            // A new request with no fields filled is refused until a technician is picked.
            Assert.Contains("TOAST: Technician is required", app.Send("tap btn_new_ot_request", "tap btn_save_as_draft"));

            // Typing "bel" offers matching technicians as code and name; item 0 is the one stored
            // later as u-tech2.
            Assert.Contains("[0] \"S1002 - Bella Lim", app.Send("type et_ot_technician bel"));
            app.Send("item et_ot_technician 0");
            app.Send(Pick("tv_ot_start", start));
            // An end one hour before the start must be refused; the end that follows is five hours
            // after it.
            app.Send(Pick("tv_ot_end", start.AddHours(-1)));
            Assert.Contains("TOAST: End Date must be later than Start Date", app.Send("tap btn_save_as_draft"));
            app.Send(Pick("tv_ot_end", start.AddHours(5)));
            var screen = app.Send("item sp_jobType 1", "item sp_otType 2", "item sp_reason 1", "tap btn_save_as_draft");
            Assert.Contains("tv_ot_status TextView \"Draft\"", screen);
            // The hours of the span, from the server: 5 h less a half-hour break.
            Assert.Contains("tv_ot_hours TextView \"5\"", screen);
            Assert.Contains("tv_ot_actual TextView \"4.5\"", screen);
            // The generated number is cut from the screen text, between the number field's opening
            // quote and the next quote, to find the request on the server.
            var number = screen.Split("tv_ot_number TextView \"")[1].Split('"')[0];

            Assert.Contains("tv_ot_status TextView \"Pending Approval\"", app.Send("tap btnSubmit"));
            var stored = OnServer(number);
            Assert.Equal("PendingApproval", Store.S(stored, "_status"));
            Assert.Equal("u-tech2", Store.S(stored, "TechnicianID"));
            // The stored start must equal the picked day and time exactly, 18:00 eight days ahead.
            Assert.Equal(start, Store.D(stored, "StartDateTime"));
        }

        [Fact]
        public async Task Supervisor_rejects_a_pending_OT_request_opened_from_the_list()
        {
            var start = DateTime.Today.AddDays(9).AddHours(18);
            using var http = await TestServer.Api("sup1", "sup1pass");
            // Created through the API as already submitted for approval, so the device opens it
            // pending and can reject it.
            var response = await http.PostAsJsonAsync("otrequest", new
            {
                otJobTypeID = "otj-breakdown", technicianID = "u-tech1", otType = 1, startDateTime = start, endDateTime = start.AddHours(2),
                reasonForOTID = "otr-urgent", CurrentActivity = "SubmitForApproval", Remarks = "", isChargeableToCustomer = 0
            });
            var number = Store.S(await response.Content.ReadFromJsonAsync<JsonObject>(), "ObjectNumber");
            using var app = SupervisorOnOtRequests();

            var screen = app.Send("type txtSearchBox " + number, "ime txtSearchBox search", "item lvOTRequests 0");
            Assert.Contains("tv_ot_number TextView \"" + number + "\"", screen);
            Assert.Contains("tv_ot_status TextView \"Rejected\"", app.Send("tap btn_reject"));
            Assert.Equal("Rejected", Store.S(OnServer(number), "_status"));
        }
    }
}
