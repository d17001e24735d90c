/*
 * Wraps the server's REST endpoints for a field-service app: each method builds an address from an
 * ApiUrls base, using Flurl's AppendPathSegment(s) or SetQueryParam, and awaits one inherited Get,
 * Post, Put or Delete helper for a typed result. Arguments go in an anonymous object whose member
 * names become the field names sent, so renaming a parameter used in shorthand form changes the
 * payload. The class keeps no fields of its own. Only Logout reads shared state: it reads the
 * stored KUserData record to find the session token, so it depends on a record with a session
 * token having been saved under that key first.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Velvivex.Core.Models;
using Flurl;
using Flurl.Http;
using Microsoft.Maui.Graphics.Platform;
using Newtonsoft.Json;
using Velvivex.Core.Helpers;

namespace Velvivex.Core.Services
{
    /// <summary>
    /// Every method awaits a single helper call and returns its result unchanged. Endpoints differ
    /// in three ways: which helper is used, which IDs are appended as path segments, and whether
    /// data goes in the second argument or, with an empty second object, in the third.
    /// </summary>
    public class ApiService : BaseApiService, IApiService
    {
        /// <summary>
        /// Appends the IsAllowTakePhoto segment to the attachment endpoint and sends the job's Guid
        /// under the key jobID. The answer is typed as an Attachment rather than a bool, so callers
        /// read whatever the server puts in that model.
        /// </summary>
        public async Task<Attachment> IsAllowTakePhoto(Guid jobID)
        {
            return await Get<Attachment>(ApiUrls.AttachmentUrl.AppendPathSegment("IsAllowTakePhoto"), new
            {
                jobID = jobID
            });
        }
        /// <summary>
        /// Keys keep the casing written here. PushToken uses shorthand, so its key is taken from
        /// the parameter name, and renaming that parameter changes what the server receives.
        /// </summary>
        public async Task<UserInfo> Login(string UserName, string Password, string DeviceUUID, string OneSignalID, string PushToken)
        {
            var parameters = new
            {
                UserName = UserName,
                Password = Password,
                DeviceUUID = DeviceUUID,
                OneSignalID = OneSignalID,
                PushToken,


            };

            // Login passes an explicit null third argument and false as the last one, the slot
            // that CreateClaim fills with true. The returned UserInfo is not saved by this method,
            // although Logout later expects a saved copy under KUserData.
            return await Post<UserInfo>(ApiUrls.LoginUrl, parameters, null, false);
        }
        public async Task<BaseResponse> Logout()
        {
            // Reads the user record saved under KUserData, defaulting to an empty string when none
            // is stored, and deserializes it back into UserInfo to recover the session token.
            var userData = Velvivex.Core.Helpers.Settings.Get("KUserData", "");
            var res = JsonConvert.DeserializeObject<UserInfo>(userData);
            // With no stored user, or with an empty SessionToken, the method makes no network call
            // and returns null instead of a BaseResponse, so callers must handle a null result.
            if(res == null || string.IsNullOrEmpty(res.SessionToken))
            {
                return null;
            }
            // The token travels as a path segment: a token abc123 produces LogoutUrl/abc123.
            return await Get<BaseResponse>(ApiUrls.LogoutUrl.AppendPathSegment(res.SessionToken));
        }

        public async Task<ForgetPasswordResponse> ForgetPassword(string Email)
        {
            var parameters = new
            {
                Email = Email
            };

            // Passes false as the third argument, where GetCode passes true and most other Get
            // calls leave that argument at its default.
            return await Get<ForgetPasswordResponse>(ApiUrls.ForgetPasswordUrl, parameters, false);
        }

        public async Task<BaseResponse> UpdateTechnicianLocation(double LocationLat, double LocationLong)
        {
            var parameter = new
            {
                LocationLat = LocationLat,
                LocationLong = LocationLong,
            };
            // The only call in this class that names the needAuthentication argument. The
            // coordinates are sent as LocationLat and LocationLong.
            return await Post<BaseResponse>(ApiUrls.UpdateLocationUrl, parameter, needAuthentication: true);
        }
        public async Task<BaseListResponse<Code>> GetCode(string CodeType, string parentID = null)
        {
            // Both query values use NullValueHandling.NameOnly, so a null value still adds its
            // bare name. GetCode("Route") builds ...?CodeType=Route&parentID, while
            // GetCode("Route", "42") builds ...?CodeType=Route&parentID=42. The parameters
            // argument is null because everything is already in the URL.
            return await Get< BaseListResponse<Code>>(ApiUrls.GetCodeUrl.SetQueryParam("CodeType", CodeType, Flurl.NullValueHandling.NameOnly).SetQueryParam("parentID", parentID, Flurl.NullValueHandling.NameOnly), null, true);
        }
        public async Task<BaseListResponse<Code>> GetCodeByRoute(string routeID)
        {
            // Uses the same endpoint as GetCode but filters by RouteID alone. A null routeID
            // yields ...?RouteID with no value instead of dropping the key.
            return await Get<BaseListResponse<Code>>(ApiUrls.GetCodeUrl.SetQueryParam("RouteID", routeID, Flurl.NullValueHandling.NameOnly), null, true);
        }
        public async Task<BriefClaim>CreateClaim(DateTime DateOfClaims, string TechnicianID) 
        {
            var parameters = new
            {
                DateOfClaims = DateOfClaims,
               TechnicianID = TechnicianID
            };
            // Posts to the plural DailyClaimsUrl, which GetClaims, SubmitClaimtAction and the
            // claim-item calls also build on. Single-claim reads, updates and deletes use
            // DailyClaimUrl instead.
            return await Post<BriefClaim>(ApiUrls.DailyClaimsUrl, parameters, null, true);
        }
        public async Task<RoutesResponse> GetRouteList(bool isRouteCallBack)
        {
            var parameters = new
            {
                isRouteCallBack=isRouteCallBack
            };
            
            // The flag is the only parameter. SignInRoute and SignOutRoute address single routes
            // under the same GetRouteUrl base.
            return await Get<RoutesResponse>(ApiUrls.GetRouteUrl, parameters);
        }

        public async Task<BaseListResponse<Job>> GetJobs(string statusCode, string WorkNumber, int pageNumber, int pageSize, string routeID, string equipmentID, string locationID, string typeOfWorkID, string typeOfServiceID, string typeOfProblemID, string causeOfProblemID, string resolutionID, string description, DateTime? actualStartDateTimeFrom, DateTime? actualStartDateTimeTo, DateTime? actualEndDateTimeFrom, DateTime? actualEndDateTimeTo, DateTime? scheduleStartDateTimeFrom, DateTime? scheduleStartDateTimeTo, DateTime? scheduleEndDateTimeFrom, DateTime? scheduleEndDateTimeTo, bool showAvailableJob, bool GetMyJob)
        {
            // Every filter is a member of the object on every call, whether it is null or not, and
            // how nulls are written is left to the inherited Get. To page through results, call
            // again with the same filters and pageNumber raised by one, keeping pageSize fixed.
            var parameters = new
            {
                statusCode = statusCode,
                WorkNumber = WorkNumber,
                pageNumber = pageNumber,
                pageSize = pageSize,
                routeID = routeID,
                equipmentID = equipmentID,
                locationID = locationID,
                typeOfWorkID = typeOfWorkID,
                typeOfServiceID = typeOfServiceID,
                typeOfProblemID = typeOfProblemID,
                causeOfProblemID = causeOfProblemID,
                resolutionID = resolutionID,
                description = description,
                actualStartDateTimeFrom = actualStartDateTimeFrom,
                actualStartDateTimeTo = actualStartDateTimeTo,
                actualEndDateTimeFrom = actualEndDateTimeFrom,
                actualEndDateTimeTo = actualEndDateTimeTo,
                scheduleStartDateTimeFrom = scheduleStartDateTimeFrom,
                scheduleStartDateTimeTo = scheduleStartDateTimeTo,
                scheduleEndDateTimeFrom = scheduleEndDateTimeFrom,
                scheduleEndDateTimeTo = scheduleEndDateTimeTo,
                showAvailableJob = showAvailableJob,
                GetMyJob = GetMyJob
            };
            return await Get<BaseListResponse<Job>>(ApiUrls.GetJobsUrl, parameters);
        }

        public async Task<SignOnRouteResponse> SignInRoute(string routeId)
        {
            // The route ID and the action both live in the path, and the data argument is an empty
            // anonymous object. For example, routeId 7 gives GetRouteUrl/7/SwitchRoute.
            return await Post<SignOnRouteResponse>(ApiUrls.GetRouteUrl.AppendPathSegment(routeId).AppendPathSegment("SwitchRoute"), new { });
        }

        public async Task<SignOnRouteResponse> SignOutRoute(string routeId)
        {
            // Same shape as SignInRoute; only the last path segment differs, routesignout instead
            // of SwitchRoute.
            return await Post<SignOnRouteResponse>(ApiUrls.GetRouteUrl.AppendPathSegment(routeId).AppendPathSegment("routesignout"), new { });
        }

        public async Task<DutyResponse> SignOnDuty(string technicianId, double longitude, double latitude)
        {
            var parameter = new
            {
                longitude,
                latitude
            };
            // The second argument is an empty object and the coordinates go in the third, the slot
            // Login fills with null. The technician ID is placed in the path.
            return await Post<DutyResponse>(ApiUrls.SignOnDutyUrl.AppendPathSegment(technicianId), new { }, parameter);
        }

        public async Task<DutyResponse> SignOffDuty(string technicianId, bool? IsConfirmToDutySignOff)
        {
            // IsConfirmToDutySignOff is nullable and stays in the object whether it is set or not.
            // As with SignOnDuty, it travels in the third argument alongside an empty second one.
            var parameter = new
            {
                IsConfirmToDutySignOff
            };
            return await Post<DutyResponse>(ApiUrls.SignOffDutyUrl.AppendPathSegment(technicianId), new { }, parameter);
        }
        public async Task<BaseListResponse<BriefOTRequest>> GetOTRequests(DateTime? startDateTime, DateTime? endDateTime, string objectNumber, string statusCode, string otJobTypeID, string reasonForOTID, int? otType,int pageNumber,int pageSize)
        {
            // Every filter is nullable except the two paging values. otType is an int? here but a
            // plain int in CreateOTRequest, so a search may leave it unset while creation cannot.
            var parameters = new
            {
                startDateTime = startDateTime,
                endDateTime = endDateTime,
                objectNumber = objectNumber,
                statusCode = statusCode,
                otJobTypeID = otJobTypeID,
                reasonForOTID = reasonForOTID,
                otType = otType,
                pageNumber = pageNumber,
                pageSize=pageSize
            };
            return await Get<BaseListResponse<BriefOTRequest>>(ApiUrls.GetOTRequestsUrl, parameters);
        }

        public async Task<WorkingHours> GetOTRequestTotalWorkingHours(string technicianId)
        {
            // Takes the technician ID as a path segment. GetOTClaimTotalWorkingHours below has the
            // same shape and differs only in its base URL.
            return await Get<WorkingHours>(ApiUrls.GetOTRequestTotalWorkingHoursUrl.AppendPathSegment(technicianId));
        }
        public async Task<WorkingHours> GetOTClaimTotalWorkingHours(string technicianId)
        {
            return await Get<WorkingHours>(ApiUrls.GetOTClaimTotalWorkingHoursUrl.AppendPathSegment(technicianId));
        }
        
        public async Task<OTRequest> CreateOTRequest(string otJobTypeID, string technicianID, int otType, DateTime startDateTime, DateTime endDateTime, string reasonForOTID, string CurrentActivity, string Remarks, int isChargeableToCustomer)
        {
            // Sends Remarks (plural) and CurrentActivity, while UpdateOTRequest sends Remark and
            // no CurrentActivity, so the two payloads do not share every key.
            // isChargeableToCustomer is passed as an int.
            var parameters = new
            {
                otJobTypeID = otJobTypeID,
                technicianID = technicianID,
                otType = otType,
                startDateTime = startDateTime,
                endDateTime = endDateTime,
                reasonForOTID= reasonForOTID,
                CurrentActivity = CurrentActivity,
                Remarks = Remarks,
                isChargeableToCustomer = isChargeableToCustomer
            };
            return await Post<OTRequest>(ApiUrls.CreateOTRequestUrl, parameters);
        }
        public async Task<OTRequest> GetOTRequest(string id)
        {
            // Reads one OT request through GetOTRequestUrl, the same base that DeleteOTRequest
            // appends its ID to. The list, action and create calls use other bases.
            return await Get< OTRequest>(ApiUrls.GetOTRequestUrl.AppendPathSegment(id));
        }
        public async Task<OTRequest> SubmitOTRequestAction(string requestId, string action)
        {
            // Builds GetOTRequestsUrl/{requestId}/action/{action}, with an empty data object. For
            // example, request 15 with action submit gives .../15/action/submit.
            return await Post<OTRequest>(ApiUrls.GetOTRequestsUrl.AppendPathSegments(requestId, "action", action), new { });
        }
        public async Task<SearchingTechniciansResponse> GetTechnicianForMapTracking(string SearchTerm)
        {
            var parameter = new
            {
                SearchTerm
            };
            // Sends the search text under the key SearchTerm, taken from the parameter name.
            return await Get<SearchingTechniciansResponse>(ApiUrls.GetTechnicianForMapTrackingUrl, parameter);
        }

        public async Task<BaseListResponse<BriefClaim>> GetClaims(string statusCode, string ClaimNumber, DateTime? claimDateFrom, DateTime? claimDateTo, int pageNumber, int pageSize)
        {
            // Sends to the same plural DailyClaimsUrl that CreateClaim posts to, so a Get with
            // these filters lists claims while a Post creates one.
            var parameters = new
            {
                statusCode = statusCode,
                ClaimNumber = ClaimNumber,
                claimDateFrom = claimDateFrom,
                claimDateTo = claimDateTo,
                pageNumber = pageNumber,
                pageSize = pageSize
            };
            return await Get<BaseListResponse<BriefClaim>>(ApiUrls.DailyClaimsUrl, parameters);
        }

        public async Task<SearchedTechnicianDetails> GetTechnicianDetailTrackingForMap(string userId)
        {
            // Passes an empty anonymous object as parameters instead of omitting the argument; the
            // user ID is carried in the path.
            return await Get<SearchedTechnicianDetails>(ApiUrls.GetTechnicianDetailTrackingForMapUrl.AppendPathSegment(userId),new { });
        }

        public async Task<FSMSSetting> GetFSMSSetting()
        {
            return await Get<FSMSSetting>(ApiUrls.GetFSMSSettingUrl);
        }
        public async Task<BriefClaim> GetClaim(string id)
        {
            return await Get<BriefClaim>(ApiUrls.DailyClaimUrl.AppendPathSegment(id));
        }
        public async Task<BriefClaim> SubmitClaimtAction(string id, string action)
        {
            // Follows the same path pattern as OT actions: DailyClaimsUrl/{id}/action/{action},
            // posted with an empty object.
            return await Post<BriefClaim>(ApiUrls.DailyClaimsUrl.AppendPathSegments(id, "action", action), new { });
        }
        public async Task<ClaimItem> AddClaimItem(string id, int ClaimItemType, string ClaimTypeID, string DestinationFrom, string DestinationTo, 
            double Distance, double Amount, DateTime? StartDateTime, DateTime? EndDateTime, string Remarks, string VehicleNumber, int ODOMeterFrom, int ODOMeterTo)
        {
            // The claim ID goes in the path as DailyClaimsUrl/{id}/item, and the item fields go in
            // the object. ODOMeterFrom, ODOMeterTo, Distance and Amount are value types, so they
            // are always present, zero included. Distance is passed as given, not derived from the
            // odometer readings.
            var parameter = new
            {
                ClaimItemType,
                 ClaimTypeID,
                 DestinationFrom,
                 DestinationTo,
                 Distance,
                 Amount,
                 StartDateTime,
                 EndDateTime,
                 Remarks,
                 VehicleNumber,
                 ODOMeterFrom,
                 ODOMeterTo,
            };
            return await Post<ClaimItem>(ApiUrls.DailyClaimsUrl.AppendPathSegments(id, "item"), parameter);
        }
        public async Task<List<Technician>> GetTechnicians()
        {
            // Returns a plain List rather than the BaseListResponse wrapper that the filtered list
            // calls use.
            return await Get<List<Technician>>(ApiUrls.GetTechniciansUrl);
        }

        public async Task<List<OTRequest>> GetOTRequestsByUserID(string userID)
        {
            return await Get<List<OTRequest>>(ApiUrls.GetOTRequestsByUserIDUrl.AppendPathSegment(userID));
        }
        public async Task<EquipmentsReponse> GetEquipments(string routeID)
        {
            // The route ID is a path segment, so GetEquipments("R1") requests GetEquipmentsUrl/R1.
            return await Get<EquipmentsReponse>(ApiUrls.GetEquipmentsUrl.AppendPathSegment(routeID));
        }

        public async Task<AppLocation> GetLocationByEquipmentID(string id)
        {
            return await Get<AppLocation>(ApiUrls.GetLocationByEquipmentIDUrl.AppendPathSegment(id));
        }
        public async Task<Job> CreateJob(DateTime? ScheduledStartDateTime, DateTime? ScheduledEndDateTime,
            string RequestorName,string RequestorEmail, string RequestorPhone,string RequestorCellPhone,string LocationID, string LocationDescription, string EquipmentID,
            string RouteID, string TypeOfWorkID, string TypeOfServiceID,string TypeOfProblemID, int Priority,string WorkDescription, string Remarks, string JobUrgencyID, int IsStateADhocUrgent, string ERPPriorityID)
        {
            // No job ID is part of this object. UpdateJob and the other job calls address an
            // existing job by its ID in the path. Priority and IsStateADhocUrgent are ints, so
            // they are always sent.
            var parameter = new {
                ScheduledStartDateTime,
                ScheduledEndDateTime,
                RequestorName,
                RequestorEmail,
                RequestorPhone,
                RequestorCellPhone,
                LocationID,
                LocationDescription,
                EquipmentID,
                RouteID,
                TypeOfWorkID,
                TypeOfServiceID,
                TypeOfProblemID,
                Priority,
                WorkDescription,
                Remarks,
                JobUrgencyID,
                IsStateADhocUrgent,
                ERPPriorityID
            };
            return await Post<Job>(ApiUrls.CreateJobUrl, parameter);
        }
        
        public async Task<BaseResponse> DeleteClaimItem(string claimId, string id)
        {
            // Deletion uses the plural items segment, DailyClaimsUrl/{claimId}/items/{id}, while
            // AddClaimItem and UpdateClaimItem use the singular item.
            return await Delete<BaseResponse>(ApiUrls.DailyClaimsUrl.AppendPathSegments(claimId,"items", id));
        }
        public async Task<ClaimItem> UpdateClaimItem(string claimId,string claimItemId, int ClaimItemType, string ClaimTypeID, string DestinationFrom, string DestinationTo, double Distance, double Amount, DateTime? StartDateTime, DateTime? EndDateTime, string Remarks, string VehicleNumber, int ODOMeterFrom, int ODOMeterTo)
        {
            var parameter = new
            {
                ClaimItemType,
                ClaimTypeID,
                DestinationFrom,
                DestinationTo,
                Distance,
                Amount,
                StartDateTime,
                EndDateTime,
                Remarks,
                VehicleNumber,
                ODOMeterFrom,
                ODOMeterTo,
            };
            // Put targets DailyClaimsUrl/{claimId}/item/{claimItemId} and sends the same field set
            // that AddClaimItem posts.
            return await Put<ClaimItem>(ApiUrls.DailyClaimsUrl.AppendPathSegments(claimId, "item", claimItemId), parameter);
        }

        public async Task<Job> GetJob(string jobId)
        {
            return await Get<Job>(ApiUrls.GetJobByIdUrl.AppendPathSegment(jobId));
        }

        public async Task<TechniciansResponse> GetTechniciansByJobId(string jobId)
        {
            // Uses the same base as GetJob, with a technicians segment after the job ID.
            return await Get<TechniciansResponse>(ApiUrls.GetJobByIdUrl.AppendPathSegments(jobId, "technicians"));
        }


        public async Task<Job> AddTechnicianInJob(string jobId, string technicianID)
        {
            var parameter = new
            {
                technicianID,
            };
            // Like SignOnDuty, sends an empty second argument and carries technicianID in the
            // third. DeleteTechnicianInJob instead puts the technician ID in the path.
            return await Post<Job>(ApiUrls.CreateJobUrl.AppendPathSegments(jobId, "technician"), new { }, parameter);
        }

        public async Task<Job> DeleteTechnicianInJob(string jobId, string technicianID)
        {
            return await Delete<Job>(ApiUrls.CreateJobUrl.AppendPathSegments(jobId, "technician", technicianID));
        }

        public async Task<List<TechnicianMovementHistory>> GetTechnicianMovementHistories(string jobId)
        {
            return await Get<List<TechnicianMovementHistory>>(ApiUrls.GetJobByIdUrl.AppendPathSegments(jobId, "TechnicianMovementHistory"));
        }

        public async Task<BaseListResponse<Comment>> GetComments(string objectID, string objectTypeName = "OWork")
        {
            // objectTypeName defaults to OWork, so callers fetching comments for other object
            // kinds must pass it explicitly.
            var parameter = new
            {
                objectID,
                objectTypeName
            };
            return await Get<BaseListResponse<Comment>>(ApiUrls.CommentUrl, parameter);
        }

        public async Task<Comment> SendComment(string ObjectID, string CommentContent, string ObjectTypeName = "OWork")
        {
            // ObjectTypeName defaults to OWork, matching GetComments, so a comment sent and then
            // listed with the defaults refers to the same object kind.
            var parameter = new {
                ObjectID,
                 CommentContent,
                ObjectTypeName
            };
            return await Post<Comment>(ApiUrls.CommentUrl, parameter);
        }

        public async Task<Comment> DeleteComment(string ObjectID)
        {
            // Only the single ID is sent, as a path segment under CommentUrl.
            return await Delete<Comment>(ApiUrls.CommentUrl.AppendPathSegment(ObjectID));
        }


        public async Task<BaseResponse> SendSignature(string jobId, string ImageBytesInBase64, string ObjectName)
        {
            // The image arrives as Base64 text and is forwarded as is; no encoding or size check
            // happens here.
            var parameter = new
            {
                ImageBytesInBase64,
                ObjectName
            };
            return await Post<BaseResponse>(ApiUrls.GetJobByIdUrl.AppendPathSegments(jobId, "Signature"), parameter);
        }
        public async Task<BaseResponse> DeleteSignature(string jobId, string ImageBytesInBase64, string ObjectName)
        {
            return await Delete<BaseResponse>(ApiUrls.GetJobByIdUrl.AppendPathSegments(jobId, "Signature"));
        }

        public async Task<AdditionalSignature> SendAdditionalSignature(string jobId, string ImageBytesInBase64, string ObjectName, string AdditionalSignatureID, int HandoverSignatureNo)
        {
            // HandoverSignatureNo is an int and is always sent. AdditionalSignatureID is a string
            // and may be null.
            var parameter = new
            {
                ImageBytesInBase64,
                ObjectName,
                AdditionalSignatureID,
                HandoverSignatureNo
            };
            return await Post<AdditionalSignature>(ApiUrls.GetJobByIdUrl.AppendPathSegments(jobId, "SubmitAdditionalSignature"), parameter);
        }

        public async Task<BaseResponse> ClearAdditionalSignature(string jobId, string ImageBytesInBase64, string ObjectName, string AdditionalSignatureID)
        {
            var parameter = new
            {
                ImageBytesInBase64,
                ObjectName,
                AdditionalSignatureID
            };
            // Clearing is a Post to its own ClearAdditionalSignature segment, not a Delete, and it
            // sends the same fields as the submit call except HandoverSignatureNo.
            return await Post<BaseResponse>(ApiUrls.GetJobByIdUrl.AppendPathSegments(jobId, "ClearAdditionalSignature"), parameter);
        }
        
        public async Task<TechnicianMovementHistory> StartJob(string JobID, double Longitue, double Latitude)
        {
            // JobID goes in the object, not the path. Longitue takes its key from the parameter
            // name, so the server sees Longitue, and renaming the parameter would change that key.
            // PauseJob, EndJob and OMSJob send this same shape and differ only in URL.
            var parameter = new
            {
                JobID,
                Longitue,
                Latitude
            };
            return await Post<TechnicianMovementHistory>(ApiUrls.StartJobUrl, parameter);

        }

        public async Task<TechnicianMovementHistory> PauseJob(string JobID, double Longitue, double Latitude)
        {
            var parameter = new
            {
                JobID,
                Longitue,
                Latitude
            };
            return await Post<TechnicianMovementHistory>(ApiUrls.PauseJobUrl, parameter);

        }

        public async Task<TechnicianMovementHistory> EndJob(string JobID, double Longitue, double Latitude)
        {
            var parameter = new
            {
                JobID,
                Longitue,
                Latitude
            };
            return await Post<TechnicianMovementHistory>(ApiUrls.EndJobUrl, parameter);

        }

        public async Task<BaseListResponse<AttachmentType>> GetAttachmentTypes()
        {
            return await Get<BaseListResponse<AttachmentType>>(ApiUrls.GetAttachmentTypesUrl);
        }

        public async Task<Attachment> AddAttachment(string objectTypeName, string attchedDocumentID, string AttachmentTypeID, string FileName, string FileDescription, string ContentType, int FileSize, string filebyte, string ActionType)
        {
            // The file content is passed as the string filebyte, and FileSize is supplied
            // separately by the caller rather than computed here.
            var parameters = new
            {
                objectTypeName, attchedDocumentID , AttachmentTypeID  , FileName  , FileDescription  , ContentType  , FileSize  , filebyte  , ActionType 
            };
            return await Post<Attachment>(ApiUrls.AttachmentUrl, parameters);
        }

        public async Task<Attachment> DeleteAttachment(string attachmentId)
        {
            return await Delete<Attachment>(ApiUrls.AttachmentUrl.AppendPathSegment(attachmentId));
        }

        public async Task<BaseListResponse<Attachment>> GetAttachments( string type,string id)
        {
            // Both values become path segments: type OWork and id 9 give AttachmentUrl/OWork/9.
            return await Get<BaseListResponse<Attachment>>(ApiUrls.AttachmentUrl.AppendPathSegments(type, id));
        }

        public async Task<Job> UpdateJob(string jobId, DateTime? ScheduledStartDateTime, 
            DateTime? ScheduledEndDateTime, string RequestorName, string RequestorEmail, string RequestorPhone, string RequestorCellPhone,
            string LocationID, string LocationDescription, string EquipmentID,
            string RouteID, string TypeOfWorkID, string TypeOfServiceID, string TypeOfProblemID, int Priority, string WorkDescription,
            string Remarks, string JobUrgencyID, int IsStateADhocUrgent, int IsEquipmentDown, int PercentageComplete,
            string CauseOfProblemID, string ResolutionID, string ResolutionDescription, string ActualTypeOfWorkID,
            string ActualTypeOfServiceID, string ActualTypeOfProblemID, DateTime? ActualStartDateTime, DateTime? ActualEndDateTime,
            int IsVerifiedCompletion, DateTime? AcknowledgementDateTime, string ChecklistID, string CheckListForSafetyID,
            string SignatureURL, string SalesOrderNo, string TaskComponent, string ERPTicketID, string ERPPRNumber,
            DateTime? ReportedDateTime, string RequestorDepartment, string RequestorSignatureID, double Latitude, double Longitude, string StreetNameByLongLat, 
            DateTime? JobCardSubmissionDateTime, DateTime? ArrivalDateTime, string BeforePictureID, string AfterPictureID, string InventoryItemDescription, DateTime? EquipmentDownStartDateTime, 
            DateTime? EquipmentDownEndDateTime, string Feedback,string DefectCause,
            string BreakdownCodeID,string BreakdownSubCodeID,string ERPPriorityID, string ClientsFeedback, 
            string SiteObservationArrival, string JobDone, string PartReplacedQuantity, string TMSCode)
        {
            // The job ID goes only in the path. Every other argument is a member on every call, so
            // a caller changing one field passes the current values of the rest along with it.
            var parameter = new
            {
                ScheduledStartDateTime,
                ScheduledEndDateTime,
                RequestorName,
                RequestorEmail,
                RequestorPhone,
                RequestorCellPhone,
                LocationID,
                LocationDescription,
                EquipmentID,
                RouteID,
                TypeOfWorkID,
                TypeOfServiceID,
                TypeOfProblemID,
                Priority,
                WorkDescription,
                Remarks,
                JobUrgencyID,
                IsStateADhocUrgent,
                IsEquipmentDown,
                PercentageComplete,
                CauseOfProblemID,
                ResolutionID,
                ResolutionDescription,
                ActualTypeOfWorkID,
                ActualTypeOfServiceID,
                ActualTypeOfProblemID,
                ActualStartDateTime,
                ActualEndDateTime,
                IsVerifiedCompletion,
                AcknowledgementDateTime,
                ChecklistID,
                CheckListForSafetyID,
                SignatureURL,
                SalesOrderNo,
                TaskComponent,
                ERPTicketID,
                ERPPRNumber,
                ReportedDateTime,
                RequestorDepartment,
                RequestorSignatureID,
                Latitude,
                Longitude,
                StreetNameByLongLat,
                JobCardSubmissionDateTime,
                ArrivalDateTime,
                BeforePictureID,
                AfterPictureID,
                InventoryItemDescription,
                EquipmentDownStartDateTime,
                EquipmentDownEndDateTime,
                Feedback,
                DefectCause,
                 BreakdownCodeID,
                BreakdownSubCodeID,
                ERPPriorityID,
                ClientsFeedback,
                SiteObservationArrival,
                JobDone,
                PartReplacedQuantity,
                TMSCode
            };
            // Uses Put to GetJobsUrl/{jobId}, the same base that GetJobs reads from and
            // SubmitJobAction posts under.
            return await Put<Job>(ApiUrls.GetJobsUrl.AppendPathSegment(jobId), parameter);
        }

        public async Task<BaseListResponse<CheckList>> GetChecklists()
        {
            return await Get<BaseListResponse<CheckList>>(ApiUrls.ChecklistUrl);
        }

        public async Task<Job> SubmitJobAction(string id, string action)
        {
            // The action follows the ID directly as GetJobsUrl/{id}/{action}, with no action
            // segment like OT requests and claims have. For example, id 5 and action acknowledge
            // give .../5/acknowledge.
            return await Post<Job>(ApiUrls.GetJobsUrl.AppendPathSegments(id, action), new { });

        }

        public async Task<BriefClaim> UpdateClaim(string ClaimID, DateTime? DateOfClaims, string Remarks = null)
        {
            // Remarks defaults to null, so a call without it still sends a Remarks member holding
            // null.
            var parameter = new
            {
                ClaimID = ClaimID,
                DateOfClaims = DateOfClaims,
                Remarks = Remarks
            };
            // No ID appears in the path. ClaimID travels in the object, and Put targets
            // DailyClaimUrl itself, whereas DeleteClaim appends the ID.
            return await Put<BriefClaim>(ApiUrls.DailyClaimUrl,parameter);
        }

        public async Task<DateTime> GetCurrentDateTime()
        {
            // The response is read straight into a DateTime rather than a wrapper model.
            return await Get<DateTime>(ApiUrls.GetCurrentDateTimeUrl);
        }

        public async Task<OTRequest> UpdateOTRequest(string otRequestID, string otJobTypeID, string technicianID, int otType, DateTime startDateTime, DateTime endDateTime, string reasonForOTID, string Remark, int isChargeableToCustomer)
        {
            // Uses Put to the same CreateOTRequestUrl that CreateOTRequest posts to, with
            // otRequestID in the object selecting the request.
            var parameters = new
            {
                otRequestID=otRequestID,
                otJobTypeID = otJobTypeID,
                technicianID = technicianID,
                otType = otType,
                startDateTime = startDateTime,
                endDateTime = endDateTime,
                reasonForOTID = reasonForOTID,
                Remark = Remark,
                isChargeableToCustomer = isChargeableToCustomer
            };
            return await Put<OTRequest>(ApiUrls.CreateOTRequestUrl, parameters);
        }

        public async Task<BaseListResponse<CheckList>> GetChecklistsForJob(string jobId, string EquipmentID, string TypeOfWorkID, string TypeOfServiceID)
        {
            // The three filters go in the parameters object, and the job ID is placed in the path
            // under the CheckLists segment.
            var parameter = new
            {
                EquipmentID,
                TypeOfWorkID,
                TypeOfServiceID
            };
            return await Get<BaseListResponse<CheckList>>(ApiUrls.CreateJobUrl.AppendPathSegments(jobId,"CheckLists"), parameter);
        }

        public async Task<BaseListResponse<CheckList>> GetChecklistsForSafety(string jobId, string EquipmentID, string TypeOfWorkID, string TypeOfServiceID)
        {
            // Same filters as GetChecklistsForJob; only the last path segment,
            // CheckListsForSafety, differs.
            var parameter = new
            {
                EquipmentID,
                TypeOfWorkID,
                TypeOfServiceID
            };
            return await Get<BaseListResponse<CheckList>>(ApiUrls.CreateJobUrl.AppendPathSegments(jobId, "CheckListsForSafety"), parameter);
        }

        public async Task<Job> SubmitChecklist(string jobId, List<Dictionary<string, dynamic>> TaskChecklistItems)
        {
            // Each dictionary in the list holds values typed dynamic, so entries can mix value
            // kinds. The whole list is sent under the single key TaskChecklistItems.
            var parameter = new
            {
                TaskChecklistItems
            };
            return await Post<Job>(ApiUrls.CreateJobUrl.AppendPathSegments(jobId, "SubmitCheckList"), parameter);
        }

        public async Task<Job> SubmitChecklistForSafety(string jobId, List<Dictionary<string, dynamic>> TaskChecklistItems)
        {
            var parameter = new
            {
                TaskChecklistItems
            };
            // Same payload as SubmitChecklist, posted to the SubmitCheckListForSafety segment
            // instead.
            return await Post<Job>(ApiUrls.CreateJobUrl.AppendPathSegments(jobId, "SubmitCheckListForSafety"), parameter);
        }

        public async Task<TechnicianMovementHistory> OMSJob(string JobID, double Longitue, double Latitude)
        {
            var parameter = new
            {
                JobID,
                Longitue,
                Latitude
            };
            // Same JobID, Longitue and Latitude shape as StartJob, posted to OMSJobUrl.
            return await Post<TechnicianMovementHistory>(ApiUrls.OMSJobUrl, parameter);

        }

        public async Task<BaseListResponse<WeeklyClaim>> GetWeeklyClaims(string statusCode, string weeklyClaimNumber, DateTime? weekOfClaimFrom, DateTime? weekOfClaimTo, int pageNumber, int pageSize)
        {
            // Mirrors GetClaims but filters by week range and weeklyClaimNumber against
            // WeeklyClaimsUrl.
            var parameters = new
            {
                statusCode = statusCode,
                weeklyClaimNumber = weeklyClaimNumber,
                weekOfClaimFrom = weekOfClaimFrom,
                weekOfClaimTo = weekOfClaimTo,
                pageNumber = pageNumber,
                pageSize = pageSize
            };
            return await Get<BaseListResponse<WeeklyClaim>>(ApiUrls.WeeklyClaimsUrl, parameters);
        }

        public async Task<BaseResponse> UpdateAcknowledgeCoordinate(string jobId, double Longitude, double Latitude)
        {
            var parameter = new
            {
                Longitude,
                Latitude
            };
            // Here the coordinates go in the second argument, unlike SignOnDuty, which leaves that
            // argument empty and uses the third.
            return await Post<BaseResponse>(ApiUrls.CreateJobUrl.AppendPathSegment(jobId).AppendPathSegment("UpdateAcknowledgeCoordinate"), parameter);
        }
        
        public async Task<List<TrackingHistory>> GetTechnicianTrackingHistories(string jobId)
        {
            return await Get<List<TrackingHistory>>(ApiUrls.CreateJobUrl.AppendPathSegment(jobId).AppendPathSegment("TechnicianTrackingHistory"));
        }

        public async Task<List<EquimentMaintenanceHistory>> GetEquimentMaintenanceHistories(string jobID)
        {
            // The job ID is sent as the parameter jobID, not as a path segment, under the fixed
            // EquimentMaintenanceHistory segment.
            return await Get<List<EquimentMaintenanceHistory>>(ApiUrls.CreateJobUrl.AppendPathSegment("EquimentMaintenanceHistory"), new {
             jobID = jobID,
            });
        }

        public async Task<List<EquipmentMovementHistory>> GetEquipmentMovementHistories(DateTime? dateFrom, DateTime? dateTo, string siteBlockUnit, string jobType)
        {
            // All four filters are always present in the object; the two dates are nullable.
            return await Get<List<EquipmentMovementHistory>>(ApiUrls.CreateJobUrl.AppendPathSegment("EquipmentMovementHistory"), new
            {
                dateFrom = dateFrom,
                dateTo = dateTo,
                siteBlockUnit = siteBlockUnit,
                jobType = jobType 
            });
        }

        /// <summary>
        /// Deletes through CreateJobUrl/{jobID}, while UpdateJob writes through GetJobsUrl/{jobId}.
        /// </summary>
        public async Task<BaseResponse> DeleteJob(string jobID)
        {
            return await Delete<BaseResponse>(ApiUrls.CreateJobUrl.AppendPathSegment(jobID));
        }
        public async Task<BaseResponse> DeleteClaim(string claimID)
        {
            // Uses the singular DailyClaimUrl with the ID appended, matching GetClaim.
            return await Delete<BaseResponse>(ApiUrls.DailyClaimUrl.AppendPathSegment(claimID));
        }
        public async Task<BaseResponse> DeleteOTRequest(string otRequestID)
        {
            // Uses GetOTRequestUrl with the ID appended, matching GetOTRequest.
            return await Delete<BaseResponse>(ApiUrls.GetOTRequestUrl.AppendPathSegment(otRequestID));
        }

        public async Task<TransportClaimDefault> GetTransportClaimDefault(string transportTypeString)
        {
            // Sends the transport type under the key transportTypeString, taken from the parameter
            // name.
            return await Get<TransportClaimDefault>(ApiUrls.TransportClaimDefaultUrl, new
            {
                transportTypeString
            });
        }

        public async Task<List<WorkflowStatus>> GetWorkflowStatusList(string objectTypeName)
        {
            return await Get<List<WorkflowStatus>>(ApiUrls.GetWorkflowStatusListUrl, new
            {
                objectTypeName
            });
        }

        public async Task<OTHours> GetActualOTHours(string TechnicianID, DateTime? StartDateTime, DateTime? EndDateTime)
        {
            var parameters = new
            {
                TechnicianID,
                StartDateTime,
                EndDateTime
            };
            // Although this only reads hours, the technician and the time range are sent with Post
            // rather than Get.
            return await Post<OTHours>(ApiUrls.GetActualOTHoursUrl, parameters);
        }

        public async Task<BaseResponse> ChangePassword(string LoginName, string OldPassword, string NewPassword, string RetypeNewPassword)
        {
            var parameters = new
            {
                LoginName,
                OldPassword,
                NewPassword,
                RetypeNewPassword
            };
            // NewPassword and RetypeNewPassword are forwarded as given; any check that they match
            // is not done here.
            return await Post<BaseResponse>(ApiUrls.ChangePasswordUrl, parameters);
        }

        public async Task<List<JobStatistics>> GetDailySummary(string routeID, string typeofserviceID)
        {
            // The daily, monthly and weekly summaries send identical routeID and typeofserviceID
            // values and differ only in URL.
            return await Get<List<JobStatistics>>(ApiUrls.GetDailySummaryUrl, new
            {
                routeID = routeID,
                typeofserviceID = typeofserviceID
            });
        }
        public async Task<List<JobStatistics>> GetMonthlySummary(string routeID, string typeofserviceID)
        {
            return await Get<List<JobStatistics>>(ApiUrls.GetMonthlySummaryUrl, new
            {
                routeID = routeID,
                typeofserviceID = typeofserviceID
            });
        }
        public async Task<List<JobStatistics>> GetWeeklySummary(string routeID, string typeofserviceID)
        {
            return await Get<List<JobStatistics>>(ApiUrls.GetWeeklySummaryUrl, new
            {
                routeID = routeID,
                typeofserviceID = typeofserviceID
            });
        }
    }
}
