/*
 * Tests job attachments on the device: a camera photo edited in the photo editor, and a gallery
 * picture. OnNewJob creates a draft job for tech2 through the API, opens it from My Jobs and
 * deletes it afterwards. Png writes solid-colour images into the device's data folder for the
 * camera or gallery to return. The uploaded file is then read from the server store and decoded
 * with SkiaSharp to check its format, size and pixels.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using SkiaSharp;
using Xunit;
using static ApiServer.Store;
using static Velvivex.Tests.TestServer;

namespace Velvivex.Tests
{
    /// <summary>A job's attachments, and photos taken through the photo editor, on the device.</summary>
    public class PhotoTests
    {
        // tech2's own draft job (deleted with its attachments at the end), opened on the device from My Jobs.
        static async Task OnNewJob(AppOnDevice app, Action<string> test)
        {
            // The job is created before login so the My Jobs search can find it by its number.
            using var http = await Api("tech2", "tech2pass");
            var job = await (await http.PostAsJsonAsync("job", new { RouteID = "r-east", EquipmentID = "e-310a", TypeOfWorkID = "tow-repair", TypeOfServiceID = "tos-cb", WorkDescription = "Photos" }))
                .Content.ReadFromJsonAsync<JsonObject>();
            try
            {
                app.LogIn("tech2", "tech2pass");
                app.Send("type txtSearchBox " + S(job, "ObjectNumber"), "ime txtSearchBox search", "item lvJobs 0");
                // The test gets the job's ObjectID, which its attachments carry as SourceID in the
                // store.
                test(S(job, "ObjectID"));
            }
            finally
            {
                // Deleted in finally so a failing test leaves no job behind in the shared store.
                await http.DeleteAsync("job/" + S(job, "ObjectID"));
            }
        }

        // A picture for the camera or gallery, in the device's data folder (removed with it).
        internal static string Png(AppOnDevice app, string name, int width, int height, SKColor color)
        {
            var path = Path.Combine(app.DataDir, name);
            using var bitmap = new SKBitmap(width, height);
            // Erase fills every pixel with the one colour, so any untouched area of an edited
            // photo should still show it.
            bitmap.Erase(color);
            File.WriteAllBytes(path, bitmap.Encode(SKEncodedImageFormat.Png, 100).ToArray());
            return path;
        }

        /// <summary>
        /// Colours match when the summed channel differences stay under 40, which allows for JPEG
        /// error; e.g. (60,60,140) against (70,55,150) gives 10+5+10 = 25.
        /// </summary>
        static bool Near(SKColor p, SKColor c) => Math.Abs(p.Red - c.Red) + Math.Abs(p.Green - c.Green) + Math.Abs(p.Blue - c.Blue) < 40;

        // Some pixel of the rectangle is like that.
        static bool AnyIn(SKBitmap image, int x, int y, int width, int height, Func<SKColor, bool> like) =>
            Enumerable.Range(x, width).Any(i => Enumerable.Range(y, height).Any(j => like(image.GetPixel(i, j))));

        [Fact]
        public async Task A_photo_edited_with_two_brush_colours_eraser_text_undo_and_redo_is_saved_as_a_watermarked_jpeg_to_the_job()
        {
            using var app = new AppOnDevice();
            var photo = Png(app, "photo.png", 640, 480, new SKColor(60, 60, 140));
            await OnNewJob(app, job =>
            {
                // A camera-only type goes straight to the camera; closing the editor brings back no photo.
                app.Send("tap button_attachment", "item sp_attachment_types 1", "tap btnUploadFile", "perm grant", "camera " + photo);
                // Closing the editor without saving leaves no file chosen on the form.
                Assert.Contains("txtFileName TextView \"\"", app.Send("tap imgCloseEditor"));

                // Tool 0 is the brush, dragged to size 40, with colour 4 (the red checked below).
                // Two horizontal strokes follow at y=100 and y=300, and undo twice then redo once
                // leaves only the first.
                app.Send("tap btnUploadFile", "camera " + photo, "item rvConstraintTools 0", "draw brushSize 40,0", "item rvColors 4");
                app.Send("draw photoEditorView 40,100 600,100", "draw photoEditorView 40,300 600,300");
                Assert.Contains("DrawingView strokes=1", app.Send("tap imgUndo", "tap imgUndo", "tap imgRedo"));
                // Tool 2 erases a vertical line at x=320 across the first stroke; in the saved
                // image that is (240,75), where the background must show.
                app.Send("item rvConstraintTools 2", "draw photoEditorView 320,40 320,160");
                // Tool 1 adds the text "Door", which the next step edits to "Door jammed" by
                // tapping it.
                app.Send("item rvConstraintTools 1", "type add_text_edit_text Door", "tap add_text_done_tv");
                Assert.Contains("tvPhotoEditorText TextView \"Door jammed\"", app.Send("tap tvPhotoEditorText", "type add_text_edit_text Door jammed", "tap add_text_done_tv"));
                // Brush again: its sheet shows again, and the third stroke takes another colour.
                app.Send("item rvConstraintTools 0", "item rvColors 2", "draw photoEditorView 40,400 600,400");

                // Saving returns to the attachment form, where the description is typed before
                // Done uploads.
                app.Send("tap imgSaveEditImage", "type txtFileDescription Lift door");
                Assert.Contains("TOAST: Added!", app.Send("tap btn_done"));
                var stored = Server.Attachments.Single(a => S(a, "SourceID") == job);
                Assert.Equal("at-before", S(stored, "AttachmentTypeID"));
                // The server keeps the description followed by " # " and further text.
                Assert.StartsWith("Lift door # ", S(stored, "FileDescription"));
                var data = Server.Files[S(stored, "ObjectID")].Data;
                // 0xFF 0xD8 is the JPEG start-of-image marker, so the PNG from the camera was
                // stored as JPEG.
                Assert.Equal(new byte[] { 0xFF, 0xD8 }, data[..2]);
                using var image = SKBitmap.Decode(data);
                // "Low": 640x480 becomes 480x360, so the editor's pixels scale by 3/4.
                Assert.Equal((480, 360), (image.Width, image.Height));
                var (red, background) = (new SKColor(0xF4, 0x43, 0x36), new SKColor(60, 60, 140));
                // Each point is an editor point times 3/4: (150,75) is editor (200,100) on the
                // redone stroke, (150,225) is (200,300) where the undone stroke was, and (150,300)
                // is (200,400) on the third stroke.
                Assert.True(Near(image.GetPixel(150, 75), red), "the redone stroke");
                Assert.True(Near(image.GetPixel(240, 75), background), "erased");
                Assert.True(Near(image.GetPixel(150, 225), background), "the undone stroke");
                Assert.True(Near(image.GetPixel(150, 300), new SKColor(0x4C, 0xAF, 0x50)), "the green stroke");
                Assert.True(AnyIn(image, 10, 5, 140, 25, p => Near(p, SKColors.White)), "the white text at the top left");
                // Looks for yellowish pixels, high in red and green and low in blue, in the bottom
                // band from y=320 to 360.
                Assert.True(AnyIn(image, 10, 320, 200, 40, p => p.Red > 200 && p.Green > 200 && p.Blue < 120), "the yellow watermark lines at the bottom");
            });
        }

        [Fact]
        public async Task A_gallery_picture_is_uploaded_with_its_type_and_description_listed_opened_and_deleted()
        {
            using var app = new AppOnDevice();
            var picture = Png(app, "meter.png", 800, 600, new SKColor(40, 140, 40));
            await OnNewJob(app, job =>
            {
                // Attachment type 3 is the one listed as Receipt once uploaded.
                app.Send("tap tv_all_tabs", "tap tabAttachment", "tap btn_add", "item sp_attachment_types 3");
                Assert.Contains("TOAST: Please select attachment file.", app.Send("tap btn_done"));
                // Denying the camera permission leaves no file chosen.
                Assert.Contains("txtFileName TextView \"\"", app.Send("tap btnUploadFile", "button Take Photo", "perm deny"));
                var notes = Path.Combine(app.DataDir, "notes.txt");
                File.WriteAllText(notes, "Meter 0042");
                // A text file picked from the gallery is not taken as a picture: the form shows no
                // file name and no error.
                var screen = app.Send("tap btnUploadFile", "button Gallery", "gallery " + notes);
                Assert.Contains("txtFileName TextView \"\"", screen);
                Assert.DoesNotContain("ERROR", screen);

                app.Send("tap btnUploadFile", "button Gallery", "gallery " + picture, "type txtFileDescription Meter reading");
                screen = app.Send("tap btn_done");
                Assert.Contains("\"1 items total\"", screen);
                Assert.Contains("\"meter.png\" \"Receipt\" \"Meter reading # ", screen);
                var stored = Server.Attachments.Single(a => S(a, "SourceID") == job);
                var file = Server.Files[S(stored, "ObjectID")].Data;
                // The 800x600 picture also comes out at 480x360, so the stored size isn't one
                // fixed factor of the source (3/4 for the photo, 3/5 here).
                using (var image = SKBitmap.Decode(file))
                    Assert.Equal((480, 360), (image.Width, image.Height));

                // The downloaded copy must equal the stored bytes, saved under Pictures and named
                // by the attachment's ObjectID.
                Assert.Contains("TOAST: Download successfully", app.Send("item lvAttachments 1 ll_download"));
                Assert.Equal(file, File.ReadAllBytes(Path.Combine(app.DataDir, "Pictures", S(stored, "ObjectID"))));
                // Deleting and confirming empties the list and removes the record from the server
                // store.
                Assert.Contains("\"0 items total\"", app.Send("item lvAttachments 1 ll_delete", "button Yes"));
                Assert.DoesNotContain(stored, Server.Attachments);
            });
        }
    }
}
