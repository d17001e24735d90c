/*
 * Declares the asynchronous client calls the app makes for login, duty and route sign-on, jobs,
 * claims, overtime requests, checklists, signatures, attachments, comments, technician tracking
 * and summaries. Every member returns a Task, so callers await each one. Results come in two
 * shapes: wrapped in BaseResponse or BaseListResponse<T>, or as bare models and lists. Default
 * parameter values written here are the ones used by calls made through this interface, whatever
 * an implementation declares.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Velvivex.Core.Models;

namespace Velvivex.Core.Services
{
	public interface IApiService
	{
		/// <summary>
		/// Takes the job id as a Guid, while the other job calls take job ids as strings.
		/// </summary>
		Task<Attachment> IsAllowTakePhoto(Guid jobId);
		Task<UserInfo> Login(string UserName, string Password, string DeviceUUID, string OneSignalID, string PushToken);
		Task<BaseResponse> Logout();
		Task<ForgetPasswordResponse> ForgetPassword(string email);
		/// <summary>
		/// Latitude comes before longitude here, the reverse of SignOnDuty, StartJob and
		/// UpdateAcknowledgeCoordinate. All of these are doubles, so a swapped pair still compiles
		/// without error.
		/// </summary>
		Task<BaseResponse> UpdateTechnicianLocation(double LocationLat, double LocationLong);
		/// <summary>
		/// parentID may be omitted, and then it is null.
		/// </summary>
		Task<BaseListResponse<Code>> GetCode(string CodeType, string parentID = null);
		Task<BaseListResponse<Code>> GetCodeByRoute(string routeID);
        Task<BriefClaim> CreateClaim(DateTime DateOfClaim, string TechnicianID);
		Task<RoutesResponse> GetRouteList(bool isRouteCallBack);
		/// <summary>
		/// Filters are passed by position: paging and eight id strings plus a description, then
		/// eight nullable DateTime values forming From/To pairs for actual and scheduled start and
		/// end, then two flags.
		/// </summary>
		Task<BaseListResponse<Job>> GetJobs(string statusCode, string WorkNumber, int pageNumber, int pageSize, string routeID, string equipmentID, string locationID, string typeOfWorkID, string typeOfServiceID, string typeOfProblemID, string causeOfProblemID, string resolutionID,
											string description, DateTime? actualStartDateTimeFrom, DateTime? actualStartDateTimeTo, DateTime? actualEndDateTimeFrom, DateTime? actualEndDateTimeTo, DateTime? scheduleStartDateTimeFrom, DateTime? scheduleStartDateTimeTo, DateTime? scheduleEndDateTimeFrom, DateTime? scheduleEndDateTimeTo, bool showAvailableJob, bool GetMyJob);
        Task<SignOnRouteResponse> SignInRoute(string routeId);
        Task<SignOnRouteResponse> SignOutRoute(string routeId);
        Task<DutyResponse> SignOnDuty(string technicianId, double longitude, double latitude);
        Task<DutyResponse> SignOffDuty(string technicianId, bool? IsConfirmToDutySignOff);
        /// <summary>
        /// Unlike GetClaims, pageSize has no default here, and otType is nullable.
        /// </summary>
        Task<BaseListResponse<BriefOTRequest>> GetOTRequests(DateTime? startDateTime, DateTime? endDateTime, string objectNumber, string statusCode, string otJobTypeID, string reasonForOTID, int? otType, int pageNumber, int pageSize);
        Task<WorkingHours> GetOTRequestTotalWorkingHours(string technicianId);
        Task<WorkingHours> GetOTClaimTotalWorkingHours(string technicianId);
        /// <summary>
        /// isChargeableToCustomer is an int, not a bool. CreateOTRequest takes CurrentActivity and
        /// Remarks, while UpdateOTRequest takes only Remark.
        /// </summary>
        Task<OTRequest> CreateOTRequest(string otJobTypeID, string technicianID, int otType, DateTime startDateTime, DateTime endDateTime, string reasonForOTID, string CurrentActivity, string Remarks, int isChargeableToCustomer);
        Task<OTRequest> GetOTRequest(string id);
        Task<OTRequest> SubmitOTRequestAction(string requestId, string action);
		Task<SearchingTechniciansResponse> GetTechnicianForMapTracking(string SearchTerm);
        /// <summary>
        /// pageSize defaults to AppConstants.PageSize, so GetClaims(null, null, null, null, 1)
        /// passes a pageSize of 10. Because that value is a const, the 10 is fixed into each caller
        /// when it is compiled.
        /// </summary>
        Task<BaseListResponse<BriefClaim>> GetClaims(string statusCode, string ClaimNumber, DateTime? claimDateFrom, DateTime? claimDateTo, int pageNumber, int pageSize = AppConstants.PageSize);
		Task<SearchedTechnicianDetails> GetTechnicianDetailTrackingForMap(string userId);
        Task<BriefClaim> GetClaim(string id);
        Task<BriefClaim> SubmitClaimtAction(string id, string action);
        /// <summary>
        /// Thirteen positional parameters, several of the same type; UpdateClaimItem takes the same
        /// last twelve after claimId and claimItemId. The ClaimItemType parameter is a plain int
        /// that only shares its name with the Messengers enum.
        /// </summary>
        Task<ClaimItem> AddClaimItem(string id, int ClaimItemType, string ClaimTypeID, string DestinationFrom, string DestinationTo, double Distance, double Amount, DateTime? StartDateTime, DateTime? EndDateTime, string Remarks, string VehicleNumber, int ODOMeterFrom, int ODOMeterTo);
        Task<List<Technician>> GetTechnicians();
        Task<List<OTRequest>> GetOTRequestsByUserID(string userID);
        Task<EquipmentsReponse> GetEquipments(string routeID);
        Task<AppLocation> GetLocationByEquipmentID(string id);
        /// <summary>
        /// CreateJob and UpdateJob share a leading block of parameters but diverge after
        /// IsStateADhocUrgent. CreateJob ends with ERPPriorityID, while UpdateJob continues with
        /// many more and puts ERPPriorityID near its end.
        /// </summary>
        Task<Job> CreateJob(DateTime? ScheduledStartDateTime, DateTime? ScheduledEndDateTime, string RequestorName, string RequestorEmail, string RequestorPhone, string RequestorCellPhone, string LocationID, string LocationDescription, string EquipmentID, string RouteID, string TypeOfWorkID, string TypeOfServiceID, string TypeOfProblemID, int Priority, string WorkDescription, string Remarks, string JobUrgencyID, int IsStateADhocUrgent, string ERPPriorityID);
        Task<BaseResponse> DeleteClaimItem(string claimId, string id);
        Task<ClaimItem> UpdateClaimItem(string claimId, string claimItemId, int ClaimItemType, string ClaimTypeID, string DestinationFrom, string DestinationTo, double Distance, double Amount, DateTime? StartDateTime, DateTime? EndDateTime, string Remarks, string VehicleNumber, int ODOMeterFrom, int ODOMeterTo);
        Task<Job> GetJob(string jobId);
        Task<TechniciansResponse> GetTechniciansByJobId(string jobId);
        Task<Job> AddTechnicianInJob(string jobId, string technicianId);
        Task<Job> DeleteTechnicianInJob(string jobId, string technicianId);
        Task<List<TechnicianMovementHistory>> GetTechnicianMovementHistories(string jobId);
        /// <summary>
        /// GetComments and SendComment both default the object type to "OWork", so a call that
        /// omits it passes the same value to either method.
        /// </summary>
        Task<BaseListResponse<Comment>> GetComments(string objectID, string objectTypeName = "OWork");
        Task<Comment> SendComment(string ObjectID, string CommentContent, string ObjectTypeName = "OWork");
        Task<Comment> DeleteComment(string ObjectID);
        /// <summary>
        /// SendSignature and DeleteSignature take identical parameters, so only the method chosen
        /// tells the two apart.
        /// </summary>
        Task<BaseResponse> SendSignature(string jobID, string ImageBytesInBase64, string ConfirmerName);
        Task<BaseResponse> DeleteSignature(string jobID, string ImageBytesInBase64, string ConfirmerName);
        Task<AdditionalSignature> SendAdditionalSignature(string jobID, string ImageBytesInBase64, string ConfirmerName, string AdditionalSignatureID, int HandoverSignatureNo);
        Task<BaseResponse> ClearAdditionalSignature(string jobID, string ImageBytesInBase64, string ConfirmerName, string AdditionalSignatureID);
        /// <summary>
        /// StartJob, PauseJob, EndJob and OMSJob share one signature: the job id, then longitude,
        /// then latitude.
        /// </summary>
        Task<TechnicianMovementHistory> StartJob(string JobID, double Longitue, double Latitude);
        Task<TechnicianMovementHistory> PauseJob(string JobID, double Longitue, double Latitude);
        Task<TechnicianMovementHistory> EndJob(string JobID, double Longitue, double Latitude);
        Task<TechnicianMovementHistory> OMSJob(string JobID, double Longitue, double Latitude);
        Task<BaseListResponse<AttachmentType>> GetAttachmentTypes();
        /// <summary>
        /// fileSize is an int; remark is optional and is null when left out.
        /// </summary>
        Task<Attachment> AddAttachment(string sourceObjectTypeName, string sourceObjectID, string attachmentTypeID, string fileName, string fileDescription, string contentType, int fileSize, string file, string remark = null);
        Task<Attachment> DeleteAttachment(string attachmentId);
        Task<BaseListResponse<Attachment>> GetAttachments(string type, string id);
        /// <summary>
        /// Sixty-one positional parameters, many of them adjacent strings or nullable DateTimes,
        /// and Latitude comes before Longitude here. Named arguments keep each value on its
        /// intended parameter, since a shifted argument of the same type still compiles.
        /// </summary>
        Task<Job> UpdateJob(string jobId, DateTime? ScheduledStartDateTime, DateTime? ScheduledEndDateTime, string RequestorName, string RequestorEmail, string RequestorPhone, string RequestorCellPhone, string LocationID, string LocationDescription, string EquipmentID, string RouteID, string TypeOfWorkID, string TypeOfServiceID, string TypeOfProblemID, int Priority, string WorkDescription, string Remarks, string JobUrgencyID, int IsStateADhocUrgent, int IsEquipmentDown, int PercentageComplete, string CauseOfProblemID, string ResolutionID, string ResolutionDescription, string ActualTypeOfWorkID, string ActualTypeOfServiceID, string ActualTypeOfProblemID, DateTime? ActualStartDateTime, DateTime? ActualEndDateTime, int IsVerifiedCompletion, DateTime? AcknowledgementDateTime, string ChecklistID, string CheckListForSafetyID, string SignatureURL, string SalesOrderNo, string TaskComponent, string ERPTicketID, string ERPPRNumber, DateTime? ReportedDateTime, string RequestorDepartment, string RequestorSignatureID, double Latitude, double Longitude, string StreetNameByLongLat, DateTime? JobCardSubmissionDateTime, DateTime? ArrivalDateTime, string BeforePictureID, string AfterPictureID, string InventoryItemDescription, DateTime? EquipmentDownStartDateTime, DateTime? EquipmentDownEndDateTime, string Feedback, string DefectCause, string BreakdownCodeID, string BreakdownSubCodeID, string ERPPriorityID, string ClientsFeedback, string SiteObservationArrival, string JobDone, string PartReplacedQuantity, string TMSCode);
        Task<BaseListResponse<CheckList>> GetChecklists();
        Task<Job> SubmitJobAction(string id, string action);
        /// <summary>
        /// Remarks is optional, and DateOfClaims is nullable.
        /// </summary>
        Task<BriefClaim> UpdateClaim(string ClaimID, DateTime? DateOfClaims, string Remarks = null);
        Task<DateTime> GetCurrentDateTime();
        Task<OTRequest> UpdateOTRequest(string otRequestID, string otJobTypeID, string technicianID, int otType, DateTime startDateTime, DateTime endDateTime, string reasonForOTID, string Remark, int isChargeableToCustomer);
        Task<BaseListResponse<CheckList>> GetChecklistsForJob(string jobId, string EquipmentID, string TypeOfWorkID, string TypeOfServiceID);
        Task<BaseListResponse<CheckList>> GetChecklistsForSafety(string jobId, string EquipmentID, string TypeOfWorkID, string TypeOfServiceID);
        /// <summary>
        /// Takes checklist items as a list of string-keyed dictionaries with object values;
        /// SubmitChecklistForSafety takes the same shape.
        /// </summary>
        Task<Job> SubmitChecklist(string jobId, List<Dictionary<string, object>> TaskChecklistItems);
        Task<Job> SubmitChecklistForSafety(string jobId, List<Dictionary<string, object>> TaskChecklistItems);
        /// <summary>
        /// Pages like GetClaims but has no default pageSize.
        /// </summary>
        Task<BaseListResponse<WeeklyClaim>> GetWeeklyClaims(string statusCode, string weeklyClaimNumber, DateTime? weekOfClaimFrom, DateTime? weekOfClaimTo, int pageNumber, int pageSize);
        Task<BaseResponse> UpdateAcknowledgeCoordinate(string jobId, double Longitude, double Latitude);
        Task<List<TrackingHistory>> GetTechnicianTrackingHistories(string jobId);
        Task<List<EquimentMaintenanceHistory>> GetEquimentMaintenanceHistories(string jobID);
        Task<List<EquipmentMovementHistory>> GetEquipmentMovementHistories(DateTime? dateFrom, DateTime? dateTo, string siteBlockUnit, string jobType);
        Task<BaseResponse> DeleteJob(string jobID);
        Task<BaseResponse> DeleteClaim(string claimID);
        Task<BaseResponse> DeleteOTRequest(string otRequestID);
        Task<TransportClaimDefault> GetTransportClaimDefault(string transportTypeString);
        Task<List<WorkflowStatus>> GetWorkflowStatusList(string type);
        Task<OTHours> GetActualOTHours(string TechnicianID, DateTime? StartDateTime, DateTime? EndDateTime);
        Task<BaseResponse> ChangePassword(string LoginName, string OldPassword, string NewPassword, string RetypeNewPassword);
        Task<FSMSSetting> GetFSMSSetting();
        /// <summary>
        /// The daily, monthly and weekly summaries share one signature made of a route string and a
        /// typeofservice string.
        /// </summary>
        Task<List<JobStatistics>> GetDailySummary(string route, string typeofservice);
        Task<List<JobStatistics>> GetMonthlySummary(string route, string typeofservice);
        Task<List<JobStatistics>> GetWeeklySummary(string route, string typeofservice);
    }
}
