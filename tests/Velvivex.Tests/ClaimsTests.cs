/*
 * These tests drive the app on the device harness through text commands, then check both the
 * screen text and the test server's store (claims, attachments, files, comments, sessions), which
 * the static imports expose directly. Each test owns an AppOnDevice that it disposes at the end.
 * ClaimOn links a screen to its server record through the claim number. NewClaimWithAllowance is
 * the shared start: it logs in as tech1 and adds one meal allowance line of yesterday evening.
 * Dates are built relative to today, so they match the server's seeded claims whatever day the
 * tests run.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using SkiaSharp;
using Xunit;
using static ApiServer.Store;
using static Velvivex.Tests.TestServer;

namespace Velvivex.Tests
{
    /// <summary>The claim filter, and claims filed and worked on the device against the test server.</summary>
    public class ClaimsTests
    {
        static readonly string Yesterday = Day(-1);

        /// <summary>
        /// Gives the date a number of days from today as yyyy-MM-dd, the form taken by the device's
        /// date command and the form in which the server's date-time strings begin.
        /// </summary>
        static string Day(int days) => DateTime.Today.AddDays(days).ToString("yyyy-MM-dd");

        // The claim whose number the screen shows, as the server holds it.
        static JsonObject ClaimOn(string screen)
        {
            // Takes the DC- number from the txtClaimNumber attribute on the screen; Single then
            // throws unless exactly one server claim has that number.
            var number = Regex.Match(screen, "txtClaimNumber=\"(DC-\\d+)\"").Groups[1].Value;
            return Server.Claims.Single(c => S(c, "ObjectNumber") == number);
        }

        // tech1 opens a new claim and adds a meal allowance item of yesterday evening.
        static string NewClaimWithAllowance(AppOnDevice app)
        {
            app.LogIn("tech1", "tech1pass");
            return app.Send("tap main_container_draw_button", "tap btn_new_claim", "tap btnAddItem", "item spClaimTypes 1", "item spAllowanceTypes 1",
                "tap txtAllowanceStart", "date " + Yesterday, "time 20:00", "tap txtAllowanceEnd", "date " + Yesterday, "time 23:00", "tap btn_add");
        }

        [Fact]
        public void Filter_by_dates_and_status_narrows_the_claim_list_and_reset_widens_it()
        {
            using var app = new AppOnDevice();
            app.LogIn("tech1", "tech1pass");
            app.Send("tap main_container_draw_button", "tap ibFilter", "tap txtClaimDateFrom", "date " + Day(-6), "tap txtClaimDateTo", "date " + Day(-1),
                "tap sp_status", "button Pending Approval", "button Ok");

            var list = app.Send("tap llSave");
            // DC-000202, dated five days ago and pending, falls inside the six-to-one-day window;
            // the quoted '/' keeps slashes in the row's date whatever the culture.
            Assert.Contains($"\"DC-000202\" \"Pending Approval\" \"Alan Tan\" \"{DateTime.Today.AddDays(-5):dd'/'MM'/'yyyy} 00:00\"", list);
            Assert.DoesNotContain("DC-000201", list);
            // After Reset, the Draft claim DC-000201 lists again.
            Assert.Contains("\"DC-000201\" \"Draft\"", app.Send("tap ibFilter", "tap btnReset", "tap llSave"));
        }

        [Fact]
        public void Claim_items_are_checked_added_updated_and_saved_then_the_draft_is_redated_and_deleted()
        {
            using var app = new AppOnDevice();
            NewClaimWithAllowance(app);
            app.Send("tap btnAddItem", "item spClaimTypes 2");
            // A Transport line without a transport type is refused with a toast and is not added.
            Assert.Contains("TOAST: Transport Type is required", app.Send("tap btn_add"));
            app.Send("item spTransportTypes 1", "tap txtTransportStart", "date " + Yesterday, "time 08:00", "tap txtTransportEnd", "date " + Yesterday, "time 08:30",
                "type txtOdometerFrom 5000", "type txtOdometerTo 5020", "type txtDestinationTo Blk 5 Bedok", "tap btn_add");
            // Editing the second line's end odometer to 5030 gives a distance of 5030 − 5000 = 30.
            Assert.Contains("txtDistance EditText \"30\"", app.Send("item lvClaimHistory 2", "type txtOdometerTo 5030"));

            var screen = app.Send("tap btn_update", "tap btnLastClaims");
            Assert.Contains("TOAST: Save claim successfully", screen);
            Assert.Matches("\"Allowance\" \"Meal Allowance\".*\\n.*\"Transport\" \"Mileage\"", screen);
            var claim = ClaimOn(screen);
            var items = claim["Items"].AsArray();
            Assert.Equal(new[] { "al-meal", "tt-mileage" }, items.Select(i => S(i, "ClaimTypeID")));
            Assert.Equal(new[] { 10.0, 18 }, items.Select(i => N(i, "Amount"))); // the meal allowance's; 30 km at the mileage rate 0.6
            // The end time is stored as picked (23:00 yesterday), without a time zone offset.
            Assert.Equal(Yesterday + "T23:00:00", S(items[0], "EndDateTime"));

            app.Send("tap txtDateOfClaims", "date " + Day(-3));
            Assert.Contains("TOAST: Updated!", app.Send("tap btn_save"));
            // Redating and saving stores the new day at midnight.
            Assert.Equal(Day(-3) + "T00:00:00", S(claim, "DateOfClaims"));
            Assert.Contains("TOAST: Deleted!", app.Send("tap btn_delete"));
            // The store no longer holds this JsonObject instance.
            Assert.DoesNotContain(claim, Server.Claims);

            // A mileage type picked on a new line after the session has expired leads back to login.
            app.Send("tap btn_new_claim", "tap btnAddItem", "item spClaimTypes 2");
            // Clearing the server's sessions ends the app's session without the app knowing, so
            // the API call behind the next pick must send it back to login, with no error on
            // screen.
            Server.Sessions.Clear();
            Server.Current = null;
            screen = app.Send("item spTransportTypes 1");
            Assert.Contains("SCREEN: LoginView", screen);
            Assert.DoesNotContain("ERROR", screen);
        }

        [Fact]
        public void A_draft_takes_a_watermarked_camera_photo_a_gallery_picture_and_a_comment_then_is_cancelled()
        {
            // A 64 × 48 solid blue PNG, used as both the camera shot and the gallery pick.
            var photo = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".png");
            using (var bitmap = new SKBitmap(64, 48))
            {
                bitmap.Erase(SKColors.Blue);
                File.WriteAllBytes(photo, bitmap.Encode(SKEncodedImageFormat.Png, 100).ToArray());
            }
            using var app = new AppOnDevice();
            NewClaimWithAllowance(app);
            var claim = ClaimOn(app.Send("tap btnLastClaims"));

            // The camera photo passes through the image editor screen before its description is
            // typed.
            app.Send("tap tabAttachments", "tap button_attachment", "tap btnUploadFile", "button Take Photo", "perm grant", "camera " + photo, "tap imgSaveEditImage", "type txtFileDescription Site");
            app.Send("tap btn_done", "tap button_attachment", "tap btnUploadFile", "button Gallery", "gallery " + photo);
            var screen = app.Send("tap btn_done");
            Assert.Contains("lv_attachments MvxListView (2)", screen);
            Assert.Contains(Path.GetFileName(photo), screen);
            var attached = Server.Attachments.Where(a => S(a, "SourceID") == S(claim, "ObjectID")).ToList();
            Assert.Equal(2, attached.Count);
            // The app keeps the typed description as the start and adds its own suffix after " #
            // "; index 0 is taken to be the camera photo.
            Assert.StartsWith("Site # ", S(attached[0], "FileDescription"));
            // Pure blue has red and green of 0, so a pixel with both above 128 can only come from
            // something drawn over the photo.
            using (var stored = SKBitmap.Decode(Server.Files[S(attached[0], "ObjectID")].Data))
                Assert.Contains(stored.Pixels, p => p.Red > 128 && p.Green > 128); // the yellow watermark lines on the blue photo

            screen = app.Send("tap tabComments", "type txtBody Taxi to the Bedok site", "ime txtBody send");
            Assert.Contains("\"Alan Tan said:\" \"Taxi to the Bedok site\"", screen);
            Assert.Contains(Server.Comments, c => S(c, "SourceID") == S(claim, "ObjectID") && S(c, "Message") == "Taxi to the Bedok site");
            app.Send("tap tabDetails", "tap btnCancel");
            // Cancelling from the details tab changes the status on the server.
            Assert.Equal("Cancelled", S(claim, "_status"));
        }

        [Fact]
        public void A_submitted_claim_is_approved_by_a_supervisor_who_must_comment_before_rejecting()
        {
            using var app = new AppOnDevice();
            NewClaimWithAllowance(app);
            var screen = app.Send("tap btnCreateClaims");
            Assert.Contains("TOAST: Submit claim successfully", screen);
            var claim = ClaimOn(screen);
            Assert.Equal("PendingApproval", S(claim, "_status"));

            // Leaves tech1's session so that sup1 can log in on the same device.
            app.Send("back", "tap btnMenu", "tap main_container_finish_button");
            app.LogIn("sup1", "sup1pass");
            // Each list row carries its index in brackets, so a row holding "[3]" makes the next
            // command pick item 3.
            var row = app.Send("tap main_container_draw_button").Split('\n').First(l => l.Contains(S(claim, "ObjectNumber")));
            app.Send("item lvMasterClaimsList " + Regex.Match(row, "\\[(\\d+)\\]").Groups[1].Value);
            // Rejecting without a comment opens the comment box instead, and the status stays the
            // same.
            Assert.Contains("txtBody EditText", app.Send("tap btn_reject"));
            Assert.Equal("PendingApproval", S(claim, "_status"));
            Assert.Contains("txtStatus=\"Approved\"", app.Send("tap tabDetails", "tap btn_approve"));
            Assert.Equal("Approved", S(claim, "_status"));
        }
    }
}
