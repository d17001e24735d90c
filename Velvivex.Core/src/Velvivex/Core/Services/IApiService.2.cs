/*
 * Declares every server call the app makes, each returning a Task that callers await. The calls
 * cover login and duty, jobs and their checklists, attachments, comments, technician tracking, OT
 * requests, and claims with their items. Several methods take long positional lists of ids and
 * nullable dates, so arguments must match the declared order exactly.
 */
using velvivex.core.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace velvivex.core.Services
{
    public interface IApiService
    {
        /// <summary>
        /// Keyed by a Guid, unlike the other job calls, which take string ids, and it answers with
        /// an Attachment rather than a bool.
        /// </summary>
        Task<Attachment> IsAllowTakePhoto(Guid jobId);
        /// <summary>
        /// Sends device and push identifiers along with the credentials; UserInfo is the same type
        /// WatermarkHelper deserializes from the KUserData setting.
        /// </summary>
        Task<UserInfo> Login(string UserName, string Password, string DeviceUUID, string OneSignalID, string PushToken);
        Task<BaseResponse> Logout();
        Task<ForgetPasswordResponse> ForgetPassword(string email);
        /// <summary>
        /// Takes latitude first, then longitude. Several other calls here take longitude first, so
        /// check the order at each call site.
        /// </summary>
        Task<BaseResponse> UpdateTechnicianLocation(double LocationLat, double LocationLong);
        Task<BaseListResponse<Code>> GetCode(string CodeType, string parentID = null);
        Task<BriefClaim> CreateClaim(DateTime DateOfClaim, string TechnicianID);
        Task<RoutesResponse> GetRouteList(bool isRouteCallBack);
        /// <summary>
        /// Every filter is positional: statusCode, WorkNumber, eight id strings and a description,
        /// then four nullable from/to DateTime pairs for actual and scheduled start and end, then
        /// two flags. pageNumber and pageSize select the page.
        /// </summary>
        Task<BaseListResponse<Job>> GetJobs(string statusCode, string WorkNumber, int pageNumber, int pageSize,
                                    string routeID,
                                    string equipmentID,
                                    string locationID,
                                    string typeOfWorkID,
                                    string typeOfServiceID,
                                    string typeOfProblemID,
                                    string causeOfProblemID,
                                    string resolutionID,
                                    string description,
                                    DateTime?actualStartDateTimeFrom,
                                    DateTime?actualStartDateTimeTo,
                                    DateTime?actualEndDateTimeFrom,
                                    DateTime?actualEndDateTimeTo,
                                    DateTime?scheduleStartDateTimeFrom,
                                    DateTime?scheduleStartDateTimeTo,
                                    DateTime?scheduleEndDateTimeFrom,
                                    DateTime?scheduleEndDateTimeTo,
                                    bool showAvailableJob, 
                                    bool GetMyJob);

        Task<SignOnRouteResponse> SignInRoute(string routeId);

        Task<SignOnRouteResponse> SignOutRoute(string routeId);

        /// <summary>
        /// Longitude comes before latitude here, the reverse of UpdateTechnicianLocation.
        /// </summary>
        Task<DutyResponse> SignOnDuty(string technicianId, double longitude, double latitude);

        /// <summary>
        /// The confirmation flag is nullable, so a caller can send it unset as well as true or
        /// false.
        /// </summary>
        Task<DutyResponse> SignOffDuty(string technicianId, bool? IsConfirmToDutySignOff);

        /// <summary>
        /// otType is a nullable int here, while CreateOTRequest and UpdateOTRequest take a plain
        /// int for the same field.
        /// </summary>
        Task<BaseListResponse<BriefOTRequest>> GetOTRequests(DateTime? startDateTime, DateTime? endDateTime,
                                string objectNumber, string statusCode, string otJobTypeID, string reasonForOTID, int? otType, int pageNumber, int pageSize);

        Task<WorkingHours> GetOTRequestTotalWorkingHours(string technicianId);

        Task<WorkingHours> GetOTClaimTotalWorkingHours(string technicianId);

        /// <summary>
        /// isChargeableToCustomer is an int, not a bool. This create call takes both
        /// CurrentActivity and Remarks, while UpdateOTRequest takes a single Remark.
        /// </summary>
        Task<OTRequest> CreateOTRequest(string otJobTypeID, string technicianID, int otType, DateTime startDateTime,
                                        DateTime endDateTime, string reasonForOTID, string CurrentActivity, string Remarks,int isChargeableToCustomer);

        Task<OTRequest> GetOTRequest(string id);

        Task<OTRequest> SubmitOTRequestAction(string requestId, string action);

        Task<SearchingTechniciansResponse> GetTechnicianForMapTracking(string SearchTerm);

        Task<BaseListResponse<BriefClaim>> GetClaims(string statusCode, string ClaimNumber, DateTime? claimDateFrom, DateTime? claimDateTo, int pageNumber, int pageSize);

        Task<SearchedTechnicianDetails> GetTechnicianDetailTrackingForMap(string userId);

        Task<BriefClaim> GetClaim(string id);

        Task<BriefClaim> SubmitClaimtAction(string id, string action);

        /// <summary>
        /// UpdateClaimItem repeats this field list in the same order after its two ids. Odometer
        /// readings are ints, and distance and amount are doubles.
        /// </summary>
        Task<ClaimItem> AddClaimItem(string id,
            int ClaimItemType,
            string ClaimTypeID,
            string DestinationFrom,
            string DestinationTo,
            double Distance,
            double Amount,
            DateTime? StartDateTime,
            DateTime? EndDateTime,
            string Remarks,
            string VehicleNumber,
            int ODOMeterFrom,
            int ODOMeterTo);

        Task<List<Technician>> GetTechnicians();

        Task<List<OTRequest>> GetOTRequestsByUserID(string userID);

        Task<EquipmentsReponse> GetEquipments(string routeID);

        Task<AppLocation> GetLocationByEquipmentID(string id);

        /// <summary>
        /// Priority and IsStateADhocUrgent are ints, the two schedule dates are nullable, and all
        /// arguments are positional.
        /// </summary>
        Task<Job> CreateJob(DateTime? ScheduledStartDateTime, DateTime? ScheduledEndDateTime, string RequestorName, string RequestorEmail, string RequestorPhone,
            string RequestorCellPhone, string LocationID, string LocationDescription, string EquipmentID, string RouteID, string TypeOfWorkID,
            string TypeOfServiceID, string TypeOfProblemID, int Priority, string WorkDescription, string Remarks, string JobUrgencyID, int IsStateADhocUrgent, string ERPPriorityID);

        /// <summary>
        /// Needs both the parent claim id and the item id.
        /// </summary>
        Task<BaseResponse> DeleteClaimItem(string claimId, string id);

        Task<ClaimItem> UpdateClaimItem(string claimId, string claimItemId, int ClaimItemType,
            string ClaimTypeID,
            string DestinationFrom,
            string DestinationTo,
            double Distance,
            double Amount,
            DateTime? StartDateTime,
            DateTime? EndDateTime,
            string Remarks,
            string VehicleNumber,
            int ODOMeterFrom,
            int ODOMeterTo);

        Task<Job> GetJob(string jobId);

        Task<TechniciansResponse> GetTechniciansByJobId(string jobId);

        Task<Job> AddTechnicianInJob(string jobId, string technicianId);

        Task<Job> DeleteTechnicianInJob(string jobId, string technicianId);

        Task<List<TechnicianMovementHistory>> GetTechnicianMovementHistories(string jobId);

        /// <summary>
        /// objectTypeName defaults to OWork, the same default SendComment uses, so reads and writes
        /// target the same object type unless a caller overrides one side.
        /// </summary>
        Task<BaseListResponse<Comment>> GetComments(string objectID, string objectTypeName = "OWork");

        Task<Comment> SendComment(string ObjectID, string CommentContent, string ObjectTypeName = "OWork");

        /// <summary>
        /// Takes a single id named ObjectID, unlike the read and send calls.
        /// </summary>
        Task<Comment> DeleteComment(string ObjectID);

        /// <summary>
        /// The signature image is sent as a Base64 string, not a byte array.
        /// </summary>
        Task<BaseResponse> SendSignature(string jobID, string ImageBytesInBase64);

        /// <summary>
        /// Start, pause, end and OMS each take the job id and the current position, longitude
        /// first, and return a TechnicianMovementHistory.
        /// </summary>
        Task<TechnicianMovementHistory> StartJob(string JobID, double Longitue, double Latitude);

        Task<TechnicianMovementHistory> PauseJob(string JobID, double Longitue, double Latitude);

        Task<TechnicianMovementHistory> EndJob(string JobID, double Longitue, double Latitude);

        Task<TechnicianMovementHistory> OMSJob(string JobID, double Longitue, double Latitude);

        Task<BaseListResponse<AttachmentType>> GetAttachmentTypes();

        /// <summary>
        /// The file content goes as a string in filebyte, with its size as an int.
        /// </summary>
        Task<Attachment> AddAttachment(string objectTypeName, string attchedDocumentID, string AttachmentTypeID, string FileName, string FileDescription, string ContentType, int FileSize, string filebyte, string ActionType);

        Task<Attachment> DeleteAttachment(string attachmentId);

        Task<BaseListResponse<Attachment>> GetAttachments(string type, string id);

        /// <summary>
        /// Takes the whole job as sixty-one positional arguments. Ints carry the flags
        /// IsStateADhocUrgent, IsEquipmentDown and IsVerifiedCompletion, and Latitude precedes
        /// Longitude here, so reordering any parameter breaks every caller.
        /// </summary>
        Task<Job> UpdateJob(string jobId,
            DateTime? ScheduledStartDateTime,
            DateTime? ScheduledEndDateTime,
            string RequestorName,
            string RequestorEmail,
            string RequestorPhone,
            string RequestorCellPhone,
            string LocationID,
            string LocationDescription,
            string EquipmentID,
            string RouteID,
            string TypeOfWorkID,
            string TypeOfServiceID,
            string TypeOfProblemID,
            int Priority,
            string WorkDescription,
            string Remarks,
            string JobUrgencyID,
            int IsStateADhocUrgent,
            int IsEquipmentDown,
            int PercentageComplete,
            string CauseOfProblemID,
            string ResolutionID,
            string ResolutionDescription,
            string ActualTypeOfWorkID,
            string ActualTypeOfServiceID,
            string ActualTypeOfProblemID,
            DateTime? ActualStartDateTime,
            DateTime? ActualEndDateTime,
            int IsVerifiedCompletion,
            DateTime? AcknowledgementDateTime,
            string ChecklistID,
            string CheckListForSafetyID,
            string SignatureURL,
            string SalesOrderNo,
            string TaskComponent,
            string ERPTicketID,
            string ERPPRNumber,
            DateTime? ReportedDateTime,
            string RequestorDepartment,
            string RequestorSignatureID,
            double Latitude,
            double Longitude,
            string StreetNameByLongLat,
            DateTime? JobCardSubmissionDateTime,
            DateTime? ArrivalDateTime,
            string BeforePictureID,
            string AfterPictureID,
            string InventoryItemDescription,
            DateTime? EquipmentDownStartDateTime,
            DateTime? EquipmentDownEndDateTime,
            string Feedback,
            string DefectCause,
            string BreakdownCodeID,
            string BreakdownSubCodeID,
            string ERPPriorityID,
            string ClientsFeedback,
            string SiteObservationArrival,
            string JobDone,
            string PartReplacedQuantity,
            string TMSCode);

        Task<BaseListResponse<CheckList>> GetChecklists();

        Task<Job> SubmitJobAction(string id, string action);

        /// <summary>
        /// DateOfClaims is nullable, and Remarks is optional and defaults to null.
        /// </summary>
        Task<BriefClaim> UpdateClaim(string ClaimID, DateTime? DateOfClaims, string Remarks = null);

        Task<DateTime> GetCurrentDateTime();

        Task<OTRequest> UpdateOTRequest(string otRequestID, string otJobTypeID, string technicianID, int otType, DateTime startDateTime,
                                    DateTime endDateTime, string reasonForOTID, string Remark,int isChargeableToCustomer);

        /// <summary>
        /// The job checklist and the safety checklist share one parameter list: job, equipment,
        /// type of work and type of service ids.
        /// </summary>
        Task<BaseListResponse<CheckList>> GetChecklistsForJob(string jobId, string EquipmentID, string TypeOfWorkID, string TypeOfServiceID);

        Task<BaseListResponse<CheckList>> GetChecklistsForSafety(string jobId, string EquipmentID, string TypeOfWorkID, string TypeOfServiceID);

        /// <summary>
        /// Each checklist item is a loose string-to-object dictionary, so field names and value
        /// types are not checked at compile time.
        /// </summary>
        Task<Job> SubmitChecklist(string jobId, List<Dictionary<string, object>> TaskChecklistItems);

        Task<Job> SubmitChecklistForSafety(string jobId, List<Dictionary<string, object>> TaskChecklistItems);

        Task<BaseListResponse<WeeklyClaim>> GetWeeklyClaims(string statusCode, string weeklyClaimNumber, DateTime? weekOfClaimFrom, DateTime? weekOfClaimTo, int pageNumber, int pageSize);

        /// <summary>
        /// Longitude precedes latitude, matching the job movement calls.
        /// </summary>
        Task<BaseResponse> UpdateAcknowledgeCoordinate(string jobId, double Longitude, double Latitude);

        Task<List<TrackingHistory>> GetTechnicianTrackingHistories(string jobId);

        Task<List<EquimentMaintenanceHistory>> GetEquimentMaintenanceHistories(string jobID);

        /// <summary>
        /// Not keyed by a job: it filters by an optional date range, a site text and a job type.
        /// </summary>
        Task<List<EquipmentMovementHistory>> GetEquipmentMovementHistories(DateTime? dateFrom, DateTime? dateTo, string siteBlockUnit, string jobType);

        Task<BaseResponse> DeleteJob(string jobID);

        Task<BaseResponse> DeleteClaim(string claimID);

        Task<BaseResponse> DeleteOTRequest(string otRequestID);

        Task<TransportClaimDefault> GetTransportClaimDefault(string transportTypeString);

        Task<List<WorkflowStatus>> GetWorkflowStatusList(string type);

        Task<OTHours> GetActualOTHours(string TechnicianID, DateTime? StartDateTime, DateTime? EndDateTime);

        /// <summary>
        /// Sends the login name, the old password and the new password twice.
        /// </summary>
        Task<BaseResponse> ChangePassword(string LoginName, string OldPassword, string NewPassword, string RetypeNewPassword);
    }
}
