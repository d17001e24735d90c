// Stand-in for the Velvivex backend: jobs (list, create, update, workflow actions, delete),
// technicians and their start/pause/OMS/final-end movements, checklists, signatures, histories
// and the job summaries, all computed from the stored jobs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using static ApiServer.Store;

namespace ApiServer
{
    public static class JobEndpoints
    {
        static readonly string[] CodeRefs = { "TypeOfWork", "TypeOfService", "TypeOfProblem", "CauseOfProblem", "Resolution",
            "ActualTypeOfWork", "ActualTypeOfService", "ActualTypeOfProblem", "JobUrgency", "ERPPriority", "BreakdownCode", "BreakdownSubCode" };
        static readonly string[] Fixed = { "ObjectID", "ObjectNumber", "SignatureURL", "CreatedUser", "CreatedDateTime" };
        static readonly string[] Working = { "Start", "Break", "OMS" };
        static readonly string[] Ordinals = { "First", "Second", "Third" };

        public static void Map(RouteGroupBuilder api, Store s)
        {
            // My jobs: the caller works on or created them. Available: open jobs nobody works on yet,
            // on the caller's route when signed on to one (starting such a job takes it).
            api.MapGet("/jobs", (HttpRequest r) =>
            {
                var statuses = Q(r, "statusCode")?.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
                var route = S(s.Actor, "RouteID");
                var jobs = s.Jobs.Where(j =>
                {
                    bool mine = Techs(j).Any(t => s.IsMe(S(t, "TechnicianID"))) || s.IsMe(S(j, "_createdBy"));
                    if (QB(r, "GetMyJob") == true && !mine) return false;
                    if (QB(r, "showAvailableJob") == true && (mine || Techs(j).Any() || !new[] { "PendingAssignment", "PendingExecution" }.Contains(S(j, "_status"))
                        || route != null && S(j, "RouteID") != route)) return false;
                    return (statuses == null || statuses.Contains(S(j, "_status")))
                        && Has(S(j, "ObjectNumber"), Q(r, "WorkNumber")) && Has(S(j, "ResolutionDescription"), Q(r, "description"))
                        && new[] { "routeID", "equipmentID", "locationID", "typeOfWorkID", "typeOfServiceID", "typeOfProblemID", "causeOfProblemID", "resolutionID" }
                            .All(k => Q(r, k) == null || string.Equals(S(j, char.ToUpper(k[0]) + k[1..]), Q(r, k)))
                        && InRange(D(j, "ActualStartDateTime"), QD(r, "actualStartDateTimeFrom"), QD(r, "actualStartDateTimeTo"))
                        && InRange(D(j, "ActualEndDateTime"), QD(r, "actualEndDateTimeFrom"), QD(r, "actualEndDateTimeTo"))
                        && InRange(D(j, "ScheduledStartDateTime"), QD(r, "scheduleStartDateTimeFrom"), QD(r, "scheduleStartDateTimeTo"))
                        && InRange(D(j, "ScheduledEndDateTime"), QD(r, "scheduleEndDateTimeFrom"), QD(r, "scheduleEndDateTimeTo"));
                });
                return Page(jobs.OrderByDescending(j => D(j, "CreatedDateTime")).ThenByDescending(j => S(j, "ObjectNumber")).Select(j => (JsonNode)JobOut(s, j)), r);
            });

            api.MapGet("/job/{jobId}", (string jobId) => JobOut(s, s.Job(jobId)));

            api.MapPost("/job", (JsonObject b) =>
            {
                if (Find(s.Routes, S(b, "RouteID")) == null) throw Bad("Route is required");
                var eq = Find(s.Equipments, S(b, "EquipmentID")) ?? throw Bad("Equipment is required");
                if (string.IsNullOrEmpty(S(b, "WorkDescription"))) throw Bad("Work Description is required");
                s.CodeOf("TypeOfWork", S(b, "TypeOfWorkID"));
                s.CodeOf("TypeOfService", S(b, "TypeOfServiceID"));
                var j = new JsonObject { ["_status"] = "Draft", ["_techs"] = new JsonArray() };
                Copy(b, j);
                j["LocationID"] ??= S(eq["Location"], "ObjectID");
                j["LocationDescription"] ??= S(eq["Location"], "LocationDescription");
                s.Created(j, "WO");
                s.Jobs.Add(j);
                return JobOut(s, j);
            });

            // The app resends the whole job; a changed checklist drops the answers of the old one.
            api.MapPut("/jobs/{jobId}", (string jobId, JsonObject b) =>
            {
                var j = Editable(s.Job(jobId));
                foreach (var (key, bag, safety) in new[] { ("ChecklistID", "_answers", false), ("CheckListForSafetyID", "_safety", true) })
                    if (S(b, key) != S(j, key))
                    {
                        var c = Find(s.Checklists, S(b, key));
                        if (S(b, key) != null && (c == null || B(c, "Safety") != safety)) throw Bad("Checklist not found");
                        j.Remove(bag);
                    }
                Copy(b, j);
                s.Touch(j);
                return JobOut(s, j);
            });

            api.MapDelete("/job/{jobId}", (string jobId) =>
            {
                var j = s.Job(jobId);
                if (!B(JobOut(s, j), "IsDeletable")) throw Bad("Only a draft job can be deleted, by its creator or a supervisor");
                s.Jobs.Remove(j);
                s.Movements.RemoveAll(m => S(m, "JobID") == jobId);
                s.Comments.RemoveAll(c => S(c, "SourceID") == jobId);
                s.Attachments.RemoveAll(a => S(a, "SourceID") == jobId);
                return Ok("Deleted");
            });

            api.MapPost("/jobs/{id}/{action}", (string id, string action) =>
            {
                var j = s.Job(id);
                if (action == "SubmitForExecution" && !Techs(j).Any()) throw Bad("Please assign a technician first");
                if (action == "SubmitForClosure" && !B(j, "_final")) throw Bad("Final End is required before closure");
                bool reopen = action == "WorkReject" && S(j, "_status") == "PendingClosure";
                s.Move(j, JobFlow, action, s.IsMe(S(j, "_createdBy")), Urgent(s, j));
                if (reopen)
                {
                    // Sent back from closure: the technicians may start work again.
                    j.Remove("_final");
                    foreach (var t in Techs(j)) t["CurrentStatus"] = null;
                }
                return JobOut(s, j);
            });

            api.MapPost("/job/startjob", (JsonObject b) => Work(s, b, "Start"));
            api.MapPost("/job/pausejob", (JsonObject b) => Work(s, b, "Break"));
            api.MapPost("/job/OMSJob", (JsonObject b) => Work(s, b, "OMS"));
            api.MapPost("/job/endjob", (JsonObject b) => Work(s, b, "Final End"));

            api.MapPost("/job/{jobId}/UpdateAcknowledgeCoordinate", (string jobId, JsonObject b) =>
            {
                var j = s.Job(jobId);
                j["AcknowledgeLongitude"] = N(b, "Longitude");
                j["AcknowledgeLatitude"] = N(b, "Latitude");
                return Ok();
            });

            // Candidates for "add technician": the technicians not yet on the job.
            api.MapGet("/job/{jobId}/technicians", (string jobId) =>
            {
                var on = Techs(s.Job(jobId)).Select(t => S(t, "TechnicianID")).ToHashSet();
                return new JsonObject { ["Technicians"] = new JsonArray(s.Users.Where(u => IsTech(u) && !on.Contains(S(u, "ObjectID"))).Select(u => (JsonNode)s.TechOut(u)).ToArray()) };
            });

            api.MapPost("/job/{jobId}/technician", (string jobId, HttpRequest r) =>
            {
                var j = Staffable(s, s.Job(jobId));
                var t = s.Tech(Q(r, "technicianID"));
                if (Techs(j).Any(x => S(x, "TechnicianID") == S(t, "ObjectID"))) throw Bad("Technician is already assigned");
                TechArray(j).Add(new JsonObject { ["TechnicianID"] = S(t, "ObjectID") });
                s.Touch(j);
                return JobOut(s, j);
            });

            api.MapDelete("/job/{jobId}/technician/{technicianId}", (string jobId, string technicianId) =>
            {
                var j = Staffable(s, s.Job(jobId));
                var t = Techs(j).FirstOrDefault(x => S(x, "TechnicianID") == technicianId) ?? throw Bad("Technician is not assigned");
                if (Working.Contains(S(t, "CurrentStatus"))) throw Bad("The technician is working on this job");
                TechArray(j).Remove(t);
                s.Touch(j);
                return JobOut(s, j);
            });

            api.MapGet("/job/{jobId}/TechnicianMovementHistory", (string jobId) =>
            {
                s.Job(jobId);
                return new JsonArray(s.Movements.Where(m => S(m, "JobID") == jobId).OrderBy(m => D(m, "Time")).Select(m => (JsonNode)MovementOut(s, m)).ToArray());
            });

            api.MapGet("/job/{jobId}/TechnicianTrackingHistory", (string jobId) =>
            {
                s.Job(jobId);
                return new JsonArray(s.Movements.Where(m => S(m, "JobID") == jobId).OrderBy(m => D(m, "Time")).Select(m => (JsonNode)new JsonObject
                {
                    ["TechnicianID"] = S(m, "TechnicianID"), ["TechnicianName"] = s.Name(S(m, "TechnicianID")), ["StatusText"] = S(m, "Status"),
                    ["StartTime"] = S(m, "Time"), ["Longitude"] = S(m, "Lng"), ["Latitude"] = S(m, "Lat")
                }).ToArray());
            });

            // Earlier work on the same equipment as the given job.
            api.MapGet("/job/EquimentMaintenanceHistory", (HttpRequest r) =>
            {
                var job = s.Job(Q(r, "jobID"));
                return new JsonArray(s.Jobs.Where(j => j != job && S(j, "EquipmentID") == S(job, "EquipmentID"))
                    .OrderByDescending(j => D(j, "ScheduledStartDateTime")).Select(j => (JsonNode)new JsonObject
                    {
                        ["WorkOrderNumber"] = S(j, "ObjectNumber"), ["ERPPRNumber"] = S(j, "ERPPRNumber"),
                        ["TypeOfService"] = s.CodeOut(S(j, "TypeOfServiceID")), ["TechnicianCode"] = TechList(s, j, "TechnicianCode"),
                        ["Technicians"] = TechList(s, j, "FullName"), ["Description"] = S(j, "ResolutionDescription") ?? S(j, "WorkDescription"),
                        ["Status"] = s.StatusName("OWork", S(j, "_status"))
                    }).ToArray());
            });

            // Jobs of one type of service on equipment whose site/block/unit matches, dated (created
            // for call-backs, scheduled otherwise) within the range.
            api.MapGet("/job/EquipmentMovementHistory", (HttpRequest r) =>
            {
                var type = s.CodeOf("TypeOfService", Q(r, "jobType"));
                bool cb = S(type, "Code") == "CB";
                return new JsonArray(s.Jobs.Where(j => S(j, "TypeOfServiceID") == S(type, "ObjectID")
                        && Has(S(Find(s.Equipments, S(j, "EquipmentID")), "ERPSiteBlockUnit"), Q(r, "siteBlockUnit"))
                        && InRange(D(j, cb ? "CreatedDateTime" : "ScheduledStartDateTime"), QD(r, "dateFrom"), QD(r, "dateTo")))
                    .OrderByDescending(j => D(j, "CreatedDateTime")).Select(j => (JsonNode)new JsonObject
                    {
                        ["ObjectNumber"] = S(j, "ObjectNumber"), ["ERPPRNumber"] = S(j, "ERPPRNumber"), ["TypeOfService"] = s.CodeOut(S(j, "TypeOfServiceID")),
                        ["TechnicianCode"] = TechList(s, j, "TechnicianCode"), ["TMSCode"] = S(j, "TMSCode"), ["WorkDescription"] = S(j, "WorkDescription"),
                        ["StatusString"] = s.StatusName("OWork", S(j, "_status")), ["DefectCause"] = S(j, "DefectCause"),
                        ["ScheduledStartDateTime"] = S(j, "ScheduledStartDateTime"), ["ObjectID"] = S(j, "ObjectID"),
                        ["CreatedDateTime"] = S(j, "CreatedDateTime"), ["ModifiedDateTime"] = S(j, "ModifiedDateTime"), ["ModifiedUser"] = S(j, "ModifiedUser")
                    }).ToArray());
            });

            api.MapGet("/checklist", () => List(s.Checklists.Select(c => (JsonNode)ChecklistOut(s, S(c, "ObjectID"), null))));
            api.MapGet("/job/{jobId}/CheckLists", (string jobId, HttpRequest r) => Checklists(s, s.Job(jobId), r, false));
            api.MapGet("/job/{jobId}/CheckListsForSafety", (string jobId, HttpRequest r) => Checklists(s, s.Job(jobId), r, true));
            api.MapPost("/job/{jobId}/SubmitCheckList", (string jobId, JsonObject b) => SubmitChecklist(s, jobId, b, "ChecklistID", "_answers"));
            api.MapPost("/job/{jobId}/SubmitCheckListForSafety", (string jobId, JsonObject b) => SubmitChecklist(s, jobId, b, "CheckListForSafetyID", "_safety"));

            api.MapPost("/job/{jobId}/Signature", (string jobId, JsonObject b) =>
            {
                var j = Editable(s.Job(jobId));
                if (string.IsNullOrEmpty(S(b, "ObjectName"))) throw Bad("Name is required.");
                j["_sig"] = new JsonObject { ["File"] = SaveSignature(s, S(b, "ImageBytesInBase64")), ["Name"] = S(b, "ObjectName") };
                s.Touch(j);
                return Ok("Signed");
            });

            api.MapDelete("/job/{jobId}/Signature", (string jobId) =>
            {
                var j = Editable(s.Job(jobId));
                if (j["_sig"] == null) throw Bad("The job has no signature");
                s.Files.Remove(S(j["_sig"], "File"));
                j.Remove("_sig");
                s.Touch(j);
                return Ok("Cleared");
            });

            // Handover signatures 1-3; a known AdditionalSignatureID replaces that slot's image.
            api.MapPost("/job/{jobId}/SubmitAdditionalSignature", (string jobId, JsonObject b) =>
            {
                var j = Editable(s.Job(jobId));
                int no = I(b, "HandoverSignatureNo");
                if (no < 1 || no > 3) throw Bad("Handover signature number must be 1 to 3");
                if (string.IsNullOrEmpty(S(b, "ObjectName"))) throw Bad("Name is required.");
                var id = S(j["_add" + no], "ID") is string old && old == S(b, "AdditionalSignatureID") ? old : s.NewId();
                var file = SaveSignature(s, S(b, "ImageBytesInBase64"));
                j["_add" + no] = new JsonObject { ["ID"] = id, ["File"] = file, ["Name"] = S(b, "ObjectName") };
                s.Touch(j);
                return new JsonObject
                {
                    ["ObjectName"] = S(b, "ObjectName"), ["ImageBytesInBase64"] = S(b, "ImageBytesInBase64"),
                    ["ImageSize"] = Convert.FromBase64String(S(b, "ImageBytesInBase64")).Length, ["AdditionalSignatureID"] = id
                };
            });

            api.MapPost("/job/{jobId}/ClearAdditionalSignature", (string jobId, JsonObject b) =>
            {
                var j = Editable(s.Job(jobId));
                var slot = Enumerable.Range(1, 3).Select(n => "_add" + n).FirstOrDefault(k => S(j[k], "ID") == S(b, "AdditionalSignatureID"))
                    ?? throw Bad("Signature not found");
                s.Files.Remove(S(j[slot], "File"));
                j.Remove(slot);
                s.Touch(j);
                return Ok("Cleared");
            });

            api.MapGet("/Jobs/DailySummary", (HttpRequest r) => Summary(s, r, Enumerable.Range(0, 7).Reverse()
                .Select(i => DateTime.Today.AddDays(-i)).Select(d => (d.ToString("dd/MM", CultureInfo.InvariantCulture), d, d.AddDays(1)))));
            api.MapGet("/Jobs/WeeklySummary", (HttpRequest r) =>
            {
                var monday = DateTime.Today.AddDays(-(((int)DateTime.Today.DayOfWeek + 6) % 7));
                return Summary(s, r, Enumerable.Range(0, 4).Reverse().Select(i => monday.AddDays(-7 * i))
                    .Select(d => (d.ToString("dd/MM", CultureInfo.InvariantCulture), d, d.AddDays(7))));
            });
            api.MapGet("/Jobs/MonthlySummary", (HttpRequest r) =>
            {
                var first = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
                return Summary(s, r, Enumerable.Range(0, 6).Reverse().Select(i => first.AddMonths(-i))
                    .Select(d => (d.ToString("MMM yyyy", CultureInfo.InvariantCulture), d, d.AddMonths(1))));
            });
        }

        static JsonArray TechArray(JsonObject j)
        {
            if (j["_techs"] is not JsonArray a) j["_techs"] = a = new JsonArray();
            return a;
        }

        public static IEnumerable<JsonObject> Techs(JsonObject j) => TechArray(j).Select(t => t.AsObject());

        static string TechList(Store s, JsonObject j, string field) =>
            string.Join(", ", Techs(j).Select(t => S(s.User(S(t, "TechnicianID")), field)));

        static bool Urgent(Store s, JsonObject j) =>
            I(j, "IsStateADhocUrgent") == 1 && S(s.Code(S(j, "TypeOfWorkID")), "Code") == "TOWRepair";

        static JsonObject Editable(JsonObject j) =>
            new[] { "Close", "Cancelled", "Rejected" }.Contains(S(j, "_status")) ? throw Bad("This job can no longer be changed") : j;

        static JsonObject Staffable(Store s, JsonObject j)
        {
            if (!new[] { "PendingAssignment", "PendingExecution", "PendingClosure" }.Contains(S(j, "_status")))
                throw Bad("Technicians can only be changed once the job is submitted for assignment");
            if (!IsManager(s.Actor)) throw Bad("Only a supervisor can change the technicians");
            return j;
        }

        /// <summary>Stores request keys on the job as sent (dates normalised); server-owned keys stay.</summary>
        static void Copy(JsonObject b, JsonObject j)
        {
            foreach (var (k, v) in b)
                if (!k.StartsWith("_") && !Fixed.Contains(k))
                    j[k == "AfterPictureID" ? "AfterpictureID" : k] = Norm(v);
            if (j["Priority"] != null && (I(j, "Priority") < 0 || I(j, "Priority") > 2)) j["Priority"] = null;
        }

        /// <summary>Records a technician's start, break, OMS or final end on a job, in that technician's
        /// allowed order; starting an unassigned job takes it (it leaves the available list).</summary>
        static JsonObject Work(Store s, JsonObject b, string status)
        {
            var u = s.Me;
            if (!IsTech(u)) throw Bad("Only technicians record work on a job");
            var j = s.Job(S(b, "JobID"));
            var code = S(j, "_status");
            if (code != "PendingAssignment" && code != "PendingExecution") throw Bad("Work is recorded only while the job is pending assignment or execution");
            if (B(j, "_final")) throw Bad("The job has reached its final end");
            var t = Techs(j).FirstOrDefault(x => S(x, "TechnicianID") == S(u, "ObjectID"));
            var now = S(t, "CurrentStatus");
            bool ok = status switch
            {
                "Start" => now != "Start" && now != "Final End",
                "Final End" => now == "Start" || now == "OMS",
                _ => now == "Start"
            };
            if (!ok) throw Bad($"Cannot record {status} while {now ?? "not started"}");
            if (status == "OMS" && string.IsNullOrEmpty(S(j, "DefectCause"))) throw Bad("Defect Cause is required");
            if (t == null) TechArray(j).Add(t = new JsonObject { ["TechnicianID"] = S(u, "ObjectID") });
            t["CurrentStatus"] = status;
            if (status == "Start")
            {
                if (code == "PendingAssignment") j["_status"] = "PendingExecution";
                j["ArrivalDateTime"] ??= Now;
                j["ActualStartDateTime"] ??= Now;
            }
            if (status == "Final End" && Techs(j).All(x => S(x, "CurrentStatus") is null or "Final End"))
            {
                j["_final"] = true;
                j["ActualEndDateTime"] ??= Now;
            }
            var m = new JsonObject
            {
                ["ObjectID"] = s.NewId(), ["JobID"] = S(j, "ObjectID"), ["TechnicianID"] = S(u, "ObjectID"), ["Status"] = status,
                ["Time"] = Now, ["Lat"] = S(b, "Latitude"), ["Lng"] = S(b, "Longitue")
            };
            s.Movements.Add(m);
            s.Touch(j);
            return MovementOut(s, m);
        }

        /// <summary>A movement row runs from its own time to the technician's next movement on the job.</summary>
        static JsonObject MovementOut(Store s, JsonObject m)
        {
            var same = s.Movements.Where(x => S(x, "JobID") == S(m, "JobID") && S(x, "TechnicianID") == S(m, "TechnicianID")).ToList();
            var next = same.ElementAtOrDefault(same.IndexOf(m) + 1);
            return new JsonObject
            {
                ["ObjectID"] = S(m, "ObjectID"), ["ObjectName"] = S(Find(s.Jobs, S(m, "JobID")), "ObjectNumber"),
                ["StartTime"] = S(m, "Time"), ["EndTime"] = S(m, "Status") == "Final End" ? S(m, "Time") : S(next, "Time"),
                ["Status"] = S(m, "Status"), ["IsStopWorking"] = S(m, "Status") == "Final End" ? "1" : "0",
                ["Technician"] = s.TechOut(s.User(S(m, "TechnicianID")), S(m, "Status")), ["VersionNumber"] = 1, ["CreatedDateTime"] = S(m, "Time")
            };
        }

        static JsonObject Checklists(Store s, JsonObject j, HttpRequest r, bool safety)
        {
            var service = Q(r, "TypeOfServiceID") ?? S(j, "TypeOfServiceID");
            return List(s.Checklists.Where(c => B(c, "Safety") == safety
                    && (c["TypeOfServiceIDs"] is not JsonArray ids || ids.Count == 0 || ids.Any(x => x.ToString() == service)))
                .Select(c => (JsonNode)ChecklistOut(s, S(c, "ObjectID"), null)));
        }

        /// <summary>Saves one answer per item of the job's selected checklist: response ids (of the
        /// item's response set) and remarks.</summary>
        static JsonObject SubmitChecklist(Store s, string jobId, JsonObject b, string key, string bag)
        {
            var j = Editable(s.Job(jobId));
            var c = Find(s.Checklists, S(j, key)) ?? throw Bad("Please select a checklist first");
            var answers = new JsonObject();
            foreach (var e in b["TaskChecklistItems"]?.AsArray() ?? new JsonArray())
            {
                var item = c["CheckListItems"].AsArray().FirstOrDefault(i => S(i, "ObjectID") == S(e, "ChecklistItemID")) ?? throw Bad("Unknown checklist item");
                var allowed = Find(s.ResponseSets, S(item, "ChecklistResponseSetID"))?["ChecklistResponses"]?.AsArray().Select(x => S(x, "ObjectID")).ToList() ?? new();
                var ids = e["ChecklistResponseIDs"]?.AsArray().Select(x => x.ToString()).ToList() ?? new();
                if (ids.Any(x => !allowed.Contains(x))) throw Bad("Unknown checklist response");
                if (ids.Count > 0 || !string.IsNullOrEmpty(S(e, "Remarks")))
                    answers[S(item, "ObjectID")] = new JsonObject { ["Ids"] = new JsonArray(ids.Select(x => (JsonNode)x).ToArray()), ["Remarks"] = S(e, "Remarks") };
            }
            j[bag] = answers;
            s.Touch(j);
            return JobOut(s, j);
        }

        static JsonObject ChecklistOut(Store s, string id, JsonNode answers)
        {
            if (Find(s.Checklists, id) is not JsonObject c) return null;
            var items = c["CheckListItems"].AsArray().Select(i =>
            {
                var o = i.DeepClone().AsObject();
                var set = Find(s.ResponseSets, S(i, "ChecklistResponseSetID"));
                o["ChecklistResponseSet"] = set?.DeepClone();
                var a = answers?[S(i, "ObjectID")];
                o["Response"] = a == null ? null : new JsonObject
                {
                    ["ObjectID"] = S(i, "ObjectID") + "-response", ["Description"] = S(i, "Description"), ["Remarks"] = S(a, "Remarks"),
                    ["SelectedResponses"] = new JsonArray(set?["ChecklistResponses"].AsArray().Where(x => a["Ids"].AsArray().Any(y => y.ToString() == S(x, "ObjectID")))
                        .Select(x => (JsonNode)new JsonObject
                        {
                            ["ObjectID"] = S(x, "ObjectID"), ["ObjectName"] = S(x, "ObjectName"), ["DisplayOrder"] = S(x, "DisplayOrder"), ["ObjectNumber"] = S(x, "ObjectID")
                        }).ToArray() ?? Array.Empty<JsonNode>())
                };
                return (JsonNode)o;
            });
            return new JsonObject
            {
                ["ObjectName"] = S(c, "ObjectName"), ["ObjectID"] = id, ["ObjectTypeName"] = B(c, "Safety") ? "OSafetyChecklist" : "OChecklist",
                ["FullPath"] = S(c, "ObjectName"), ["CheckListItems"] = new JsonArray(items.ToArray())
            };
        }

        static string SaveSignature(Store s, string base64)
        {
            try { Convert.FromBase64String(base64 ?? ""); }
            catch (FormatException) { throw Bad("Sorry, we couldn't obtain your signature."); }
            if (string.IsNullOrEmpty(base64)) throw Bad("Sorry, we couldn't obtain your signature.");
            var id = s.NewId();
            s.Files[id] = (Encoding.ASCII.GetBytes(base64), "text/plain");
            return id;
        }

        /// <summary>Counts stored jobs (not cancelled or rejected) per period by scheduled start, with
        /// those in progress, at OMS and at final end.</summary>
        static JsonArray Summary(Store s, HttpRequest r, IEnumerable<(string Name, DateTime From, DateTime To)> periods)
        {
            var jobs = s.Jobs.Where(j => !Closed.Contains(S(j, "_status"))
                && (Q(r, "routeID") == null || S(j, "RouteID") == Q(r, "routeID"))
                && (Q(r, "typeofserviceID") == null || S(j, "TypeOfServiceID") == Q(r, "typeofserviceID"))).ToList();
            return new JsonArray(periods.Select(p =>
            {
                var js = jobs.Where(j => (D(j, "ScheduledStartDateTime") ?? D(j, "CreatedDateTime")) is DateTime d && d >= p.From && d < p.To).ToList();
                bool Any(JsonObject j, params string[] st) => !B(j, "_final") && Techs(j).Any(t => st.Contains(S(t, "CurrentStatus")));
                return (JsonNode)new JsonObject
                {
                    ["Name"] = p.Name, ["Total"] = js.Count, ["InProgress"] = js.Count(j => Any(j, "Start", "Break")),
                    ["OMS"] = js.Count(j => Any(j, "OMS")), ["FinalEnd"] = js.Count(j => B(j, "_final"))
                };
            }).ToArray());
        }

        /// <summary>The job as the app reads it: stored fields plus resolved routes, equipment, codes,
        /// checklists with answers, technicians, signatures and the actions the caller may take now.</summary>
        public static JsonObject JobOut(Store s, JsonObject j)
        {
            var o = new JsonObject();
            foreach (var (k, v) in j)
                if (!k.StartsWith("_")) o[k] = v?.DeepClone();
            foreach (var k in CodeRefs) o[k] = s.CodeOut(S(j, k + "ID"));
            o["Route"] = s.RouteOut(S(j, "RouteID"));
            o["Equipment"] = Find(s.Equipments, S(j, "EquipmentID"))?.DeepClone();
            o["Location"] = s.LocationOut(S(j, "LocationID"));
            o["CheckList"] = ChecklistOut(s, S(j, "ChecklistID"), j["_answers"]);
            o["CheckListForSafety"] = ChecklistOut(s, S(j, "CheckListForSafetyID"), j["_safety"]);
            o["Technicians"] = new JsonArray(Techs(j).Select(t => (JsonNode)s.TechOut(s.User(S(t, "TechnicianID")), S(t, "CurrentStatus"))).ToArray());
            o["AssignedUsersString"] = TechList(s, j, "FullName");
            o["IsFinalEnd"] = B(j, "_final");
            o["CurrentStatus"] = S(s.Movements.Where(m => S(m, "JobID") == S(j, "ObjectID")).OrderBy(m => D(m, "Time")).LastOrDefault(), "Status");
            var code = S(j, "_status");
            bool owner = s.IsMe(S(j, "_createdBy"));
            o["CurrentActivity"] = s.Activity("OWork", JobFlow, code, owner, Urgent(s, j));
            o["CurrentActivityName"] = s.StatusName("OWork", code);
            o["IsDeletable"] = code == "Draft" && (owner || IsManager(s.Actor));
            o["SignatureURL"] = s.FileUrl(S(j["_sig"], "File"));
            o["ConfirmerName"] = S(j["_sig"], "Name");
            for (int n = 1; n <= 3; n++)
            {
                o["AdditionalSignatureURL" + n] = s.FileUrl(S(j["_add" + n], "File"));
                o["AdditionalSignatureURL" + n + "ID"] = S(j["_add" + n], "ID");
                o["ConfirmerName" + Ordinals[n - 1]] = S(j["_add" + n], "Name");
            }
            return o;
        }
    }
}
