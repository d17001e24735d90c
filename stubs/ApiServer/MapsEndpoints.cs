// Stand-in for the maps provider's reverse geocoding that the app's LocationHelper calls
// (/maps/api/geocode/json?latlng=lat,lng&key=...): the nearest seeded site's address, split into the
// street number and route components the app reads. Under /maps, the root VELVIVEX_MAPS_ROOT points the app at.
using System;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using static ApiServer.Store;

namespace ApiServer
{
    /// <summary>
    /// Answers a reverse geocode with the seeded equipment site nearest the given latlng, by
    /// squared degree difference and at any distance, and ignores the key parameter, which the real
    /// service requires.
    /// </summary>
    public static class MapsEndpoints
    {
        public static void Map(RouteGroupBuilder maps, Store s)
        {
            maps.MapGet("/api/geocode/json", (HttpRequest r) =>
            {
                var at = (Q(r, "latlng") ?? "").Split(',');
                if (at.Length != 2 || !double.TryParse(at[0], NumberStyles.Float, CultureInfo.InvariantCulture, out var lat)
                    || !double.TryParse(at[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var lng))
                    return new JsonObject { ["status"] = "INVALID_REQUEST", ["results"] = new JsonArray() };
                var site = s.Equipments.Where(e => S(e["Location"], "Lat") != null)
                    .OrderBy(e => Math.Pow(N(e["Location"], "Lat") - lat, 2) + Math.Pow(N(e["Location"], "Lng") - lng, 2)).FirstOrDefault();
                if (site == null)
                    return new JsonObject { ["status"] = "ZERO_RESULTS", ["results"] = new JsonArray() };
                var address = S(site, "LocationAddress");
                var parts = address.Split(' ', 2);
                JsonObject Part(string name, string type) => new() { ["long_name"] = name, ["short_name"] = name, ["types"] = new JsonArray(type) };
                return new JsonObject
                {
                    ["status"] = "OK",
                    ["results"] = new JsonArray(new JsonObject
                    {
                        ["formatted_address"] = address,
                        ["address_components"] = new JsonArray(Part(parts[0], "street_number"), Part(parts.Length > 1 ? parts[1] : "", "route")),
                    }),
                };
            });
        }
    }
}
