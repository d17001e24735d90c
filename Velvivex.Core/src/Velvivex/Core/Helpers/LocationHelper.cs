/*
 * Reverse-geocodes a latitude/longitude pair through the Google Maps geocoding JSON endpoint and
 * reduces the first result to what each caller needs: a street line, a state and city pair, the
 * formatted address, or a US-style street line plus "locality, state postcode". Every lookup
 * builds the same request URL against MapsRoot and reads the reply into AddressFromLatLngReponse
 * with Flurl. Results[0] is read only after the status is "OK" and that result has address
 * components. Failures in the request or in reading the reply are caught inside each method, so
 * callers get an empty string or null instead of an exception. Prediction is a separate JSON shape
 * used for place suggestions.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Flurl;
using Flurl.Http;
using MvvmCross.Logging;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;

namespace Velvivex.Core.Helpers
{
    public static class LocationHelper
    {
        const string PlacesApiBase = "https://maps.googleapis.com/maps/api/place";
        const string TypeAutoComplete = "/autocomplete";
        const string OutJson = "/json";
        /// <summary>
        /// Sent as the key query parameter of every geocoding request.
        /// </summary>
        const string BrowserKey = "YOUR_GOOGLE_MAPS_API_KEY";
        /// <summary>
        /// VELVIVEX_MAPS_ROOT, when set, points the geocoding at a maps service on this machine.
        /// </summary>
        static readonly string MapsRoot = Environment.GetEnvironmentVariable("VELVIVEX_MAPS_ROOT") ?? "https://maps.googleapis.com";

        public static async Task<string> GetStreetByLatLng(double lat, double lng)
        {
            // Coordinates are formatted with the en-US culture so the decimal separator is always
            // a dot. Under a culture such as de-DE, 1.5 would print as "1,5", and that comma would
            // be read as the separator between latitude and longitude.
            var url = $"{MapsRoot}/maps/api/geocode/json?latlng={lat.ToString(new CultureInfo("en-US"))},{lng.ToString(new CultureInfo("en-US"))}&key={BrowserKey}";
            try
            {
                // A non-success HTTP status makes Flurl throw FlurlHttpException, which is handled
                // below.
                var result = await url.GetJsonAsync<AddressFromLatLngReponse>();

                // A missing Status throws NullReferenceException here, and the general catch turns
                // it into an empty result. Only the first result is ever examined.
                if (result.Status.Equals("OK") && result.Results != null && result.Results.Count > 0 && result.Results[0].AddressComponents != null && result.Results[0].AddressComponents.Count > 0)
                {
                    var streetNumber = string.Empty;
                    var route = string.Empty;
                    // Keeps the first component tagged street_number and the first tagged route,
                    // and stops as soon as both are known.
                    foreach (var item in result.Results[0].AddressComponents)
                    {
                        if (string.IsNullOrEmpty(streetNumber))
                        {
                            if (item.Types.Any(item1 => item1.Equals("street_number")))
                            {
                                streetNumber = item.LongName;
                            }
                        }

                        if (string.IsNullOrEmpty(route))
                        {
                            if (item.Types.Any(item1 => item1.Equals("route")))
                            {
                                route = item.LongName;
                            }
                        }

                        if (!string.IsNullOrEmpty(streetNumber) && !string.IsNullOrEmpty(route))
                        {
                            break;
                        }
                    }

                    // For example, the components 12 (street_number) and Main St (route) give "12
                    // Main St". If neither is present, the result is a single space rather than an
                    // empty string.
                    return $"{streetNumber} {route}";
                }
            }
            catch (FlurlHttpException ex)
            {
                // Failures are logged as warnings when a log host exists, and control falls
                // through to return an empty string.
                MvxLogHost.Default?.LogWarning(ex.Message);
            }
            catch (Exception ex)
            {
                MvxLogHost.Default?.LogWarning(ex.Message);
            }

            // Reached on a non-OK status, on an empty first result, or after any caught failure.
            return string.Empty;
        }
        /// <summary>
        /// Encodes the string to UTF-8 and decodes it straight back. Well-formed text comes back
        /// unchanged, while an unpaired surrogate comes back as U+FFFD. A null argument throws
        /// ArgumentNullException.
        /// </summary>
        public static string EncodeStringToUTF8(string str)
        {
            var encodebytes = Encoding.UTF8.GetBytes(str);
            return Encoding.UTF8.GetString(encodebytes, 0, encodebytes.Length);
        }

        /// <summary>
        /// Returns the long names of the first result's administrative_area_level_1 and
        /// administrative_area_level_2 components as (state, city). Either value may be empty. The
        /// method returns null when the lookup fails or the status is not OK.
        /// </summary>
        public static async Task<Tuple<string, string>> GetAddressesFromLatLng(double lat, double lng)
        {
            var url = $"{MapsRoot}/maps/api/geocode/json?latlng={lat.ToString(new CultureInfo("en-US"))},{lng.ToString(new CultureInfo("en-US"))}&key={BrowserKey}";
            try
            {
                var result = await url.GetJsonAsync<AddressFromLatLngReponse>();

                if (result.Status.Equals("OK") && result.Results != null && result.Results.Count > 0 && result.Results[0].AddressComponents != null && result.Results[0].AddressComponents.Count > 0)
                {
                    var state = string.Empty;
                    var city = string.Empty;
                    foreach (var item in result.Results[0].AddressComponents)
                    {
                        if (string.IsNullOrEmpty(state))
                        {
                            if (item.Types.Any(item1 => item1.Equals("administrative_area_level_1")))
                            {
                                state = item.LongName;
                            }
                        }

                        if (string.IsNullOrEmpty(city))
                        {
                            if (item.Types.Any(item1 => item1.Equals("administrative_area_level_2")))
                            {
                                city = item.LongName;
                            }
                        }

                        if (!string.IsNullOrEmpty(state) && !string.IsNullOrEmpty(city))
                        {
                            break;
                        }
                    }

                    // For example, level 1 "California" and level 2 "Santa Clara County" give
                    // ("California", "Santa Clara County").
                    return new Tuple<string, string>(state, city);
                }
            }
            catch (FlurlHttpException ex)
            {
                var test = ex.Message;
            }
            catch (Exception ex)
            {
                var test = ex.Message;
            }

            // Callers must check for null here, unlike the lookups that return a string and fall
            // back to an empty string.
            return null;
        }

        /// <summary>
        /// Returns FormattedAddress of the first result, or an empty string on any failure or
        /// non-OK status.
        /// </summary>
        public static async Task<string> GetAddressFromLatLng(double lat, double lng)
        {
            var url = $"{MapsRoot}/maps/api/geocode/json?latlng={lat.ToString(new CultureInfo("en-US"))},{lng.ToString(new CultureInfo("en-US"))}&key={BrowserKey}";
            try
            {
                var result = await url.GetJsonAsync<AddressFromLatLngReponse>();

                // A first result with no address components is treated as no answer, even though
                // only its formatted address is returned.
                if (result.Status.Equals("OK") && result.Results != null && result.Results.Count > 0 && result.Results[0].AddressComponents != null && result.Results[0].AddressComponents.Count > 0)
                {
                    return result.Results[0].FormattedAddress;
                }
            }
            catch (FlurlHttpException ex)
            {
                MvxLogHost.Default?.LogWarning(ex.Message);
            }
            catch (Exception ex)
            {
                MvxLogHost.Default?.LogWarning(ex.Message);
            }

            return string.Empty;
        }

        /// <summary>
        /// Builds a US-style two-part address: Item1 is "streetNumber route" and Item2 is
        /// "locality, state postcode". State, street number, route and country take the short names
        /// (for example "CA" rather than "California"), and the other fields take the long names.
        /// </summary>
        public static async Task<Tuple<string, string>> GetUSAddresses(double lat, double lng)
        {
            var url = $"{MapsRoot}/maps/api/geocode/json?latlng={lat.ToString(new CultureInfo("en-US"))},{lng.ToString(new CultureInfo("en-US"))}&key={BrowserKey}";
            try
            {
                var result = await url.GetJsonAsync<AddressFromLatLngReponse>();

                if (result.Status.Equals("OK") && result.Results != null && result.Results.Count > 0 && result.Results[0].AddressComponents != null && result.Results[0].AddressComponents.Count > 0)
                {
                    var state = string.Empty;
                    var city = string.Empty;
                    var streetNumber = string.Empty;
                    var route = string.Empty;
                    var vilage = string.Empty;
                    var post = string.Empty;
                    var country = string.Empty;
                    // Each field keeps the first component that carries its type tag. A component
                    // with several tags can fill several fields in one pass.
                    foreach (var item in result.Results[0].AddressComponents)
                    {
                        if (string.IsNullOrEmpty(state))
                        {
                            if (item.Types.Any(item1 => item1.Equals("administrative_area_level_1")))
                            {
                                state = item.ShortName;
                            }
                        }

                        if (string.IsNullOrEmpty(city))
                        {
                            if (item.Types.Any(item1 => item1.Equals("administrative_area_level_2")))
                            {
                                city = item.LongName;
                            }
                        }

                        if (string.IsNullOrEmpty(streetNumber))
                        {
                            if (item.Types.Any(item1 => item1.Equals("street_number")))
                            {
                                streetNumber = item.ShortName;
                            }
                        }

                        if (string.IsNullOrEmpty(route))
                        {
                            if (item.Types.Any(item1 => item1.Equals("route")))
                            {
                                route = item.ShortName;
                            }
                        }

                        if (string.IsNullOrEmpty(vilage))
                        {
                            if (item.Types.Any(item1 => item1.Equals("locality")))
                            {
                                vilage = item.LongName;
                            }
                        }

                        if (string.IsNullOrEmpty(post))
                        {
                            if (item.Types.Any(item1 => item1.Equals("postal_code")))
                            {
                                post = item.LongName;
                            }
                        }

                        if (string.IsNullOrEmpty(country))
                        {
                            if (item.Types.Any(item1 => item1.Equals("country")))
                            {
                                country = item.ShortName;
                            }
                        }

                        // Scanning stops early once state, city, street number, locality, postal
                        // code and country are all set.
                        if (!string.IsNullOrEmpty(state) && !string.IsNullOrEmpty(city) && !string.IsNullOrEmpty(streetNumber) && !string.IsNullOrEmpty(vilage) && !string.IsNullOrEmpty(post)
                            && !string.IsNullOrEmpty(country))
                        {
                            break;
                        }
                    }

                    var location = $"{streetNumber} {route}";
                    // For example, Springfield (locality), IL (state short name) and 62701
                    // (postal_code) give "Springfield, IL 62701". Missing parts leave their
                    // separators, so with all three missing the result is a comma followed by two
                    // spaces.
                    var address = $"{vilage}, {state} {post}";

                    return new Tuple<string, string>(location, address);
                }
            }
            catch (FlurlHttpException ex)
            {
                var test = ex.Message;
            }
            catch (Exception ex)
            {
                var test = ex.Message;
            }

            // Null signals failure, as in GetAddressesFromLatLng.
            return null;
        }
    }

    /// <summary>
    /// JSON shape with description, place_id and reference mapped to these properties. ToString
    /// returns Description, so a list bound to these objects shows that text.
    /// </summary>
    public class Prediction
    {
        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("place_id")]
        public string PlaceId { get; set; }

        [JsonProperty("reference")]
        public string Reference { get; set; }

        public override string ToString()
        {
            return Description;
        }
    }
}
