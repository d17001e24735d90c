/*
 * Newtonsoft.Json model that pairs a list of Prediction items with a status string.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Velvivex.Core.Helpers
{
	public class PredictionsReponse
	{
        [JsonProperty("predictions")]
        public List<Prediction> Predictions { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }
    }
}
