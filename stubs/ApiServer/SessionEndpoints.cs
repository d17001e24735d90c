// Stand-in for the Velvivex backend: session, settings, codes, routes, duty, equipment and the
// technician map (what the app's ApiService calls under /session, /generic, /work, /route, /duty ...).
using System;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using static ApiServer.Store;

namespace ApiServer
{
    public static class SessionEndpoints
    {
        public static void Map(RouteGroupBuilder api, Store s)
        {
            // Login: a wrong name or password answers Status 0 with the message the app toasts.
            api.MapPost("/session/logon", (JsonObject b) =>
            {
                var u = s.Users.FirstOrDefault(x => string.Equals(S(x, "LoginName"), S(b, "UserName"), StringComparison.OrdinalIgnoreCase));
                if (u == null || S(u, "Password") != S(b, "Password"))
                    return new JsonObject { ["Status"] = 0, ["Message"] = "Invalid user name or password" };
                u["DeviceUUID"] = S(b, "DeviceUUID");
                u["PushToken"] = S(b, "PushToken");
                var session = new Session { Token = s.NewId(), Key = s.NewId(), UserID = S(u, "ObjectID"), Created = DateTime.Now };
                s.Sessions[session.Token] = session;
                s.Current = session;
                return UserInfo(s, u, session, S(b, "OneSignalID"));
            });

            api.MapGet("/session/logoff/{token}", (string token) =>
            {
                if (!s.Sessions.Remove(token)) return new JsonObject { ["Status"] = 0, ["Message"] = "Session not found" };
                if (s.Current?.Token == token) s.Current = null;
                return Ok();
            });

            api.MapGet("/session/forgetpassword", (HttpRequest r) =>
            {
                var u = s.Users.FirstOrDefault(x => string.Equals(S(x, "Email"), Q(r, "Email"), StringComparison.OrdinalIgnoreCase))
                    ?? throw Bad("This email is not registered");
                u["PasswordResetRequested"] = Now;
                var o = Ok("Reset password email has been sent");
                o["IsSent"] = true;
                return o;
            });

            // Success is the exact message "Success", which the app checks.
            api.MapPost("/session/ChangePassword", (JsonObject b) =>
            {
                var u = s.Users.FirstOrDefault(x => S(x, "LoginName") == S(b, "LoginName")) ?? throw Bad("User not found");
                if (S(u, "Password") != S(b, "OldPassword")) throw Bad("Current password is incorrect");
                if (string.IsNullOrEmpty(S(b, "NewPassword"))) throw Bad("New Password is required");
                if (S(b, "NewPassword") != S(b, "RetypeNewPassword")) throw Bad("Re-Type New Password isn't match");
                u["Password"] = S(b, "NewPassword");
                u["IsNeedToChangePwd"] = false;
                return Ok();
            });

            api.MapGet("/GetFSMSSetting", () => new JsonObject
            {
                ["AppMapTrackingInterval"] = I(s.Settings, "AppMapTrackingInterval"),
                ["LoginLimitHour"] = N(s.Settings, "LoginLimitHour")
            });

            api.MapGet("/generic/CurrentDateTime", () => Results.Json(Now));

            api.MapGet("/generic/AvailableStatus", (HttpRequest r) =>
                s.Statuses[Q(r, "objectTypeName") ?? ""]?.DeepClone() ?? new JsonArray());

            // Codes of a type (all of them, or the children of parentID); with RouteID instead, the
            // types of service the route's jobs use.
            api.MapGet("/work/code", (HttpRequest r) =>
            {
                if (r.Query.ContainsKey("RouteID") && !r.Query.ContainsKey("CodeType"))
                {
                    var route = Q(r, "RouteID");
                    var used = s.Jobs.Where(j => route == null || S(j, "RouteID") == route).Select(j => S(j, "TypeOfServiceID")).ToHashSet();
                    return List(s.Codes.Where(c => S(c, "CodeType") == "TypeOfService" && (route == null || used.Contains(S(c, "ObjectID"))))
                        .Select(c => (JsonNode)s.CodeOut(S(c, "ObjectID"))));
                }
                var parent = Q(r, "parentID");
                return List(s.Codes.Where(c => S(c, "CodeType") == Q(r, "CodeType") && (parent == null || S(c, "ParentID") == parent))
                    .Select(c => (JsonNode)s.CodeOut(S(c, "ObjectID"))));
            }).WithMetadata(new AuthRequired());

            // isRouteCallBack=True: the routes the signed-in technician may sign on to; else every route.
            api.MapGet("/route", (HttpRequest r) =>
            {
                var mine = QB(r, "isRouteCallBack") == true;
                var ids = mine ? s.Me["RouteIDs"]?.AsArray().Select(x => x.ToString()).ToList() : null;
                var routes = s.Routes.Where(x => ids == null || ids.Contains(S(x, "ObjectID"))).Select(x => (JsonNode)s.RouteOut(S(x, "ObjectID"))).ToArray();
                var o = Ok(routes.Length == 0 ? "No route found" : "Success");
                o["Routes"] = routes.Length == 0 ? null : new JsonArray(routes);
                return o;
            });

            api.MapPost("/route/{routeId}/SwitchRoute", (string routeId) =>
            {
                var u = s.Me;
                if (Find(s.Routes, routeId) == null) throw Bad("Route not found");
                if (I(u, "IsSignedOnDuty") != 1) return RouteResult(false, "Please sign on duty first");
                if (u["RouteIDs"]?.AsArray().Any(x => x.ToString() == routeId) != true) return RouteResult(false, "You are not assigned to this route");
                u["RouteID"] = routeId;
                u["RouteSignOnDateTime"] = Now;
                return RouteResult(true, "Success");
            });

            api.MapPost("/route/{routeId}/routesignout", (string routeId) =>
            {
                var u = s.Me;
                if (S(u, "RouteID") != routeId) return RouteResult(false, "You are not signed on to this route");
                u["RouteID"] = null;
                u["RouteSignOutDateTime"] = Now;
                return RouteResult(true, "Success");
            });

            api.MapPost("/duty/DutySignOn/{technicianId}", (string technicianId, HttpRequest r) =>
            {
                var u = s.Tech(technicianId);
                if (I(u, "IsSignedOnDuty") == 1) return Duty(false, "Already signed on duty", u);
                u["IsSignedOnDuty"] = 1;
                u["DutySignOnDateTime"] = Now;
                SetLocation(u, Q(r, "latitude"), Q(r, "longitude"));
                return Duty(true, "Success", u);
            });

            // Before the shift (ShiftHours from sign-on) is over, the first call only asks for confirmation.
            api.MapPost("/duty/DutySignOff/{technicianId}", (string technicianId, HttpRequest r) =>
            {
                var u = s.Tech(technicianId);
                if (I(u, "IsSignedOnDuty") != 1) return Duty(false, "Not signed on duty", u);
                var on = D(u, "DutySignOnDateTime");
                if (QB(r, "IsConfirmToDutySignOff") != true && on != null && (DateTime.Now - on.Value).TotalHours < N(s.Settings, "ShiftHours"))
                {
                    var o = Duty(false, "Your shift has not ended yet", u);
                    o["IsShiftNotEnd"] = true;
                    return o;
                }
                u["IsSignedOnDuty"] = 0;
                u["DutySignOffDateTime"] = Now;
                return Duty(true, "Success", u);
            });

            api.MapGet("/equipment/{routeID}", (string routeID) => new JsonObject
            {
                ["ListEquipment"] = new JsonArray(s.Equipments.Where(e => S(e, "RouteID") == routeID).Select(e => e.DeepClone()).ToArray())
            });

            api.MapGet("/location/{id}", (string id) =>
                (Find(s.Equipments, id) ?? throw Bad("Equipment not found"))["Location"]?.DeepClone());

            api.MapPost("/work/updatelocationoftechnician", (JsonObject b) =>
            {
                var u = s.Me;
                if (!IsTech(u)) throw Bad("Only technicians report their location");
                SetLocation(u, S(b, "LocationLat"), S(b, "LocationLong"));
                return Ok();
            });

            // Map markers: on-duty technicians whose location is known.
            api.MapGet("/Work/getTechnicianForMapTracking", (HttpRequest r) => new JsonObject
            {
                ["Technicians"] = new JsonArray(s.Users
                    .Where(u => IsTech(u) && I(u, "IsSignedOnDuty") == 1 && S(u, "Lat") != null && Has(S(u, "FullName"), Q(r, "SearchTerm")))
                    .Select(u => (JsonNode)new JsonObject
                    {
                        ["UserID"] = S(u, "ObjectID"), ["TechnicianFullName"] = S(u, "FullName"),
                        ["Longtitude"] = N(u, "Lng"), ["Latitude"] = N(u, "Lat")
                    }).ToArray())
            });

            // The job the technician is working on: the latest movement of a job they have not ended.
            api.MapGet("/Work/getTechnicianDetailTrackingForMap/{userId}", (string userId) =>
            {
                var u = s.Tech(userId);
                var last = s.Movements.Where(m => S(m, "TechnicianID") == userId).OrderBy(m => D(m, "Time")).LastOrDefault();
                var job = last != null && S(last, "Status") != "Final End" ? Find(s.Jobs, S(last, "JobID")) : null;
                var started = job == null ? null : s.Movements.Where(m => S(m, "JobID") == S(job, "ObjectID") && S(m, "TechnicianID") == userId && S(m, "Status") == "Start")
                    .Select(m => D(m, "Time")).Min();
                var eq = Find(s.Equipments, S(job, "EquipmentID"));
                return new JsonObject
                {
                    ["TechnicianID"] = userId, ["TechnicianFullName"] = S(u, "FullName"),
                    ["ServicingWorkNumber"] = S(job, "ObjectNumber"), ["ServicingWorkID"] = S(job, "ObjectID"),
                    ["ServicingWorkStartDateTime"] = Ds(started),
                    ["LocationLong"] = S(u, "Lng") == null ? null : N(u, "Lng"), ["LocationLat"] = S(u, "Lat") == null ? null : N(u, "Lat"),
                    ["CurrentAddress"] = S(eq, "LocationAddress") ?? S(job, "LocationDescription")
                };
            });
        }

        static void SetLocation(JsonObject u, string lat, string lng)
        {
            var o = new JsonObject { ["Lat"] = lat, ["Lng"] = lng };
            if (N(o, "Lat") == 0 && N(o, "Lng") == 0) return;
            u["Lat"] = N(o, "Lat");
            u["Lng"] = N(o, "Lng");
            u["LocationDateTime"] = Now;
        }

        static JsonObject RouteResult(bool ok, string message)
        {
            var o = new JsonObject { ["Status"] = ok ? 1 : 0, ["Message"] = message };
            o["IsSignInOutRouteSuccessful"] = ok;
            return o;
        }

        static JsonObject Duty(bool ok, string message, JsonObject u) => new()
        {
            ["Status"] = ok ? 1 : 0, ["Message"] = message, ["IsSignOnOffDutySuccessful"] = ok, ["IsShiftNotEnd"] = false,
            ["Latitude"] = S(u, "Lat") == null ? null : N(u, "Lat"), ["Longitude"] = S(u, "Lng") == null ? null : N(u, "Lng")
        };

        static JsonObject UserInfo(Store s, JsonObject u, Session session, string oneSignal)
        {
            var id = S(u, "ObjectID");
            return new JsonObject
            {
                ["Status"] = 1, ["Message"] = "Success", ["UserID"] = id,
                ["UserData"] = new JsonObject
                {
                    ["ObjectID"] = id, ["ObjectName"] = S(u, "FullName"), ["LoginName"] = S(u, "LoginName"),
                    ["SessionKey"] = session.Key, ["Message"] = null, ["Email"] = S(u, "Email"),
                    ["CellPhone"] = S(u, "CellPhone"), ["Phone"] = S(u, "Phone"), ["Fax"] = null,
                    ["UpdatePw"] = B(u, "IsNeedToChangePwd") ? "1" : "0",
                    ["ApplicationSetting"] = new JsonObject
                    {
                        ["MaxNumberOfImageUpload"] = S(s.Settings, "MaxNumberOfImageUpload"), ["ObjectID"] = "app-setting", ["VersionNumber"] = "1"
                    },
                    ["MUser"] = new JsonObject { ["ObjectID"] = id, ["ObjectName"] = S(u, "LoginName"), ["UserType"] = 0, ["IsDeleted"] = 0, ["VersionNumber"] = 1 },
                    ["Status"] = 1
                },
                ["DepartmentName"] = S(u, "Department"), ["UserFullName"] = S(u, "FullName"),
                ["SessionToken"] = session.Token, ["OneSignalID"] = oneSignal,
                ["IsSignedOnDuty"] = I(u, "IsSignedOnDuty"),
                ["UserRoles"] = new JsonArray(u["Roles"].AsArray().Select(r => (JsonNode)new JsonObject
                {
                    ["ObjectID"] = "role-" + r, ["RoleName"] = S(s.RoleNames, r.ToString()), ["RoleCode"] = r.ToString(), ["IsDeleted"] = 0
                }).ToArray()),
                ["IsSignedOnRoute"] = S(u, "RouteID") != null, ["RouteId"] = S(u, "RouteID"),
                ["IsNeedToChangePwd"] = B(u, "IsNeedToChangePwd"),
                ["Route"] = s.RouteOut(S(u, "RouteID"))
            };
        }
    }
}
