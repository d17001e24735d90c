// Stand-in for the Velvivex backend: the in-memory store behind the API server stand-in,
// loaded from seed.json, with the lookups, sessions, workflows and output shapes the endpoints share.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Http;

namespace ApiServer
{
    /// <summary>An error answered as {"Message": ...} with the given HTTP status.</summary>
    public class ApiError : Exception
    {
        public int Code;
        public ApiError(int code, string message) : base(message) { Code = code; }
    }

    /// <summary>Marks an endpoint whose caller must send Basic LoginName:SessionKey.</summary>
    public class AuthRequired { }

    public class Session
    {
        public string Token, Key, UserID;
        public DateTime Created;
    }

    /// <summary>One workflow step. Who: A anyone, M manager, O owner or manager, U/N urgent/non-urgent
    /// drafts only, H accepted but never offered.</summary>
    public record Step(string From, string Action, string To, string Who);

    public class Store
    {
        public const string Fmt = "yyyy-MM-dd'T'HH:mm:ss";
        public JsonObject Settings, Statuses, ActionNames, RoleNames;
        public List<JsonObject> Users, Routes, Codes, Equipments, Checklists, ResponseSets, AttachmentTypes,
            Jobs, Claims, OTRequests, Comments, Attachments, Movements;
        public Dictionary<string, (byte[] Data, string Type)> Files = new();
        public Dictionary<string, Session> Sessions = new();
        public Session Current;
        public string Base;
        int seq = 1000;

        public static readonly Step[] JobFlow =
        {
            new("Draft", "SubmitForAssignment", "PendingAssignment", "N"),
            new("Draft", "SubmitForApproval", "PendingManagerApproval", "U"),
            new("Draft", "SubmitForManagerApproval", "PendingManagerApproval", "H"),
            new("Draft", "Cancel", "Cancelled", "O"),
            new("PendingManagerApproval", "ManagerApprove", "PendingAssignment", "M"),
            new("PendingManagerApproval", "WorkReject", "Rejected", "M"),
            new("PendingAssignment", "SubmitForExecution", "PendingExecution", "A"),
            new("PendingAssignment", "Cancel", "Cancelled", "M"),
            new("PendingExecution", "SubmitForClosure", "PendingClosure", "A"),
            new("PendingClosure", "Close", "Close", "M"),
            new("PendingClosure", "WorkReject", "PendingExecution", "M"),
        };

        /// <summary>Claims and OT requests share this approval flow.</summary>
        public static readonly Step[] ApprovalFlow =
        {
            new("Draft", "SubmitForApproval", "PendingApproval", "O"),
            new("Draft", "Cancel", "Cancelled", "O"),
            new("PendingApproval", "Approve", "Approved", "M"),
            new("PendingApproval", "Query", "Queried", "M"),
            new("PendingApproval", "Reject", "Rejected", "M"),
            new("Queried", "SubmitForApproval", "PendingApproval", "O"),
            new("Queried", "Cancel", "Cancelled", "O"),
        };

        public Store(string seedPath)
        {
            var seed = JsonNode.Parse(File.ReadAllText(seedPath)).AsObject();
            ResolveDates(seed);
            List<JsonObject> L(string k) => seed[k]?.AsArray().Select(n => n.DeepClone().AsObject()).ToList() ?? new();
            JsonObject O(string k) => seed[k]?.DeepClone().AsObject() ?? new();
            Settings = O("Settings"); Statuses = O("Statuses"); ActionNames = O("ActionNames"); RoleNames = O("RoleNames");
            Users = L("Users"); Routes = L("Routes"); Codes = L("Codes"); Equipments = L("Equipments");
            Checklists = L("Checklists"); ResponseSets = L("ResponseSets"); AttachmentTypes = L("AttachmentTypes");
            Jobs = L("Jobs"); Claims = L("Claims"); OTRequests = L("OTRequests"); Comments = L("Comments");
            Attachments = L("Attachments"); Movements = L("Movements");
        }

        /// <summary>Seed dates are written relative to today: "@-2 09:00" is two days ago at 09:00.</summary>
        static void ResolveDates(JsonNode node)
        {
            if (node is JsonObject o)
                foreach (var k in o.Select(p => p.Key).ToList())
                {
                    if (o[k] is JsonValue v && v.TryGetValue(out string s) && s.StartsWith("@"))
                    {
                        var parts = s[1..].Split(' ');
                        var d = DateTime.Today.AddDays(int.Parse(parts[0], CultureInfo.InvariantCulture));
                        if (parts.Length > 1) d = d.Add(TimeSpan.Parse(parts[1], CultureInfo.InvariantCulture));
                        o[k] = Ds(d);
                    }
                    else ResolveDates(o[k]);
                }
            else if (node is JsonArray a)
                foreach (var n in a) ResolveDates(n);
        }

        // ---- values ----
        public static string Ds(DateTime? d) => d?.ToString(Fmt, CultureInfo.InvariantCulture);
        public static string Now => Ds(DateTime.Now);

        /// <summary>Reads ISO dates as the client sends them (with or without offset) as local wall-clock time.</summary>
        public static DateTime? Dt(string s)
        {
            if (string.IsNullOrWhiteSpace(s) || !DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out var d))
                return null;
            if (d.Kind == DateTimeKind.Utc) d = d.ToLocalTime();
            return DateTime.SpecifyKind(d, DateTimeKind.Unspecified);
        }

        public static string S(JsonNode o, string k)
        {
            if (o is not JsonObject obj || obj[k] is not JsonValue v) return null;
            return v.TryGetValue(out string s) ? s : v.ToJsonString();
        }
        public static DateTime? D(JsonNode o, string k) => Dt(S(o, k));
        public static double N(JsonNode o, string k) =>
            double.TryParse(S(o, k), NumberStyles.Any, CultureInfo.InvariantCulture, out var d) ? d : 0;
        public static int I(JsonNode o, string k) => (int)N(o, k);
        public static bool B(JsonNode o, string k) => bool.TryParse(S(o, k), out var b) && b;
        public static string Q(HttpRequest r, string k) =>
            r.Query.TryGetValue(k, out var v) && !string.IsNullOrEmpty(v.ToString()) ? v.ToString() : null;
        public static DateTime? QD(HttpRequest r, string k) => Dt(Q(r, k));
        public static int QI(HttpRequest r, string k, int def) => int.TryParse(Q(r, k), out var i) ? i : def;
        public static bool? QB(HttpRequest r, string k) => bool.TryParse(Q(r, k), out var b) ? b : null;
        public static bool Has(string text, string part) =>
            part == null || (text ?? "").Contains(part, StringComparison.OrdinalIgnoreCase);
        public static bool InRange(DateTime? v, DateTime? from, DateTime? to) =>
            v == null ? from == null && to == null
                      : (from == null || v.Value.Date >= from.Value.Date) && (to == null || v.Value.Date <= to.Value.Date);
        public static double Round(double d) => Math.Round(d, 2);

        /// <summary>Copies a request value, turning any ISO date string into the stored local form.</summary>
        public static JsonNode Norm(JsonNode v) =>
            v is JsonValue jv && jv.TryGetValue(out string s) && s.Length >= 19 && s[4] == '-' && s[10] == 'T' && Dt(s) is DateTime d
                ? Ds(d) : v?.DeepClone();

        public static ApiError Bad(string message) => new(400, message);
        public static JsonObject Ok(string message = "Success") => new() { ["Status"] = 1, ["Message"] = message };
        public string NewId() => Guid.NewGuid().ToString();
        public string Next(string prefix) => $"{prefix}-{++seq:D6}";
        public string FileUrl(string id) => id == null ? null : $"{Base}/file/{id}";

        public static JsonObject List(IEnumerable<JsonNode> items) => new()
        {
            ["Status"] = 1, ["Message"] = null, ["List"] = new JsonArray(items.ToArray()), ["TotalPage"] = 1, ["CurrentPage"] = 1
        };

        /// <summary>One page of a list: pageNumber is 1-based, pageSize defaults to 10, TotalPage is at least 1.</summary>
        public static JsonObject Page(IEnumerable<JsonNode> items, HttpRequest r)
        {
            var all = items.ToList();
            int size = Math.Max(1, QI(r, "pageSize", 10)), page = Math.Max(1, QI(r, "pageNumber", 1));
            var o = List(all.Skip((page - 1) * size).Take(size));
            o["TotalPage"] = Math.Max(1, (all.Count + size - 1) / size);
            o["CurrentPage"] = page;
            return o;
        }

        // ---- lookups ----
        public static JsonObject Find(List<JsonObject> list, string id) =>
            id == null ? null : list.FirstOrDefault(o => S(o, "ObjectID") == id);
        public JsonObject User(string id) => Find(Users, id);
        public JsonObject Code(string id) => Find(Codes, id);
        public JsonObject Job(string id) => Find(Jobs, id) ?? throw Bad("Job not found");
        public JsonObject Tech(string id) =>
            User(id) is JsonObject u && IsTech(u) ? u : throw Bad("Technician not found");
        public JsonObject CodeOf(string type, string id) =>
            Code(id) is JsonObject c && S(c, "CodeType") == type ? c : throw Bad($"Unknown {type}");

        public static bool Role(JsonObject u, string role) => u?["Roles"]?.AsArray().Any(r => r.ToString() == role) == true;
        public static bool IsManager(JsonObject u) => Role(u, "WORKSUPERVISOR") || Role(u, "WORKMANAGERPRIVATE");
        public static bool IsTech(JsonObject u) => Role(u, "WORKTECHNICIAN");
        public static bool TechOnly(JsonObject u) => IsTech(u) && u["Roles"].AsArray().Count == 1;
        public string Name(string userId) => S(User(userId), "FullName");

        public JsonObject CodeOut(string id)
        {
            if (Code(id) is not JsonObject c) return null;
            var o = c.DeepClone().AsObject();
            o["CodeTypeID"] = S(c, "CodeType"); o["VersionNumber"] = 1; o["IsDeleted"] = 0;
            return o;
        }

        /// <summary>A code in the small {ObjectID, ObjectName, ObjectNumber} form of reasons, job types and claim types.</summary>
        public JsonObject Ref(string id) => Code(id) is JsonObject c
            ? new() { ["ObjectID"] = id, ["ObjectName"] = S(c, "ObjectName"), ["ObjectNumber"] = S(c, "Code"), ["VersionNumber"] = 1 }
            : null;

        public JsonObject RouteOut(string id) => Find(Routes, id) is JsonObject r
            ? new() { ["ObjectID"] = id, ["ObjectName"] = S(r, "ObjectName"), ["ObjectNumber"] = S(r, "ObjectNumber"), ["VersionNumber"] = 1 }
            : null;

        public JsonObject LocationOut(string id) =>
            Equipments.Select(e => e["Location"]).FirstOrDefault(l => S(l, "ObjectID") == id && id != null)?.DeepClone().AsObject();

        public JsonObject TechOut(JsonObject u, string status = null) => u == null ? null : new()
        {
            ["ObjectID"] = S(u, "ObjectID"), ["ObjectName"] = S(u, "FullName"), ["ObjectNumber"] = S(u, "StaffNumber"),
            ["TechnicianID"] = S(u, "ObjectID"), ["TechnicianName"] = S(u, "FullName"),
            ["TechnicianCode"] = S(u, "TechnicianCode"), ["CurrentStatus"] = status,
            ["ActualOTHours"] = Round(OTTotals(S(u, "ObjectID"), DateTime.Today, true).Actual)
        };

        // ---- sessions ----
        public bool Expired(Session s)
        {
            if ((DateTime.Now - s.Created).TotalHours <= N(Settings, "LoginLimitHour")) return false;
            Sessions.Remove(s.Token);
            if (Current == s) Current = null;
            return true;
        }

        /// <summary>Checks the Basic header when sent (401 if it names no live session) and makes its
        /// session the current one. The app sends identity on a few calls only, so every other call
        /// acts for the session last seen (one device talks to this stand-in).</summary>
        public void Authenticate(HttpContext h)
        {
            Base = $"{h.Request.Scheme}://{h.Request.Host}/mws/api";
            string header = h.Request.Headers.Authorization;
            if (header != null && header.StartsWith("Basic "))
            {
                string[] pair;
                try { pair = Encoding.UTF8.GetString(Convert.FromBase64String(header[6..])).Split(':', 2); }
                catch (FormatException) { throw new ApiError(401, "Session expired"); }
                var s = Sessions.Values.FirstOrDefault(x => pair.Length == 2 && x.Key == pair[1] && S(User(x.UserID), "LoginName") == pair[0]);
                if (s == null || Expired(s)) throw new ApiError(401, "Session expired");
                Current = s;
            }
            else if (h.GetEndpoint()?.Metadata.GetMetadata<AuthRequired>() != null)
                throw new ApiError(401, "Authorization required");
        }

        public JsonObject Actor => Current != null && !Expired(Current) ? User(Current.UserID) : null;
        public JsonObject Me => Actor ?? throw new ApiError(401, "Session expired");
        public string ActorId => S(Actor, "ObjectID");
        public string ActorName => S(Actor, "FullName");
        public bool IsMe(string userId) => userId != null && userId == ActorId;

        // ---- workflows ----
        public string StatusName(string type, string code) =>
            Statuses[type]?.AsArray().FirstOrDefault(s => S(s, "StatusCode") == code) is JsonNode n ? S(n, "StatusName") : code;

        string AnyStatusName(string code) => Statuses.SelectMany(p => p.Value.AsArray())
            .FirstOrDefault(n => S(n, "StatusCode") == code) is JsonNode n ? S(n, "StatusName") : code;

        static bool Allowed(Step s, JsonObject actor, bool owner, bool urgent, bool offering) => s.Who switch
        {
            "M" => IsManager(actor),
            "O" => owner || IsManager(actor),
            "U" => !offering || urgent,
            "N" => !offering || !urgent,
            "H" => !offering,
            _ => true
        };

        public JsonObject Activity(string type, Step[] flow, string code, bool owner, bool urgent = false)
        {
            var actions = flow.Where(s => s.From == code && Allowed(s, Actor, owner, urgent, true))
                .Select(s => (JsonNode)new JsonObject { ["ActionCode"] = s.Action, ["ActionName"] = S(ActionNames, s.Action) ?? s.Action });
            return new() { ["CurrentActivityCode"] = code, ["CurrentActivityName"] = StatusName(type, code), ["WorkflowActions"] = new JsonArray(actions.ToArray()) };
        }

        /// <summary>Moves an item's "_status" by an action, or answers 400 when the status or role does not allow it.</summary>
        public void Move(JsonObject item, Step[] flow, string action, bool owner, bool urgent = false)
        {
            var from = S(item, "_status");
            var step = flow.FirstOrDefault(s => s.From == from && s.Action == action)
                ?? throw Bad($"{S(ActionNames, action) ?? action} is not available while {AnyStatusName(from)}");
            if (!Allowed(step, Actor, owner, urgent, false)) throw Bad("You are not allowed to do this action");
            item["_status"] = step.To;
            Touch(item);
        }

        public void Touch(JsonObject item)
        {
            item["ModifiedUser"] = ActorName;
            item["ModifiedDateTime"] = Now;
        }

        public void Created(JsonObject item, string prefix)
        {
            item["ObjectID"] = NewId();
            item["ObjectNumber"] = Next(prefix);
            item["_createdBy"] = ActorId;
            item["CreatedUser"] = ActorName;
            item["CreatedDateTime"] = Now;
            Touch(item);
        }

        /// <summary>Who the item waits on: approvers while pending, else its owner.</summary>
        public string Assigned(string status, string ownerId) => status switch
        {
            "PendingApproval" => string.Join(", ", Users.Where(IsManager).Select(u => S(u, "FullName"))),
            "Draft" or "Queried" => Name(ownerId),
            _ => null
        };

        // ---- overtime hours ----
        /// <summary>Hours of one span: the break is OTBreakHours for each full OTBreakEveryHours.</summary>
        public (double Hours, double Break, double Actual) OTHours(DateTime? start, DateTime? end)
        {
            if (start == null || end == null || end <= start) return (0, 0, 0);
            var h = (end.Value - start.Value).TotalHours;
            var every = N(Settings, "OTBreakEveryHours");
            var br = every > 0 ? Math.Floor(h / every) * N(Settings, "OTBreakHours") : 0;
            return (h, br, h - br);
        }

        public static readonly string[] Closed = { "Cancelled", "Rejected" };

        /// <summary>Sums a technician's OT requests of the month of <paramref name="day"/>; approvedOnly
        /// counts approved ones, else every request still standing.</summary>
        public (double Hours, double Break, double Actual) OTTotals(string techId, DateTime day, bool approvedOnly)
        {
            double h = 0, b = 0, a = 0;
            foreach (var o in OTRequests.Where(o => S(o, "TechnicianID") == techId
                         && (approvedOnly ? S(o, "_status") == "Approved" : !Closed.Contains(S(o, "_status")))))
            {
                var s = D(o, "StartDateTime");
                if (s == null || s.Value.Year != day.Year || s.Value.Month != day.Month) continue;
                var x = OTHours(s, D(o, "EndDateTime"));
                h += x.Hours; b += x.Break; a += x.Actual;
            }
            return (h, b, a);
        }
    }
}
