/*
 * Wraps one page of results as a list plus page counters, on top of Status and Message.
 */
using System.Collections.Generic;

namespace velvivex.core.Models
{
    public class BaseListResponse<T> : BaseResponse
    {
        public List<T> List;

        public float? TotalPage;

        public float? CurrentPage;
    }
}
