// Stand-in for the Velvivex backend: comments and file attachments (base64 in JSON) on jobs (OWork)
// and claims (OClaim), and the download URLs of stored files and signatures.
using System;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using static ApiServer.Store;

namespace ApiServer
{
    public static class AttachmentEndpoints
    {
        public static void Map(RouteGroupBuilder api, Store s)
        {
            api.MapGet("/Comment", (HttpRequest r) => List(s.Comments
                .Where(c => S(c, "SourceID") == Q(r, "objectID") && S(c, "SourceType") == (Q(r, "objectTypeName") ?? "OWork"))
                .OrderByDescending(c => D(c, "CreatedDateTime")).ThenByDescending(c => S(c, "ObjectNumber")).Select(CommentOut)));

            api.MapPost("/Comment", (JsonObject b) =>
            {
                Source(s, S(b, "ObjectTypeName"), S(b, "ObjectID"));
                if (string.IsNullOrWhiteSpace(S(b, "CommentContent"))) throw Bad("Please leave your comment first");
                var c = new JsonObject { ["SourceID"] = S(b, "ObjectID"), ["SourceType"] = S(b, "ObjectTypeName"), ["Message"] = S(b, "CommentContent") };
                s.Created(c, "CM");
                s.Comments.Add(c);
                return CommentOut(c);
            });

            api.MapDelete("/Comment/{id}", (string id) =>
            {
                var c = Find(s.Comments, id) ?? throw Bad("Comment not found");
                if (!s.IsMe(S(c, "_createdBy")) && !IsManager(s.Actor)) throw Bad("Only the writer can delete a comment");
                s.Comments.Remove(c);
                var o = CommentOut(c);
                o["IsDeleted"] = 1;
                return o;
            });

            api.MapGet("/attachment/attachmenttypes", () => List(s.AttachmentTypes.Select(t => t.DeepClone())));

            // Photos per job are limited by MaxNumberOfImageUpload.
            api.MapGet("/attachment/IsAllowTakePhoto", (HttpRequest r) =>
            {
                var job = s.Job(Q(r, "jobID"));
                CheckPhotoLimit(s, S(job, "ObjectID"));
                var o = Ok("Allowed");
                o["ObjectTypeName"] = "OWork";
                return o;
            });

            api.MapGet("/attachment/{type}/{id}", (string type, string id) =>
            {
                Source(s, type, id);
                return List(s.Attachments.Where(a => S(a, "SourceID") == id && S(a, "SourceType") == type)
                    .OrderBy(a => D(a, "CreatedDateTime")).Select(a => (JsonNode)AttachmentOut(s, a)));
            });

            // A "Before Image" becomes the job's before picture; an upload sent with ActionType
            // FinalEnd (the after image of a final end) its after picture.
            api.MapPost("/attachment", (JsonObject b) =>
            {
                var type = S(b, "objectTypeName");
                var source = Source(s, type, S(b, "attchedDocumentID"));
                var kind = Find(s.AttachmentTypes, S(b, "AttachmentTypeID")) ?? throw Bad("Please select attachment type");
                byte[] data;
                try { data = Convert.FromBase64String(S(b, "filebyte") ?? ""); }
                catch (FormatException) { throw Bad("The file could not be read"); }
                if (data.Length == 0) throw Bad("Please select attachment file.");
                var contentType = S(b, "ContentType") ?? "application/octet-stream";
                if (type == "OWork" && contentType.StartsWith("image/")) CheckPhotoLimit(s, S(source, "ObjectID"));
                var a = new JsonObject
                {
                    ["SourceID"] = S(source, "ObjectID"), ["SourceType"] = type, ["Filename"] = S(b, "FileName"),
                    ["FileDescription"] = S(b, "FileDescription"), ["FileSize"] = data.Length.ToString(), ["ContentType"] = contentType,
                    ["AttachmentTypeID"] = S(kind, "ObjectID"), ["ActionType"] = S(b, "ActionType")
                };
                s.Created(a, "AT");
                s.Files[S(a, "ObjectID")] = (data, contentType);
                s.Attachments.Add(a);
                if (type == "OWork")
                {
                    if (S(kind, "ObjectName") == "Before Image") source["BeforePictureID"] = S(a, "ObjectID");
                    if (S(b, "ActionType") == "FinalEnd") source["AfterpictureID"] = S(a, "ObjectID");
                }
                return AttachmentOut(s, a);
            });

            api.MapDelete("/attachment/{id}", (string id) =>
            {
                var a = Find(s.Attachments, id) ?? throw Bad("Attachment not found");
                s.Attachments.Remove(a);
                s.Files.Remove(id);
                if (Find(s.Jobs, S(a, "SourceID")) is JsonObject job)
                    foreach (var k in new[] { "BeforePictureID", "AfterpictureID" })
                        if (S(job, k) == id) job[k] = null;
                return AttachmentOut(s, a);
            });

            // Download URL of an attachment (its bytes) or a signature (its base64 text).
            api.MapGet("/file/{id}", (string id) =>
                s.Files.TryGetValue(id, out var f) ? Results.Bytes(f.Data, f.Type) : Results.Json(new { Message = "File not found" }, statusCode: 404));
        }

        static JsonObject Source(Store s, string type, string id) => type switch
        {
            "OWork" => s.Job(id),
            "OClaim" => Find(s.Claims, id) ?? throw Bad("Claim not found"),
            _ => throw Bad("Unknown object type")
        };

        static void CheckPhotoLimit(Store s, string jobId)
        {
            int max = I(s.Settings, "MaxNumberOfImageUpload");
            if (s.Attachments.Count(a => S(a, "SourceID") == jobId && (S(a, "ContentType") ?? "").StartsWith("image/")) >= max)
                throw Bad($"A job can have at most {max} photos");
        }

        static JsonNode CommentOut(JsonObject c) => new JsonObject
        {
            ["CreatedUser"] = S(c, "CreatedUser"), ["Message"] = S(c, "Message"), ["IsDeleted"] = 0, ["ObjectID"] = S(c, "ObjectID"),
            ["ObjectNumber"] = S(c, "ObjectNumber"), ["VersionNumber"] = 1, ["CreatedDateTime"] = S(c, "CreatedDateTime")
        };

        static JsonObject AttachmentOut(Store s, JsonObject a)
        {
            var o = Ok();
            foreach (var k in new[] { "ObjectID", "Filename", "FileDescription", "FileSize", "ContentType", "CreatedDateTime" }) o[k] = S(a, k);
            o["ObjectTypeName"] = S(a, "SourceType");
            o["DownloadURL"] = s.FileUrl(S(a, "ObjectID"));
            o["AttachmentType"] = Find(s.AttachmentTypes, S(a, "AttachmentTypeID"))?.DeepClone();
            return o;
        }
    }
}
