// Stand-in for the Velvivex backend: daily claims and their OT/allowance/transport lines, weekly
// claim groupings, overtime (OT) requests and the OT hours computed from them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using static ApiServer.Store;

namespace ApiServer
{
    public static class ClaimEndpoints
    {
        static readonly string[] ClaimTypes = { "OT", "Allowance", "Transport" };
        static readonly string[] OTTypes = { "PH", "O", "R", "OT" };

        public static void Map(RouteGroupBuilder api, Store s)
        {
            // ---- daily claims ----
            api.MapGet("/DailyClaims", (HttpRequest r) =>
            {
                var statuses = Q(r, "statusCode")?.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
                return Page(s.Claims.Where(c => Visible(s, c) && (statuses == null || statuses.Contains(S(c, "_status")))
                        && Has(S(c, "ObjectNumber"), Q(r, "ClaimNumber")) && InRange(D(c, "DateOfClaims"), QD(r, "claimDateFrom"), QD(r, "claimDateTo")))
                    .OrderByDescending(c => D(c, "CreatedDateTime")).ThenByDescending(c => S(c, "ObjectNumber")).Select(c => (JsonNode)ClaimOut(s, c)), r);
            });

            api.MapPost("/DailyClaims", (JsonObject b) =>
            {
                var tech = s.Tech(S(b, "TechnicianID"));
                var c = new JsonObject { ["_status"] = "Draft", ["TechnicianID"] = S(tech, "ObjectID"), ["Items"] = new JsonArray() };
                c["DateOfClaims"] = ClaimDate(b);
                s.Created(c, "DC");
                s.Claims.Add(c);
                return ClaimOut(s, c);
            }).WithMetadata(new AuthRequired());

            api.MapGet("/DailyClaim/{id}", (string id) => ClaimOut(s, Claim(s, id)));

            api.MapPut("/DailyClaim", (JsonObject b) =>
            {
                var c = Editable(s, Claim(s, S(b, "ClaimID")));
                c["DateOfClaims"] = ClaimDate(b);
                if (b.ContainsKey("Remarks")) c["Remarks"] = S(b, "Remarks");
                s.Touch(c);
                return ClaimOut(s, c);
            });

            api.MapDelete("/DailyClaim/{id}", (string id) =>
            {
                var c = Claim(s, id);
                if (!B(ClaimOut(s, c), "IsDeletable")) throw Bad("Only a draft claim can be deleted, by its owner or a supervisor");
                s.Claims.Remove(c);
                s.Comments.RemoveAll(x => S(x, "SourceID") == id);
                s.Attachments.RemoveAll(x => S(x, "SourceID") == id);
                return Ok("Deleted");
            });

            // Submitting needs a line; querying or rejecting needs a comment that says why.
            api.MapPost("/DailyClaims/{id}/action/{action}", (string id, string action) =>
            {
                var c = Claim(s, id);
                if (action == "SubmitForApproval" && Items(c).Count == 0) throw Bad("Claim Item is required");
                if ((action == "Query" || action == "Reject") && !s.Comments.Any(x => S(x, "SourceID") == id))
                    throw Bad("Please add a comment before you query or reject the claim");
                s.Move(c, ApprovalFlow, action, Owner(s, c));
                return ClaimOut(s, c);
            });

            api.MapPost("/DailyClaims/{id}/item", (string id, JsonObject b) =>
            {
                var c = Editable(s, Claim(s, id));
                var item = new JsonObject { ["ObjectID"] = s.NewId(), ["ObjectNumber"] = $"{S(c, "ObjectNumber")}-{Items(c).Count + 1}", ["CreatedDateTime"] = Now };
                FillItem(s, c, item, b);
                ((JsonArray)c["Items"]).Add(item);
                s.Touch(c);
                return ItemOut(s, item);
            });

            api.MapPut("/DailyClaims/{id}/item/{itemId}", (string id, string itemId, JsonObject b) =>
            {
                var c = Editable(s, Claim(s, id));
                var item = Items(c).FirstOrDefault(i => S(i, "ObjectID") == itemId) ?? throw Bad("Claim item not found");
                FillItem(s, c, item, b);
                s.Touch(c);
                return ItemOut(s, item);
            });

            api.MapDelete("/DailyClaims/{id}/items/{itemId}", (string id, string itemId) =>
            {
                var c = Editable(s, Claim(s, id));
                var item = Items(c).FirstOrDefault(i => S(i, "ObjectID") == itemId) ?? throw Bad("Claim item not found");
                ((JsonArray)c["Items"]).Remove(item);
                s.Touch(c);
                return Ok("Deleted");
            });

            // OT requests a technician can still claim: approved and on no standing claim line.
            api.MapGet("/claim/otrequests/{userID}", (string userID) =>
            {
                var claimed = s.Claims.Where(c => !Closed.Contains(S(c, "_status"))).SelectMany(Items)
                    .Where(i => I(i, "ClaimType") == 0).Select(i => S(i, "ClaimTypeID")).ToHashSet();
                return new JsonArray(s.OTRequests.Where(o => S(o, "TechnicianID") == userID && S(o, "_status") == "Approved" && !claimed.Contains(S(o, "ObjectID")))
                    .OrderByDescending(o => D(o, "StartDateTime")).Select(o => (JsonNode)OTOut(s, o)).ToArray());
            });

            // Mileage defaults: continue from the caller's last line of that transport type.
            api.MapGet("/claim/default", (HttpRequest r) =>
            {
                var me = S(s.Me, "ObjectID");
                var last = s.Claims.Where(c => S(c, "TechnicianID") == me).SelectMany(Items)
                    .Where(i => I(i, "ClaimType") == 2 && S(s.Code(S(i, "ClaimTypeID")), "Code") == Q(r, "transportTypeString"))
                    .OrderBy(i => D(i, "CreatedDateTime")).LastOrDefault();
                return new JsonObject
                {
                    ["DefaultOdometer"] = last == null ? null : I(last, "OdometerTo"),
                    ["DefaultVehicleNumber"] = S(last, "VehicleNumber"), ["DestinationFrom"] = S(last, "DestinationTo")
                };
            });

            // Weekly claims: a technician's daily claims grouped by week (Monday first).
            api.MapGet("/weeklyclaim", (HttpRequest r) =>
            {
                var statuses = Q(r, "statusCode")?.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
                var weeks = s.Claims.Where(c => Visible(s, c) && D(c, "DateOfClaims") != null)
                    .GroupBy(c => (Tech: S(c, "TechnicianID"), Week: D(c, "DateOfClaims").Value.Date.AddDays(-(((int)D(c, "DateOfClaims").Value.DayOfWeek + 6) % 7))))
                    .Select(g => Weekly(s, g.Key.Tech, g.Key.Week, g.ToList()))
                    .Where(w => (statuses == null || statuses.Contains(S(w["CurrentActivity"], "CurrentActivityCode")))
                        && Has(S(w, "ObjectNumber"), Q(r, "weeklyClaimNumber")) && InRange(D(w, "WeekStart"), QD(r, "weekOfClaimFrom"), QD(r, "weekOfClaimTo")))
                    .OrderByDescending(w => D(w, "WeekStart"));
                return Page(weeks, r);
            });

            // ---- OT requests ----
            api.MapGet("/otrequests", (HttpRequest r) =>
            {
                var statuses = Q(r, "statusCode")?.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
                return Page(s.OTRequests.Where(o => Visible(s, o) && (statuses == null || statuses.Contains(S(o, "_status")))
                        && Has(S(o, "ObjectNumber"), Q(r, "objectNumber")) && InRange(D(o, "CreatedDateTime"), QD(r, "startDateTime"), QD(r, "endDateTime"))
                        && (Q(r, "otJobTypeID") == null || S(o, "OTJobTypeID") == Q(r, "otJobTypeID"))
                        && (Q(r, "reasonForOTID") == null || S(o, "ReasonForOTID") == Q(r, "reasonForOTID"))
                        && (Q(r, "otType") == null || S(o, "OTType") == Q(r, "otType")))
                    .OrderByDescending(o => D(o, "CreatedDateTime")).ThenByDescending(o => S(o, "ObjectNumber")).Select(o => (JsonNode)OTOut(s, o)), r);
            });

            api.MapGet("/otrequest/technicians", () =>
                new JsonArray(s.Users.Where(IsTech).Select(u => (JsonNode)s.TechOut(u)).ToArray()));

            api.MapGet("/otrequest/{id}", (string id) => OTOut(s, OT(s, id)));

            // Created as a draft (SaveAsDraft) or straight for approval (SubmitForApproval).
            api.MapPost("/otrequest", (JsonObject b) =>
            {
                var status = S(b, "CurrentActivity") switch
                {
                    "SaveAsDraft" => "Draft", "SubmitForApproval" => "PendingApproval", _ => throw Bad("Unknown activity")
                };
                var o = new JsonObject { ["_status"] = status };
                FillOT(s, o, b, "Remarks");
                s.Created(o, "OT");
                s.OTRequests.Add(o);
                return OTOut(s, o);
            });

            api.MapPut("/otrequest", (JsonObject b) =>
            {
                var o = OT(s, S(b, "otRequestID"));
                if (S(o, "_status") != "Draft" && S(o, "_status") != "Queried") throw Bad("This OT request can no longer be changed");
                FillOT(s, o, b, "Remark");
                s.Touch(o);
                return OTOut(s, o);
            });

            api.MapPost("/otrequests/{id}/action/{action}", (string id, string action) =>
            {
                var o = OT(s, id);
                s.Move(o, ApprovalFlow, action, Owner(s, o));
                return OTOut(s, o);
            });

            api.MapDelete("/otrequest/{id}", (string id) =>
            {
                var o = OT(s, id);
                if (!B(OTOut(s, o), "IsDeletable")) throw Bad("Only a draft OT request can be deleted, by its owner or a supervisor");
                s.OTRequests.Remove(o);
                return Ok("Deleted");
            });

            // Hours of the asked span, and the technician's standing OT hours of that month.
            api.MapPost("/otrequest/ActualOTHours", (JsonObject b) =>
            {
                var t = s.Tech(S(b, "TechnicianID"));
                var h = s.OTHours(D(b, "StartDateTime"), D(b, "EndDateTime"));
                return new JsonObject
                {
                    ["CurrentOTHours"] = Round(h.Hours), ["BreakTime"] = Round(h.Break), ["ActualOTHours"] = Round(h.Actual),
                    ["TotalOTHours"] = Round(s.OTTotals(S(t, "ObjectID"), D(b, "StartDateTime") ?? DateTime.Today, false).Actual)
                };
            });

            api.MapGet("/otrequest/GetTotalWorkingHours/{technicianId}", (string technicianId) =>
            {
                var approved = s.OTTotals(S(s.Tech(technicianId), "ObjectID"), DateTime.Today, true);
                return new JsonObject
                {
                    ["OTHours"] = Round(approved.Hours), ["BreakTime"] = Round(approved.Break), ["ActualOTHours"] = Round(approved.Actual),
                    ["TotalOTHoursOfTheMonth"] = Round(s.OTTotals(technicianId, DateTime.Today, false).Actual)
                };
            });
        }

        static JsonObject Claim(Store s, string id) => Find(s.Claims, id) ?? throw Bad("Claim not found");
        static JsonObject OT(Store s, string id) => Find(s.OTRequests, id) ?? throw Bad("OT request not found");
        static List<JsonObject> Items(JsonObject c) => (c["Items"] as JsonArray ?? new JsonArray()).Select(i => i.AsObject()).ToList();
        static bool Owner(Store s, JsonObject o) => s.IsMe(S(o, "TechnicianID")) || s.IsMe(S(o, "_createdBy"));

        /// <summary>A technician-only caller sees their own claims and OT requests; others see all.</summary>
        static bool Visible(Store s, JsonObject o) => !TechOnly(s.Actor) || Owner(s, o);

        static JsonObject Editable(Store s, JsonObject c) =>
            S(c, "_status") is "Draft" or "Queried" ? c : throw Bad("This claim can no longer be changed");

        static string ClaimDate(JsonObject b)
        {
            var d = D(b, "DateOfClaims") ?? throw Bad("Date Of Claims is required");
            if (d.Date > DateTime.Today) throw Bad("Date Of Claims can't be future date");
            return Ds(d);
        }

        /// <summary>Checks and stores one claim line. OT lines take their times from an approved OT
        /// request of the claim's technician; mileage derives distance from the odometer and the
        /// amount from MileageRate; an allowance's amount is its type's; other transport needs its own figure.</summary>
        static void FillItem(Store s, JsonObject c, JsonObject item, JsonObject b)
        {
            int type = I(b, "ClaimItemType");
            string typeId = S(b, "ClaimTypeID");
            if (type < 0 || type > 2) throw Bad("Unknown claim type");
            DateTime? start = D(b, "StartDateTime"), end = D(b, "EndDateTime");
            double distance = N(b, "Distance"), amount = N(b, "Amount");
            if (type == 0)
            {
                var ot = Find(s.OTRequests, typeId) ?? throw Bad("OT request not found");
                if (S(ot, "TechnicianID") != S(c, "TechnicianID") || S(ot, "_status") != "Approved") throw Bad("Only your approved OT requests can be claimed");
                if (s.Claims.Where(x => !Closed.Contains(S(x, "_status"))).SelectMany(Items).Any(i => i != item && I(i, "ClaimType") == 0 && S(i, "ClaimTypeID") == typeId))
                    throw Bad($"{S(ot, "ObjectNumber")} is already claimed");
                start = D(ot, "StartDateTime"); end = D(ot, "EndDateTime");
            }
            else if (type == 1)
            {
                amount = N(s.CodeOf("AllowanceType", typeId), "Amount");
                if (start == null || end == null || end <= start) throw Bad("End Date Time must be after Start Date Time");
            }
            else if (S(s.CodeOf("TransportType", typeId), "Code").Contains("mileage", StringComparison.OrdinalIgnoreCase))
            {
                if (string.IsNullOrEmpty(S(b, "VehicleNumber"))) throw Bad("Vehicle Number is required");
                if (I(b, "ODOMeterTo") <= I(b, "ODOMeterFrom")) throw Bad("ODO Meter To must be greater than ODO Meter From");
                distance = I(b, "ODOMeterTo") - I(b, "ODOMeterFrom");
                amount = Round(distance * N(s.Settings, "MileageRate"));
            }
            else if (amount <= 0) throw Bad("Amount is required");
            item["ClaimType"] = type; item["ClaimTypeID"] = typeId;
            item["StartDateTime"] = Ds(start); item["EndDateTime"] = Ds(end);
            item["DestinationFrom"] = S(b, "DestinationFrom"); item["DestinationTo"] = S(b, "DestinationTo");
            item["Distance"] = distance; item["Amount"] = amount; item["Remarks"] = S(b, "Remarks");
            item["VehicleNumber"] = S(b, "VehicleNumber");
            item["OdometerFrom"] = I(b, "ODOMeterFrom"); item["OdometerTo"] = I(b, "ODOMeterTo");
        }

        static JsonObject ItemOut(Store s, JsonObject i)
        {
            var o = i.DeepClone().AsObject();
            int type = I(i, "ClaimType");
            o["ClaimTypeText"] = ClaimTypes[type];
            o["AllowanceType"] = type == 1 ? s.Ref(S(i, "ClaimTypeID")) : null;
            o["TransportType"] = type == 2 ? s.Ref(S(i, "ClaimTypeID")) : null;
            o["OTRequest"] = type == 0 && Find(s.OTRequests, S(i, "ClaimTypeID")) is JsonObject ot ? OTOut(s, ot) : null;
            return o;
        }

        static JsonObject ClaimOut(Store s, JsonObject c)
        {
            var status = S(c, "_status");
            bool owner = Owner(s, c);
            return new JsonObject
            {
                ["ObjectID"] = S(c, "ObjectID"), ["ObjectNumber"] = S(c, "ObjectNumber"), ["DateOfClaims"] = S(c, "DateOfClaims"),
                ["Technician"] = s.TechOut(s.User(S(c, "TechnicianID"))), ["Remarks"] = S(c, "Remarks"),
                ["CurrentActivityName"] = s.StatusName("OClaim", status), ["CurrentActivity"] = s.Activity("OClaim", ApprovalFlow, status, owner),
                ["DailyClaimItems"] = new JsonArray(Items(c).Select(i => (JsonNode)ItemOut(s, i)).ToArray()),
                ["IsDeletable"] = status == "Draft" && (owner || IsManager(s.Actor)),
                ["CreatedUser"] = S(c, "CreatedUser"), ["CreatedDateTime"] = S(c, "CreatedDateTime"),
                ["ModifiedUser"] = S(c, "ModifiedUser"), ["ModifiedDateTime"] = S(c, "ModifiedDateTime"),
                ["AssignedUsersString"] = s.Assigned(status, S(c, "TechnicianID"))
            };
        }

        /// <summary>A week stands approved when all its claims are, pending while any is, else draft.</summary>
        static JsonObject Weekly(Store s, string techId, DateTime week, List<JsonObject> claims)
        {
            var codes = claims.Select(c => S(c, "_status")).ToList();
            var code = codes.All(x => x == "Approved") ? "Approved" : codes.Contains("PendingApproval") ? "PendingApproval" : "Draft";
            JsonArray Of(int type) => new(claims.Where(c => Items(c).Any(i => I(i, "ClaimType") == type)).Select(c => (JsonNode)new JsonObject
            {
                ["Claim"] = new JsonObject
                {
                    ["ObjectID"] = S(c, "ObjectID"), ["ObjectNumber"] = S(c, "ObjectNumber"), ["CurrentActivityName"] = s.StatusName("OClaim", S(c, "_status")),
                    ["CreatedDateTime"] = S(c, "CreatedDateTime"), ["ModifiedDateTime"] = S(c, "ModifiedDateTime")
                }
            }).ToArray());
            return new JsonObject
            {
                ["ObjectID"] = $"{techId}-{week:yyyyMMdd}", ["ObjectNumber"] = $"WC-{week:yyyyMMdd}-{S(s.User(techId), "StaffNumber")}",
                ["WeekStart"] = Ds(week), ["WeekOfClaims"] = $"{week.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture)} - {week.AddDays(6).ToString("dd/MM/yyyy", CultureInfo.InvariantCulture)}",
                ["TechnicianID"] = techId, ["Technician"] = s.TechOut(s.User(techId)),
                ["CurrentActivity"] = s.Activity("OClaim", Array.Empty<Step>(), code, false),
                ["OTClaimItems"] = Of(0), ["AllowanceItems"] = Of(1), ["TransportItems"] = Of(2),
                ["CreatedDateTime"] = claims.Select(c => S(c, "CreatedDateTime")).Min(), ["ModifiedDateTime"] = claims.Select(c => S(c, "ModifiedDateTime")).Max()
            };
        }

        /// <summary>Checks and stores an OT request's fields; the span must not overlap another standing
        /// request of the same technician.</summary>
        static void FillOT(Store s, JsonObject o, JsonObject b, string remarksKey)
        {
            var tech = s.Tech(S(b, "technicianID"));
            s.CodeOf("OTJobType", S(b, "otJobTypeID"));
            s.CodeOf("ReasonForOT", S(b, "reasonForOTID"));
            int type = I(b, "otType");
            if (type < 0 || type > 3) throw Bad("OT Type is required");
            DateTime? start = D(b, "startDateTime"), end = D(b, "endDateTime");
            if (start == null || end == null || end <= start) throw Bad("End Date Time must be after Start Date Time");
            var clash = s.OTRequests.FirstOrDefault(x => x != o && S(x, "TechnicianID") == S(tech, "ObjectID") && !Closed.Contains(S(x, "_status"))
                && D(x, "StartDateTime") < end && D(x, "EndDateTime") > start);
            if (clash != null) throw Bad($"The time overlaps {S(clash, "ObjectNumber")}");
            o["TechnicianID"] = S(tech, "ObjectID"); o["OTJobTypeID"] = S(b, "otJobTypeID"); o["ReasonForOTID"] = S(b, "reasonForOTID");
            o["OTType"] = type; o["StartDateTime"] = Ds(start); o["EndDateTime"] = Ds(end);
            o["Remarks"] = S(b, remarksKey); o["IsChargeable"] = I(b, "isChargeableToCustomer");
        }

        public static JsonObject OTOut(Store s, JsonObject o)
        {
            var status = S(o, "_status");
            bool owner = Owner(s, o);
            var h = s.OTHours(D(o, "StartDateTime"), D(o, "EndDateTime"));
            return new JsonObject
            {
                ["ObjectID"] = S(o, "ObjectID"), ["ObjectNumber"] = S(o, "ObjectNumber"), ["VersionNumber"] = 1,
                ["Technician"] = s.TechOut(s.User(S(o, "TechnicianID"))), ["OTType"] = OTTypes[Math.Clamp(I(o, "OTType"), 0, 3)],
                ["StartDateTime"] = S(o, "StartDateTime"), ["EndDateTime"] = S(o, "EndDateTime"),
                ["ReasonForOT"] = s.Ref(S(o, "ReasonForOTID")), ["OTJobType"] = s.Ref(S(o, "OTJobTypeID")),
                ["CurrentActivityName"] = s.StatusName("OOTRequest", status), ["CurrentActivity"] = s.Activity("OOTRequest", ApprovalFlow, status, owner),
                ["CurrentOTHours"] = Round(h.Hours), ["BreakTime"] = Round(h.Break), ["ActualOTHours"] = Round(h.Actual),
                ["TotalOTHours"] = Round(s.OTTotals(S(o, "TechnicianID"), D(o, "StartDateTime") ?? DateTime.Today, false).Actual),
                ["IsChargeableToCustomer"] = I(o, "IsChargeable") == 1 ? "Yes" : "No", ["Remarks"] = S(o, "Remarks"),
                ["IsDeletable"] = status == "Draft" && (owner || IsManager(s.Actor)),
                ["CreatedUser"] = S(o, "CreatedUser"), ["CreatedDateTime"] = S(o, "CreatedDateTime"),
                ["ModifiedUser"] = S(o, "ModifiedUser"), ["ModifiedDateTime"] = S(o, "ModifiedDateTime"),
                ["AssignedUsersString"] = s.Assigned(status, S(o, "TechnicianID"))
            };
        }
    }
}
