/*
 * Newtonsoft.Json model for a single place result, nested as result, then geometry, then location,
 * yielding a formatted address plus latitude and longitude.
 */
using Newtonsoft.Json;

namespace Velvivex.Core.Helpers
{
	public class ResultReponse
	{
        [JsonProperty("result")]
        public MyResult Result { get; set; }

        public class MyResult
        {
            [JsonProperty("geometry")]
            public MyGeometry Geometry { get; set; }

            [JsonProperty("formatted_address")]
            public string FormattedAddress { get; set; }

            public class MyGeometry
            {
                [JsonProperty("location")]
                public MyLocation Location { get; set; }

                public class MyLocation
                {
                    /// <summary>
                    /// Lat and Lng are plain doubles, so a missing value deserializes as 0, not
                    /// null, and cannot be told apart from a real zero.
                    /// </summary>
                    [JsonProperty("lat")]
                    public double Lat { get; set; }

                    [JsonProperty("lng")]
                    public double Lng { get; set; }
                }
            }
        }
    }
}
