/*
 * Adds a list of items and page counters to the Status and Message of BaseResponse.
 */
using System.Collections.Generic;

namespace Velvivex.Core.Models
{
    public class BaseListResponse<T> : BaseResponse
    {
        /// <summary>
        /// These are public fields, not properties; Newtonsoft.Json fills public fields as well.
        /// </summary>
        public List<T> List;
        public float? TotalPage;
        public float? CurrentPage;
    }
}
