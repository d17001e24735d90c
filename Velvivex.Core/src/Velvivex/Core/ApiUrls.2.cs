/*
 * Holds the server endpoint URLs as public static strings, each made by appending a path to
 * ApiRoot when the class is first used. The lowercase namespace makes this a separate type from
 * Velvivex.Core.ApiUrls, so a caller gets whichever class its using directives resolve to.
 */
namespace velvivex.core
{
    public static class ApiUrls
    {
        /// <summary>
        /// Field initializers run top to bottom, so this must stay above every URL built from it.
        /// The URLs below are joined once, at type initialization. If ApiRoot is assigned later,
        /// they keep the old root.
        /// </summary>
        public static string ApiRoot = "https://203.0.113.10/mws/api";
        public static string LoginUrl = ApiRoot + "/session/logon";
        public static string LogoutUrl = ApiRoot + "/session/logoff";
        public static string ForgetPasswordUrl = ApiRoot + "/session/forgetpassword";
		public static string UpdateLocationUrl = ApiRoot + "/work/updatelocationoftechnician";
		public static string GetCodeUrl = ApiRoot + "/work/code";
        public static string GetRouteUrl = ApiRoot + "/route";
        public static string CreateClaimUrl = ApiRoot + "/claim";
        public static string GetJobsUrl = ApiRoot + "/jobs";
        public static string GetChecklistUrl = ApiRoot + "/job/checklist";
        public static string SignOnDutyUrl = ApiRoot + "/duty/DutySignOn";
        public static string SignOffDutyUrl = ApiRoot + "/duty/DutySignOff";
        public static string GetOTRequestsUrl = ApiRoot + "/otrequests";
		/// <summary>
		/// Both overtime total-hours fields build the identical path, so requests through either
		/// one reach the same endpoint.
		/// </summary>
		public static string GetOTRequestTotalWorkingHoursUrl = ApiRoot + "/otrequest/GetTotalWorkingHours";
        public static string GetOTClaimTotalWorkingHoursUrl = ApiRoot + "/otrequest/GetTotalWorkingHours";
        /// <summary>
        /// CreateOTRequestUrl and GetOTRequestUrl share this path, as do CreateJobUrl and
        /// GetJobByIdUrl. Any difference between them rests on the HTTP method the caller sends.
        /// </summary>
        public static string CreateOTRequestUrl = ApiRoot + "/otrequest";
        public static string DailyClaimsUrl = ApiRoot + "/DailyClaims";
        public static string DailyClaimUrl = ApiRoot + "/DailyClaim";
        public static string GetOTRequestUrl = ApiRoot + "/otrequest";
        /// <summary>
        /// These two paths use "/Work/" with a capital W, while UpdateLocationUrl and GetCodeUrl
        /// use "/work/". Each string is sent exactly as written.
        /// </summary>
        public static string GetTechnicianForMapTrackingUrl = ApiRoot + "/Work/getTechnicianForMapTracking";
        public static string GetTechnicianDetailTrackingForMapUrl = ApiRoot + "/Work/getTechnicianDetailTrackingForMap";
		public static string GetTechniciansUrl = ApiRoot + "/otrequest/technicians";
        public static string GetOTRequestsByUserIDUrl = ApiRoot + "/claim/otrequests";
		public static string GetEquipmentsUrl= ApiRoot + "/equipment";
		public static string GetLocationByEquipmentIDUrl = ApiRoot + "/location";
		public static string CreateJobUrl = ApiRoot + "/job";
        public static string GetJobByIdUrl = ApiRoot + "/job";
        public static string CommentUrl = ApiRoot + "/Comment";
		public static string StartJobUrl = ApiRoot + "/job/startjob";
		public static string PauseJobUrl = ApiRoot + "/job/pausejob";
		public static string EndJobUrl = ApiRoot + "/job/endjob";
		public static string OMSJobUrl = ApiRoot + "/job/OMSJob";
        public static string AttachmentUrl = ApiRoot + "/attachment";
        public static string GetAttachmentTypesUrl = ApiRoot + "/attachment/attachmenttypes";
        public static string ChecklistUrl = ApiRoot + "/checklist";
        public static string GetCurrentDateTimeUrl = ApiRoot + "/generic/CurrentDateTime";
        public static string WeeklyClaimsUrl = ApiRoot + "/weeklyclaim";
        public static string TransportClaimDefaultUrl = ApiRoot + "/claim/default";
        public static string GetWorkflowStatusListUrl = ApiRoot + "/generic/AvailableStatus";
        public static string GetActualOTHoursUrl = ApiRoot + "/otrequest/ActualOTHours";
        public static string ChangePasswordUrl = ApiRoot + "/session/ChangePassword";
    }
}
