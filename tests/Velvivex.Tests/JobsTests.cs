using System;
using System.Linq;
using System.Text;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using ApiServer;
using SkiaSharp;
using Xunit;
using static Velvivex.Tests.TestServer;

namespace Velvivex.Tests
{
    /// <summary>The job filter, a new job, and a job worked through its workflow and tabs, on the device
    /// against the test server. The workflow tests open jobs set up in the server's store for them.</summary>
    public class JobsTests
    {
        /// <summary>
        /// The yyyy-MM-dd form is what the device's "date" command takes, and it is also the prefix
        /// of the stored ActualStartDateTime checked in the resolution test.
        /// </summary>
        static readonly string Today = DateTime.Today.ToString("yyyy-MM-dd");
        /// <summary>
        /// Single throws when no job, or more than one, carries the number, so a lookup never
        /// silently picks the wrong job.
        /// </summary>
        static JsonObject Job(string number) => Server.Jobs.Single(j => Store.S(j, "ObjectNumber") == number);

        // A job of sup1's on Lift A (North) or Lift A (East), with the given status, service and technicians.
        static string NewJob(string status, string service, bool east, params string[] techs)
        {
            // The number comes from the server's own counter, so each call gets a job distinct
            // from the seeded ones.
            var number = Server.Next("WO");
            // The east flag switches route, equipment and location together, so the job is always
            // consistent with one lift; each technician id becomes an object with a TechnicianID
            // field inside _techs.
            Server.Jobs.Add(new JsonObject
            {
                ["ObjectID"] = Server.NewId(), ["ObjectNumber"] = number, ["_status"] = status, ["_createdBy"] = "u-sup1",
                ["CreatedUser"] = "Chandra Rao", ["CreatedDateTime"] = Store.Now, ["RouteID"] = east ? "r-east" : "r-north",
                ["EquipmentID"] = east ? "e-310a" : "e-101a", ["LocationID"] = east ? "l-310" : "l-101", ["TypeOfWorkID"] = "tow-repair",
                ["TypeOfServiceID"] = service, ["Priority"] = 1, ["WorkDescription"] = "Test job", ["RequestorName"] = "Mr Test",
                ["ScheduledStartDateTime"] = Store.Now, ["ScheduledEndDateTime"] = Store.Now, ["IsStateADhocUrgent"] = 0,
                ["_techs"] = new JsonArray(techs.Select(t => (JsonNode)new JsonObject { ["TechnicianID"] = t }).ToArray())
            });
            return number;
        }

        /// <summary>
        /// Logs in as sup1, opens My Job and selects the first list row; the check fails unless the
        /// job just added is listed at index 0.
        /// </summary>
        static AppOnDevice OpenAsSupervisor(string number)
        {
            var app = new AppOnDevice();
            app.LogIn("sup1", "sup1pass");
            Assert.Contains(number, app.Send("tap main_container_my_job_button", "item lvJobs 0"));
            return app;
        }

        [Fact]
        public void Filter_by_route_equipment_types_schedule_and_status_lists_only_matching_jobs_and_reset_lists_all()
        {
            // Disposing the app deletes its data folder, so saved filters and tokens do not reach
            // the next test.
            using var app = new AppOnDevice();
            app.LogIn("sup1", "sup1pass");
            app.Send("tap main_container_my_job_button", "tap ibFilter", "item sRoute 1", "type fj_equipment li", "item fj_equipment 0",
                "item sJobTypes 1", "item sTypesOfService 1", "tap fj_schedule_start_from", "date " + Today,
                "tap fj_schedule_start_to", "date " + Today, "tap sp_status", "button Pending Execution", "button Ok");

            // Saving the filter must narrow the list to exactly one row, the seeded WO-000101,
            // with today's date shown as dd/MM/yyyy.
            var screen = app.Send("tap llSave");
            Assert.Contains("lvJobs MvxListView (1)", screen);
            Assert.Contains($"[0] \"WO-000101\" \"Pending Execution\" \"Lift door does not close on level 5\" \"{DateTime.Today:dd'/'MM'/'yyyy}\" \"TK-5001\" \"P1 - Within 1 hour\"", screen);
            Assert.DoesNotContain("lvJobs MvxListView (1)", app.Send("tap ibFilter", "tap fj_reset", "tap llSave"));
            // Reopening the filter must show the typed description again, which shows the filter
            // text is kept.
            app.Send("tap ibFilter", "type fj_description sensor", "tap llSave");
            Assert.Contains("fj_description EditText \"sensor\"", app.Send("tap ibFilter"));

            // A saved status that the server no longer lists is left out, and the others still show, after the next login.
            app.Send("tap sp_status", "button Draft", "button Cancelled", "button Ok", "tap llSave", "tap btnMenu", "tap main_container_finish_button");
            // The first OWork status is taken out of the server's shared list and put back in the
            // finally block, so a failing assertion cannot leave later tests without it.
            var statuses = Server.Statuses["OWork"].AsArray();
            var draft = statuses[0];
            statuses.RemoveAt(0);
            try
            {
                Assert.Contains("sp_status MultiSpinner (1)\n    [0]* \"Cancelled\"", app.Send("type login_user_text sup1",
                    "type login_password_text sup1pass", "tap login_button_login", "tap main_container_my_job_button", "tap ibFilter"));
            }
            finally
            {
                statuses.Insert(0, draft);
            }

            // Clearing a picked equipment's text takes it out of the filter: North's job on Lift B is listed again.
            Assert.Contains("\"WO-000102\"", app.Send("tap fj_reset", "item sRoute 1", "tap sp_status", "button Pending Assignment", "button Ok",
                "type fj_equipment li", "item fj_equipment 0", "type fj_equipment", "tap llSave"));
        }

        [Fact]
        public void A_new_job_needs_its_route_then_saves_as_a_draft_that_the_list_shows()
        {
            using var app = new AppOnDevice();
            app.LogIn("sup1", "sup1pass");
            // Tapping Create with nothing picked must stop at the route check before any other
            // field is validated.
            Assert.Contains("TOAST: Route is required", app.Send("tap main_container_my_job_button", "tap btn_new_job", "tap btnCreate"));
            var screen = app.Send("item spRoutes 1", "type jd_equipment li", "item jd_equipment 0", "item spTypesOfWork 1",
                "item spTypesOfService 2", "type jd_description Cabin light flickers", "tap jd_schedule_end", "date " + Today, "tap btnCreate");

            Assert.Contains("TOAST: Save job successfully", screen);
            // The new number is read from the details screen; if the pattern is not found, Value
            // is empty and the Job lookup below throws.
            var number = Regex.Match(screen, "CustomTextView \"(WO-\\d+)\"").Groups[1].Value;
            Assert.Contains($"[0] \"{number}\" \"Draft\" \"Cabin light flickers\"", app.Send("tap btnJobDetailsBack"));
            var job = Job(number);
            // Tuple equality compares all three stored ids at once; they are the ones matching the
            // route, equipment and service picked on the form.
            Assert.Equal(("r-north", "e-101a", "tos-dc"), (Store.S(job, "RouteID"), Store.S(job, "EquipmentID"), Store.S(job, "TypeOfServiceID")));
        }

        [Fact]
        public void Supervisor_submits_a_draft_staffs_it_acknowledges_it_and_sends_it_to_execution()
        {
            // An east-side Draft job with no technicians, so every technician comes from the steps
            // below.
            var number = NewJob("Draft", "tos-cb", true);
            using var app = OpenAsSupervisor(number);

            // The button container moves the job one status on, here from Draft to Pending
            // Assignment.
            Assert.Contains("tv_title TextView \"Pending Assignment\"", app.Send("tap button_container"));
            app.Send("tap tv_all_tabs", "tap tabTechnicians", "type tf_technician al", "item tf_technician 0", "tap btn_add",
                "type tf_technician bel", "item tf_technician 0", "tap btn_add");
            // Deleting row 2 of the work cost list and confirming must remove Bella Lim, leaving
            // only the first technician added.
            Assert.DoesNotContain("\"Bella Lim\" ll_delete", app.Send("item lvWorkCost 2 ll_delete", "button Yes"));
            Assert.Contains("TOAST: Update job successfully", app.Send("tap tv_all_tabs", "tap tabDetails", "tap ll_acknowledge"));

            Assert.Contains("tv_title TextView \"Pending Execution\"", app.Send("tap button_container"));
            var job = Job(number);
            Assert.Equal("PendingExecution", Store.S(job, "_status"));
            // Only u-tech1 may remain on the job after the deletion and the acknowledgement.
            Assert.Equal(new[] { "u-tech1" }, JobEndpoints.Techs(job).Select(t => Store.S(t, "TechnicianID")));
            Assert.NotNull(Store.S(job, "AcknowledgementDateTime"));
        }

        [Fact]
        public void Technician_starts_breaks_goes_oms_and_ends_a_job_then_submits_it_for_closure()
        {
            var number = NewJob("PendingExecution", "tos-cb", true, "u-tech1");
            var job = Job(number);
            // Setting the acknowledgement time directly matches what the supervisor's acknowledge
            // step stores, as the previous test checks.
            job["AcknowledgementDateTime"] = Store.Now;
            using var app = new AppOnDevice();
            // The returned value is what both camera commands below hand to the app as the
            // captured photo.
            var photo = PhotoTests.Png(app, "lift.png", 320, 240, SKColors.Gray);
            var main = app.LogIn("tech1", "tech1pass");
            // Depending on the main screen, the technician either signs on duty by picking the
            // first route or goes straight to My Job; both paths end on the job list.
            if (main.Contains("SIGN ON DUTY"))
                app.Send("tap main_container_alarm_button", "item lvRoutes 0", "tap btn_done");
            else
                app.Send("tap main_container_my_job_button");
            Assert.Contains(number, app.Send("item lvJobs 0"));

            // With no Before Image, START opens the upload popup on that type; its upload starts the job.
            Assert.Contains("[1]* \"Before Image\"", app.Send("tap btn_start"));
            Assert.Contains("TOAST: Submitted!", app.Send("tap btnUploadFile", "perm grant", "camera " + photo, "tap imgSaveEditImage", "tap btn_done"));
            // Pause, start, OMS with a defect cause, start again, then stop: each of these taps is
            // expected to leave one movement, as the order checked further down shows.
            app.Send("tap btn_pause", "tap btn_start", "tap btn_oms", "type bd_defect_cause Sensor worn", "tap btn_submit",
                "tap btn_start", "tap btn_stop");
            // Stopping opens the breakdown form, which refuses to submit without a breakdown code.
            Assert.Contains("TOAST: Breakdown Code is required", app.Send("type bd_defect_cause Sensor worn", "tap btn_submit"));
            var popup = app.Send("item bd_code 1", "item bd_sub_code 1", "tap btn_submit", "button Confirm");
            Assert.Contains("[2]* \"After Image\"", popup);
            Assert.Contains("\"1 items total\"", popup);
            app.Send("tap btnUploadFile", "camera " + photo, "tap imgSaveEditImage", "tap btn_done");
            Assert.Contains("\"Final End\"", app.Send("tap tv_all_tabs", "tap tabTechnicianTrackingHistory"));

            Assert.Contains("tv_title TextView \"Pending Closure\"", app.Send("tap button_container", "button Proceed"));
            // Movements must be stored in exactly the order the buttons were tapped, with stop
            // recorded as Final End.
            Assert.Equal(new[] { "Start", "Break", "Start", "OMS", "Start", "Final End" },
                Server.Movements.Where(m => Store.S(m, "JobID") == Store.S(job, "ObjectID")).Select(m => Store.S(m, "Status")));
            // One upload before the start and one after the end give exactly two attachments, in
            // that order.
            Assert.Equal(new[] { "at-before", "at-after" }, Server.Attachments.Where(a => Store.S(a, "SourceID") == Store.S(job, "ObjectID")).Select(a => Store.S(a, "AttachmentTypeID")));
            Assert.Equal(("bd-mech", "bds-motor", "Sensor worn"), (Store.S(job, "BreakdownCodeID"), Store.S(job, "BreakdownSubCodeID"), Store.S(job, "DefectCause")));
        }

        [Fact]
        public void Resolution_checklist_and_safety_checklist_are_saved_to_the_job()
        {
            var number = NewJob("PendingAssignment", "tos-cb", false);
            using var app = OpenAsSupervisor(number);

            // List positions pick the completion, resolution and checklist answers; the store
            // checks below pin the ids and values they map to.
            app.Send("tap tv_all_tabs", "tap tabResolution", "item spCompletes 10", "item spResolutions 2", "type rs_description Sensor cleaned",
                "tap rs_actual_start", "date " + Today, "time 09:30", "tap btnSave");
            app.Send("tap tv_all_tabs", "tap tabChecklist", "item sp_checklists 1", "item list_container 1", "type single_text_box All good", "tap btnSave");
            Assert.Contains("TOAST: Submitted!", app.Send("tap tv_all_tabs", "tap tabChecklistForSafety", "item sp_checklists 1", "item list_container 4", "tap btnSave"));

            var job = Job(number);
            Assert.Equal(("res-reset", "50", "Sensor cleaned", Today + "T09:30:00"), (Store.S(job, "ResolutionID"), Store.S(job, "PercentageComplete"),
                Store.S(job, "ResolutionDescription"), Store.S(job, "ActualStartDateTime")));
            // Checklist answers are stored per item id under _answers, and safety answers under
            // _safety.
            Assert.Equal("rs-yn-y", job["_answers"]["cli-door"]["Ids"][0].ToString());
            Assert.Equal("All good", Store.S(job["_answers"]["cli-notes"], "Remarks"));
            Assert.Equal("rs-yn-y", job["_safety"]["cls-ppe"]["Ids"][0].ToString());
        }

        [Fact]
        public void Signatures_are_images_of_the_strokes_a_clear_removes_them_and_comments_and_equipment_history_show()
        {
            var number = NewJob("PendingAssignment", "tos-lep", false);
            using var app = OpenAsSupervisor(number);

            Assert.Contains("signaturePadViewThird", app.Send("tap tv_all_tabs", "tap tabSignature"));
            Assert.Contains("TOAST: Signed!", app.Send("type sg_name Mr Lee", "draw signaturePadView 10,10 120,60 200,20", "tap btn_done"));
            // The stored file holds base64 text as ASCII bytes, so it is decoded twice: first to
            // image bytes, then to a bitmap.
            var signature = Convert.FromBase64String(Encoding.ASCII.GetString(Server.Files[Store.S(Job(number)["_sig"], "File")].Data));
            using (var image = SKBitmap.Decode(signature))
                Assert.Contains(image.Pixels, p => p.Red < 100);
            // The first additional signer is saved on its own, under _add1, apart from the main
            // signature.
            app.Send("type sg_name_first Ms Tan", "draw signaturePadViewFirst 5,5 90,40", "tap sg_sign_first");
            Assert.Equal("Ms Tan", Store.S(Job(number)["_add1"], "Name"));
            // Confirming the clear must remove the _sig entry from the job entirely, not only
            // empty it.
            Assert.Contains("TOAST: Cleared!", app.Send("tap btn_cancel", "button Confirm"));
            Assert.Null(Job(number)["_sig"]);

            Assert.Contains("\"Parts on order\"", app.Send("tap tv_all_tabs", "tap tabComment", "type txtBody Parts on order", "tap btn_send"));
            Assert.Contains(Server.Comments, c => Store.S(c, "SourceID") == Store.S(Job(number), "ObjectID") && Store.S(c, "Message") == "Parts on order");
            // The equipment history tab must show the maintenance record the server holds for this
            // job's equipment.
            Assert.Contains("\"Brake adjusted, test passed\"", app.Send("tap tv_all_tabs", "tap tabEquipmentMaintenanceHistory"));
        }
    }
}
