/*
 * Wraps each call the mobile client makes to its server in one async method, covering login, route
 * and duty sign-in, jobs, checklists, comments, attachments, overtime requests and claims. Each
 * method builds a Flurl URL from an ApiUrls base, adds path segments or query parameters, and
 * hands it with an anonymous payload to the inherited Get, Post, Put or Delete helpers. The
 * awaited result is returned unchanged, typed to a model class. The methods share no fields of
 * their own. The only stored state read here is the user record that Logout loads from settings.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using velvivex.core.Models;
using Flurl.Http;
using Plugin.Settings;
using Newtonsoft.Json;
using Flurl;
using System.Collections.Generic;

namespace velvivex.core.Services
{
    /// <summary>
    /// Holds no fields, so one instance can serve any caller. Each method stands alone, and the
    /// only cross-method dependency is that Logout reads the user record stored under "KUserData".
    /// Anonymous objects passed as payloads take their property names from the method's parameters,
    /// so renaming a parameter or local also renames the field handed to the base helper.
    /// </summary>
    public class ApiService : BaseApiService,IApiService
    {
        /// <summary>
        /// Appends "IsAllowTakePhoto" to the attachment base URL and passes the job's Guid as an
        /// anonymous object in Get's second argument. Unlike GetAttachments, nothing is added to
        /// the path, so the job id travels only through that object.
        /// </summary>
        public async Task<Attachment> IsAllowTakePhoto(Guid jobID)
        {
            return await Get<Attachment>(ApiUrls.AttachmentUrl.AppendPathSegment("IsAllowTakePhoto"),
                 new { jobID }
            );
        }

        /// <summary>
        /// The credentials, device UUID and the two push identifiers are sent together in one body.
        /// This is the only Post here given a third argument of null and a fourth of false. Every
        /// other Post passes just URL and body, or URL, body and a second object. The returned
        /// UserInfo is what Logout later reads back from settings, including its SessionToken.
        /// </summary>
        public async Task<UserInfo> Login(string UserName, string Password,string DeviceUUID,string OneSignalID,string PushToken)
        {
            return await Post<UserInfo>(
                ApiUrls.LoginUrl,
                new { UserName, Password,DeviceUUID, OneSignalID, PushToken },
                null,
                false
                );
        }

        /// <summary>
        /// Logout takes no arguments and rebuilds the user from the JSON string saved in settings
        /// under "KUserData". Nothing is read from memory, so the sign-out uses whatever that key
        /// last held.
        /// </summary>
        public async Task<BaseResponse> Logout()
        {
            // The default of "" covers a missing key. Json.NET turns empty input into null, which
            // the next check catches, so a device that never logged in reaches the early return
            // rather than a request.
            var user = JsonConvert.DeserializeObject<UserInfo>(CrossSettings.Current.GetValueOrDefault("KUserData", ""));


            // Both a missing user and a user without a SessionToken end the call without a
            // request. Callers therefore receive null rather than a BaseResponse and must check
            // for it.
            if (user == null || string.IsNullOrEmpty(user.SessionToken))
            {
                return null;
            }

            // The token itself becomes the final path segment, for example LogoutUrl/abc123 when
            // SessionToken is "abc123", rather than a query value or body field.
            return await Get<BaseResponse>(
                ApiUrls.LogoutUrl.AppendPathSegment(user.SessionToken)
                );
        }


        /// <summary>
        /// Sends the e-mail through Get's second argument and passes false as the third. Login is
        /// the only other call here that passes false to a helper.
        /// </summary>
        public async Task<ForgetPasswordResponse> ForgetPassword(string Email)
        {
            return await Get<ForgetPasswordResponse>(
                ApiUrls.ForgetPasswordUrl,
                new { Email },
                false
                );
        }

        /// <summary>
        /// Posts the two coordinates as a body with properties LocationLat and LocationLong,
        /// matching the parameter names exactly.
        /// </summary>
        public async Task<BaseResponse> UpdateTechnicianLocation(double LocationLat, double LocationLong)
        {
            return await Post<BaseResponse>(
                ApiUrls.UpdateLocationUrl,
                new { LocationLat, LocationLong }
                );
        }

        /// <summary>
        /// Builds the query with Flurl's SetQueryParam rather than an anonymous object. A call such
        /// as GetCode("Route", "42") yields GetCodeUrl?CodeType=Route&amp;parentID=42. When
        /// parentID is left at its null default, it is handed to SetQueryParam unchanged.
        /// </summary>
        public async Task<BaseListResponse<Code>> GetCode(string CodeType, string parentID = null)
        {
            return await Get<BaseListResponse<Code>>(
                ApiUrls.GetCodeUrl.SetQueryParam("CodeType", CodeType)
                    .SetQueryParam("parentID", parentID)
            );
        }

        /// <summary>
        /// The body is named in a local before posting. The new claim header is created from just a
        /// date and a technician id, and the server's BriefClaim is returned.
        /// </summary>
        public async Task<BriefClaim> CreateClaim(DateTime DateOfClaims,string TechnicianID)
        {
            var _params = new
            {
                DateOfClaims,
                TechnicianID
            };

            return await Post<BriefClaim>(
                ApiUrls.DailyClaimsUrl,
                _params
            );
        }

        /// <summary>
        /// The single flag goes through Get's second argument as isRouteCallBack. The same
        /// GetRouteUrl base is reused by SignInRoute and SignOutRoute with extra segments.
        /// </summary>
        public async Task<RoutesResponse> GetRouteList(bool isRouteCallBack)
        {
            return await Get<RoutesResponse>(
                ApiUrls.GetRouteUrl,
                new { isRouteCallBack }
                );
        }

        /// <summary>
        /// Forwards every filter, paging value and date-range bound in one anonymous object with
        /// the same names as the parameters. Nullable DateTime bounds stay null when the caller
        /// leaves a range open. Callers pass pageNumber and pageSize themselves, and the method
        /// adds no defaults or checks.
        /// </summary>
        public async Task<BaseListResponse<Job>> GetJobs(
            string statusCode,
            string WorkNumber,
            int pageNumber,
            int pageSize,
            string routeID,
            string equipmentID,
            string locationID,
            string typeOfWorkID,
            string typeOfServiceID,
            string typeOfProblemID,
            string causeOfProblemID,
            string resolutionID,
            string description,
            DateTime? actualStartDateTimeFrom,
            DateTime? actualStartDateTimeTo,
            DateTime? actualEndDateTimeFrom,
            DateTime? actualEndDateTimeTo,
            DateTime? scheduleStartDateTimeFrom,
            DateTime? scheduleStartDateTimeTo,
            DateTime? scheduleEndDateTimeFrom,
            DateTime? scheduleEndDateTimeTo,
            bool showAvailableJob,
            bool GetMyJob
            )
        {
            // true is passed as Get's third argument, as in the other list queries built from an
            // anonymous filter object, such as GetOTRequests, GetClaims, GetWeeklyClaims and
            // GetComments.
            return await Get<BaseListResponse<Job>>(
                ApiUrls.GetJobsUrl,
                new
                {
                    statusCode,
                    WorkNumber,
                    pageNumber,
                    pageSize,
                    routeID,
                    equipmentID,
                    locationID,
                    typeOfWorkID,
                    typeOfServiceID,
                    typeOfProblemID,
                    causeOfProblemID,
                    resolutionID,
                    description,
                    actualStartDateTimeFrom,
                    actualStartDateTimeTo,
                    actualEndDateTimeFrom,
                    actualEndDateTimeTo,
                    scheduleStartDateTimeFrom,
                    scheduleStartDateTimeTo,
                    scheduleEndDateTimeFrom,
                    scheduleEndDateTimeTo,
                    showAvailableJob,
                    GetMyJob
                },
                true
                );
        }

        /// <summary>
        /// Posts an empty body to GetRouteUrl/{routeId}/SwitchRoute, so everything the server needs
        /// is in the path. SignOutRoute differs only in its last segment.
        /// </summary>
        public async Task<SignOnRouteResponse> SignInRoute(string routeId)
        {
            return await Post<SignOnRouteResponse>(
                   ApiUrls.GetRouteUrl.AppendPathSegment(routeId).AppendPathSegment("SwitchRoute"),
                   new { }
            );
        }

        /// <summary>
        /// Same shape as SignInRoute, ending in "routesignout". Both return SignOnRouteResponse, so
        /// a caller can handle sign-in and sign-out results the same way.
        /// </summary>
        public async Task<SignOnRouteResponse> SignOutRoute(string routeId)
        {
            return await Post<SignOnRouteResponse>(
                  ApiUrls.GetRouteUrl.AppendPathSegment(routeId).AppendPathSegment("routesignout"),
                  new { }
            );
        }

        /// <summary>
        /// Uses the three-argument Post with an empty object second and the coordinates third. That
        /// keeps Longitude and Latitude out of the body object that the two-argument posts use. The
        /// technician id is the last path segment.
        /// </summary>
        public async Task<DutyResponse> SignOnDuty(string technicianId, double longitude, double latitude)
        {
            return await Post<DutyResponse>(
                   ApiUrls.SignOnDutyUrl.AppendPathSegment(technicianId),
                   new { },
                   new
                   {
                       Longitude = longitude,
                       Latitude = latitude
                   }
           );
        }

        /// <summary>
        /// Mirrors SignOnDuty, but the third object carries only the nullable confirmation flag. A
        /// null IsConfirmToDutySignOff is passed through as null rather than turned into false.
        /// </summary>
        public async Task<DutyResponse> SignOffDuty(string technicianId, bool? IsConfirmToDutySignOff)
        {
            return await Post<DutyResponse>(
                   ApiUrls.SignOffDutyUrl.AppendPathSegment(technicianId),
                   new { },
                   new
                   {
                       IsConfirmToDutySignOff
                   }
           );
        }

        /// <summary>
        /// List query over overtime requests. The nullable otType and the two nullable date bounds
        /// are forwarded as given, and paging is left to the caller.
        /// </summary>
        public async Task<BaseListResponse<BriefOTRequest>> GetOTRequests(
            DateTime? startDateTime,
            DateTime? endDateTime,
            string objectNumber,
            string statusCode,
            string otJobTypeID,
            string reasonForOTID,
            int? otType,
            int pageNumber,
            int pageSize
        )
        {
            // Same three-argument Get used for other filtered lists: the URL, the filter object,
            // then true.
            return await Get<BaseListResponse<BriefOTRequest>>(
                   ApiUrls.GetOTRequestsUrl,
                   new
                   {
                       startDateTime,
                       endDateTime,
                       objectNumber,
                       statusCode,
                       otJobTypeID,
                       reasonForOTID,
                       otType,
                       pageNumber,
                       pageSize
                   },
                   true
                   );
        }

        /// <summary>
        /// The technician id goes in the path, and Get receives null as its second argument because
        /// there is no filter object. GetOTClaimTotalWorkingHours is built the same way against a
        /// different base URL.
        /// </summary>
        public async Task<WorkingHours> GetOTRequestTotalWorkingHours(string technicianId)
        {
            return await Get<WorkingHours>(
                   ApiUrls.GetOTRequestTotalWorkingHoursUrl.AppendPathSegment(technicianId),
                   null,
                   true
           );
        }


        /// <summary>
        /// Same pattern as GetOTRequestTotalWorkingHours, returning WorkingHours for overtime
        /// claims rather than overtime requests.
        /// </summary>
        public async Task<WorkingHours> GetOTClaimTotalWorkingHours(string technicianId)
        {
            return await Get<WorkingHours>(
                  ApiUrls.GetOTClaimTotalWorkingHoursUrl.AppendPathSegment(technicianId),
                  null,
                  true
          );
        }

        /// <summary>
        /// Every field of a new overtime request is posted in one body. isChargeableToCustomer is
        /// an int here rather than a bool, so callers pass a number. UpdateOTRequest sends nearly
        /// the same fields with Put, but names the remark property Remark and has no
        /// CurrentActivity.
        /// </summary>
        public async Task<OTRequest> CreateOTRequest(
            string otJobTypeID,
            string technicianID,
            int otType,
            DateTime startDateTime,
            DateTime endDateTime,
            string reasonForOTID,
            string CurrentActivity,
            string Remarks,
            int isChargeableToCustomer
        )
        {
            return await Post<OTRequest>(
                  ApiUrls.CreateOTRequestUrl,
                  new
                  {
                      otJobTypeID,
                      technicianID,
                      otType,
                      startDateTime,
                      endDateTime,
                      reasonForOTID,
                      CurrentActivity,
                      Remarks,
                      isChargeableToCustomer
                  }
           );
        }

        /// <summary>
        /// Reads one request from GetOTRequestUrl/{id}. DeleteOTRequest targets the same path with
        /// Delete.
        /// </summary>
        public async Task<OTRequest> GetOTRequest(string id)
        {
            return await Get<OTRequest>(
                  ApiUrls.GetOTRequestUrl.AppendPathSegment(id)
              );
        }

        /// <summary>
        /// AppendPathSegments adds its arguments in order. For example, requestId "7" and action
        /// "approve" yield GetOTRequestsUrl/7/action/approve. The action string is passed straight
        /// into the path, and the body is empty.
        /// </summary>
        public async Task<OTRequest> SubmitOTRequestAction(string requestId,string action)
        {
            return await Post<OTRequest>(
                  ApiUrls.GetOTRequestsUrl.AppendPathSegments(requestId,"action",action),
                  new { }
              );
        }

        /// <summary>
        /// Sends the search text as SearchTerm with true as Get's third argument. The detail for
        /// one result is fetched separately through GetTechnicianDetailTrackingForMap.
        /// </summary>
        public async Task<SearchingTechniciansResponse> GetTechnicianForMapTracking(string SearchTerm)
        {
            return await Get<SearchingTechniciansResponse>(
                  ApiUrls.GetTechnicianForMapTrackingUrl,
                  new
                  {
                      SearchTerm
                  },
                  true
              );
        }

        /// <summary>
        /// Lists daily claims from DailyClaimsUrl, the same base that CreateClaim posts to and that
        /// the claim-item methods extend. The filters and paging are forwarded unchanged.
        /// </summary>
        public async Task<BaseListResponse<BriefClaim>> GetClaims(
            string statusCode,
            string ClaimNumber,
            DateTime? claimDateFrom,
            DateTime? claimDateTo,
            int pageNumber,
            int pageSize
        )
        {
            return await Get<BaseListResponse<BriefClaim>>(
                  ApiUrls.DailyClaimsUrl,
                  new
                  {
                      statusCode,
                      ClaimNumber,
                      claimDateFrom,
                      claimDateTo,
                      pageNumber,
                      pageSize
                  },
                  true
              );
        }

        /// <summary>
        /// The user id goes in the path. Unlike the other single-record reads, an empty anonymous
        /// object is passed as Get's second argument instead of leaving it out.
        /// </summary>
        public async Task<SearchedTechnicianDetails> GetTechnicianDetailTrackingForMap(string userId)
        {
            return await Get<SearchedTechnicianDetails>(
                    ApiUrls.GetTechnicianDetailTrackingForMapUrl.AppendPathSegment(userId),
                    new { }
                );
        }

        /// <summary>
        /// Reads one claim from DailyClaimUrl/{id}, the singular base. Actions and items on a claim
        /// use the plural DailyClaimsUrl instead.
        /// </summary>
        public async Task<BriefClaim> GetClaim(string id)
        {
            return await Get<BriefClaim>(
                  ApiUrls.DailyClaimUrl.AppendPathSegment(id)
              );
        }

        /// <summary>
        /// Builds DailyClaimsUrl/{id}/action/{action} with an empty body, the same path layout as
        /// SubmitOTRequestAction.
        /// </summary>
        public async Task<BriefClaim> SubmitClaimtAction(string id, string action)
        {
            return await Post<BriefClaim>(
                  ApiUrls.DailyClaimsUrl.AppendPathSegments(id, "action", action),
                  new { }
              );
        }

        /// <summary>
        /// The claim id is used only for the path DailyClaimsUrl/{id}/item and is left out of the
        /// body. The remaining parameters become body properties of the same names. ODOMeterFrom
        /// and ODOMeterTo are ints, and Distance and Amount are doubles, forwarded without any
        /// check that the meter end exceeds the start.
        /// </summary>
        public async Task<ClaimItem> AddClaimItem(
             string id,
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
            int ODOMeterTo
        )
        {
            return await Post<ClaimItem>(
                  ApiUrls.DailyClaimsUrl.AppendPathSegments(id,"item"),
                  new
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
                      ODOMeterTo
                  }
          );
        }

        /// <summary>
        /// Takes no arguments and deserializes the response straight into a List of Technician
        /// rather than a list-response wrapper.
        /// </summary>
        public async Task<List<Technician>> GetTechnicians()
        {
            return await Get<List<Technician>>(
                   ApiUrls.GetTechniciansUrl
              );
        }

        /// <summary>
        /// Returns a plain list of overtime requests for the user id given as the path segment.
        /// There is no paging, unlike GetOTRequests.
        /// </summary>
        public async Task<List<OTRequest>> GetOTRequestsByUserID(string userID)
        {
            return await Get<List<OTRequest>>(
                   ApiUrls.GetOTRequestsByUserIDUrl.AppendPathSegment(userID)
             );
        }

        /// <summary>
        /// The route id is the last path segment. The response type is used under its own spelling,
        /// EquipmentsReponse.
        /// </summary>
        public async Task<EquipmentsReponse> GetEquipments(string routeID)
        {
            return await Get<EquipmentsReponse>(
                   ApiUrls.GetEquipmentsUrl.AppendPathSegment(routeID)
             );
        }

        /// <summary>
        /// Looks up the location tied to one equipment id, given as a path segment.
        /// </summary>
        public async Task<AppLocation> GetLocationByEquipmentID(string id)
        {
            return await Get<AppLocation>(
                   ApiUrls.GetLocationByEquipmentIDUrl.AppendPathSegment(id)
             );
        }

        /// <summary>
        /// Posts a new job to CreateJobUrl. Many of the per-job operations below also extend that
        /// same base with a job id and a verb. Priority and IsStateADhocUrgent are ints, and the
        /// two schedule times are nullable and sent as null when unset.
        /// </summary>
        public async Task<Job> CreateJob(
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
            string ERPPriorityID
        )
        {
            return await Post<Job>(
                   ApiUrls.CreateJobUrl,
                  new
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
                      ERPPriorityID
                   }
             );
        }
        /// <summary>
        /// Deletes through DailyClaimsUrl/{claimId}/items/{id}, with the plural "items", while
        /// AddClaimItem and UpdateClaimItem build their paths with "item".
        /// </summary>
        public async Task<BaseResponse> DeleteClaimItem(string claimId, string id)
        {
            return await Delete<BaseResponse>(
                 ApiUrls.DailyClaimsUrl.AppendPathSegments(claimId,"items",id)
                );
        }
        /// <summary>
        /// Takes the same item fields as AddClaimItem plus the item id. The ids form the path
        /// DailyClaimsUrl/{claimId}/item/{claimItemId}, and the fields go in the body through Put
        /// rather than Post.
        /// </summary>
        public async Task<ClaimItem> UpdateClaimItem(
            string claimId,
            string claimItemId,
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
            int ODOMeterTo
        )
        {
            return await Put<ClaimItem>(
                  ApiUrls.DailyClaimsUrl.AppendPathSegments(claimId, "item", claimItemId),
                  new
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
                      ODOMeterTo
                  }
          );
        }

        /// <summary>
        /// Reads one job from GetJobByIdUrl/{jobId}. The technicians, movement history and
        /// signature calls extend this same base.
        /// </summary>
        public async Task<Job> GetJob(string jobId)
        {
            return await Get<Job>(
                   ApiUrls.GetJobByIdUrl.AppendPathSegment(jobId)
             );
        }

        /// <summary>
        /// Appends jobId and then "technicians" under GetJobByIdUrl. Adding and removing
        /// technicians goes through CreateJobUrl instead.
        /// </summary>
        public async Task<TechniciansResponse> GetTechniciansByJobId(string jobId)
        {
            return await Get<TechniciansResponse>(
                   ApiUrls.GetJobByIdUrl.AppendPathSegments(jobId,"technicians")
             );
        }

        /// <summary>
        /// Like SignOnDuty, this uses the three-argument Post, with an empty second object and the
        /// technician id in the third. The path is CreateJobUrl/{jobId}/technician, and the updated
        /// Job is returned.
        /// </summary>
        public async Task<Job> AddTechnicianInJob(string jobId, string technicianID)
        {
            return await Post<Job>(
                   ApiUrls.CreateJobUrl.AppendPathSegments(jobId,"technician"),
                   new { },
                   new
                   {
                       technicianID
                   }
             );
        }

        /// <summary>
        /// The technician id moves from the payload into the path, giving
        /// CreateJobUrl/{jobId}/technician/{technicianID}. The result is typed as a Job.
        /// </summary>
        public async Task<Job> DeleteTechnicianInJob(string jobId, string technicianID)
        {
            return await Delete<Job>(
                   ApiUrls.CreateJobUrl.AppendPathSegments(jobId,"technician",technicianID)
             );
        }

        /// <summary>
        /// Returns the start, pause and end records that StartJob, PauseJob and EndJob produce,
        /// each typed TechnicianMovementHistory, for one job.
        /// </summary>
        public async Task<List<TechnicianMovementHistory>> GetTechnicianMovementHistories(string jobId)
        {
            return await Get<List<TechnicianMovementHistory>>(
                   ApiUrls.GetJobByIdUrl.AppendPathSegments(jobId, "TechnicianMovementHistory")
             );
        }

        /// <summary>
        /// objectTypeName defaults to "OWork", so job comments need only the object id. Other
        /// object types must pass their own type name. SendComment shares the same default.
        /// </summary>
        public async Task<BaseListResponse<Comment>> GetComments(string objectID, string objectTypeName = "OWork")
        {
            return await Get<BaseListResponse<Comment>>(
                  ApiUrls.CommentUrl,
                  new
                  {
                      objectID,
                      objectTypeName
                  },
                  true
             );
        }

        /// <summary>
        /// Posts the comment to CommentUrl. The body's property names start with capitals, ObjectID
        /// and ObjectTypeName, while GetComments sends objectID and objectTypeName in lower case.
        /// </summary>
        public async Task<Comment> SendComment(string ObjectID, string CommentContent, string ObjectTypeName = "OWork")
        {
            return await Post<Comment>(
                 ApiUrls.CommentUrl,
                 new
                 {
                     ObjectID,
                     CommentContent,
                     ObjectTypeName
                 }
             );
        }
        /// <summary>
        /// Despite its parameter name, this takes the id appended after CommentUrl as the single
        /// path segment.
        /// </summary>
        public async Task<Comment> DeleteComment(string ObjectID)
        {
            return await Delete<Comment>(
                 ApiUrls.CommentUrl.AppendPathSegment(ObjectID)
             );
        }

        /// <summary>
        /// The signature image is sent as a Base64 string in the body. The method does no encoding
        /// of its own, so the caller must supply the Base64 text.
        /// </summary>
        public async Task<BaseResponse> SendSignature(string jobId, string ImageBytesInBase64)
        {
            return await Post<BaseResponse>(
                 ApiUrls.GetJobByIdUrl.AppendPathSegments(jobId,"Signature"),
                 new
                 {
                     ImageBytesInBase64
                 }
             );
        }

        /// <summary>
        /// StartJob, PauseJob, EndJob and OMSJob post the same three-property body and differ only
        /// in the URL. The longitude property is named Longitue after the parameter, so its
        /// spelling must stay in step with what the server reads.
        /// </summary>
        public async Task<TechnicianMovementHistory> StartJob(string JobID, double Longitue, double Latitude)
        {
            return await Post<TechnicianMovementHistory>(
                 ApiUrls.StartJobUrl,
                 new
                 {
                     JobID,
                     Longitue,
                     Latitude
                 }
             );
        }

        /// <summary>
        /// Same body as StartJob sent to PauseJobUrl. The returned TechnicianMovementHistory
        /// records the pause.
        /// </summary>
        public async Task<TechnicianMovementHistory> PauseJob(string JobID, double Longitue, double Latitude)
        {
            return await Post<TechnicianMovementHistory>(
                 ApiUrls.PauseJobUrl,
                 new
                 {
                     JobID,
                     Longitue,
                     Latitude
                 }
             );
        }

        /// <summary>
        /// Same body as StartJob sent to EndJobUrl.
        /// </summary>
        public async Task<TechnicianMovementHistory> EndJob(string JobID, double Longitue, double Latitude)
        {
            return await Post<TechnicianMovementHistory>(
                 ApiUrls.EndJobUrl,
                 new
                 {
                     JobID,
                     Longitue,
                     Latitude
                 }
             );
        }

        /// <summary>
        /// Takes no filter, so null is passed as Get's second argument, with true as the third.
        /// </summary>
        public async Task<BaseListResponse<AttachmentType>> GetAttachmentTypes()
        {
            return await Get<BaseListResponse<AttachmentType>>(
                ApiUrls.GetAttachmentTypesUrl,
                null,
                true
             );
        }

        /// <summary>
        /// Uploads the file content as the string filebyte inside the body rather than as a
        /// multipart stream. FileSize is an int supplied separately by the caller, and the method
        /// does not check it against the content.
        /// </summary>
        public async Task<Attachment> AddAttachment(string objectTypeName, string attchedDocumentID, string AttachmentTypeID, string FileName, string FileDescription, string ContentType, int FileSize, string filebyte, string ActionType)
        {
            return await Post<Attachment>(
                 ApiUrls.AttachmentUrl,
                 new
                 {
                     objectTypeName,
                     attchedDocumentID,
                     AttachmentTypeID,
                     FileName,
                     FileDescription,
                     ContentType,
                     FileSize,
                     filebyte,
                     ActionType
                 }
             );
        }
        /// <summary>
        /// Removes the attachment at AttachmentUrl/{attachmentId} and returns the Attachment the
        /// server sends back.
        /// </summary>
        public async Task<Attachment> DeleteAttachment(string attachmentId)
        {
            return await Delete<Attachment>(
                 ApiUrls.AttachmentUrl.AppendPathSegment(attachmentId)
             );
        }

        /// <summary>
        /// Both arguments become path segments in order, giving AttachmentUrl/{type}/{id}. Swapping
        /// them changes the request.
        /// </summary>
        public async Task<BaseListResponse<Attachment>> GetAttachments(string type, string id)
        {
            return await Get<BaseListResponse<Attachment>>(
                ApiUrls.AttachmentUrl.AppendPathSegments(type, id)
             );
        }

        /// <summary>
        /// Sends the full editable job record with Put to GetJobsUrl/{jobId}, while CreateJob posts
        /// to CreateJobUrl. Every field is included on each call, so a caller that leaves one empty
        /// sends that empty value along with the rest. The int flags, IsEquipmentDown,
        /// IsVerifiedCompletion and IsStateADhocUrgent, and the int PercentageComplete are passed
        /// as given, with no range checks here.
        /// </summary>
        public async Task<Job> UpdateJob(
            string jobId,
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
            string TMSCode
        )
        {
            // The job id stays in the path and is not repeated in the body. The body holds every
            // other parameter under its own name, including the coordinates and the ERP and
            // checklist ids.
            return await Put<Job>(
                   ApiUrls.GetJobsUrl.AppendPathSegment(jobId),
                  new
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
                   }
             );
        }

        /// <summary>
        /// Lists all checklists with no filter. GetChecklistsForJob and GetChecklistsForSafety
        /// narrow the list to one job.
        /// </summary>
        public async Task<BaseListResponse<CheckList>> GetChecklists()
        {
            return await Get<BaseListResponse<CheckList>>(
                   ApiUrls.ChecklistUrl,
                   null,
                   true
             );
        }

        /// <summary>
        /// The action string is placed directly after the job id, giving GetJobsUrl/{id}/{action}.
        /// There is no "action" segment, unlike the claim and overtime action methods.
        /// </summary>
        public async Task<Job> SubmitJobAction(string id, string action)
        {
            return await Post<Job>(
                  ApiUrls.GetJobsUrl.AppendPathSegments(id, action),
                  new { }
             );
        }
        /// <summary>
        /// The claim id goes in the body, renamed to ClaimsHeaderID, and the Put targets
        /// DailyClaimUrl with no id segment. A Remarks value left at its null default is still
        /// included in the body as null.
        /// </summary>
        public async Task<BriefClaim> UpdateClaim(string ClaimID, DateTime? DateOfClaims, string Remarks =null)
        {
            var request = new
            {
                ClaimsHeaderID = ClaimID,
                DateOfClaims,
                Remarks
            };

            return await Put<BriefClaim>(
                   ApiUrls.DailyClaimUrl,
                   request
             );
        }

        /// <summary>
        /// Reads a bare DateTime from the server. Because DateTime is a value type, the result can
        /// never be null.
        /// </summary>
        public async Task<DateTime> GetCurrentDateTime()
        {
            return await Get<DateTime>(
                   ApiUrls.GetCurrentDateTimeUrl
             );
        }

        /// <summary>
        /// The id travels in the body as otRequestID, and the Put goes to CreateOTRequestUrl, the
        /// same URL that CreateOTRequest posts to. The remark field is named Remark here, whereas
        /// creation sends Remarks.
        /// </summary>
        public async Task<OTRequest> UpdateOTRequest(string otRequestID, string otJobTypeID, string technicianID, int otType, DateTime startDateTime, DateTime endDateTime, string reasonForOTID, string Remark, int isChargeableToCustomer)
        {
            return await Put<OTRequest>(
                   ApiUrls.CreateOTRequestUrl,
                  new
                  {
                      otRequestID,
                      otJobTypeID,
                      technicianID,
                      otType,
                      startDateTime,
                      endDateTime,
                      reasonForOTID,
                      Remark,
                      isChargeableToCustomer
                   }
             );
        }


        /// <summary>
        /// Builds CreateJobUrl/{jobId}/CheckLists and sends the equipment and work or service type
        /// ids as a filter object with true. GetChecklistsForSafety is identical except for its
        /// final segment.
        /// </summary>
        public async Task<BaseListResponse<CheckList>> GetChecklistsForJob(string jobId, string EquipmentID, string TypeOfWorkID, string TypeOfServiceID)
        {
            return await Get<BaseListResponse<CheckList>>(
                   ApiUrls.CreateJobUrl.AppendPathSegments(jobId,"CheckLists"),
                   new
                   {
                       EquipmentID,
                       TypeOfWorkID,
                       TypeOfServiceID
                   },
                   true
             );
        }

        /// <summary>
        /// Safety counterpart of GetChecklistsForJob, ending in "CheckListsForSafety". Its results
        /// pair with SubmitChecklistForSafety.
        /// </summary>
        public async Task<BaseListResponse<CheckList>> GetChecklistsForSafety(string jobId, string EquipmentID, string TypeOfWorkID, string TypeOfServiceID)
        {
            return await Get<BaseListResponse<CheckList>>(
                   ApiUrls.CreateJobUrl.AppendPathSegments(jobId,"CheckListsForSafety"),
                   new
                   {
                       EquipmentID,
                       TypeOfWorkID,
                       TypeOfServiceID
                   },
                   true
             );
        }

        /// <summary>
        /// Each dictionary in TaskChecklistItems is one checklist answer with keys set by the
        /// caller. The list is wrapped in a body under the TaskChecklistItems property, and the
        /// updated Job is returned.
        /// </summary>
        public async Task<Job> SubmitChecklist(string jobId, List<Dictionary<string, object>> TaskChecklistItems)
        {
            return await Post<Job>(
                   ApiUrls.CreateJobUrl.AppendPathSegments(jobId, "SubmitCheckList"),
                 new
                 {
                     TaskChecklistItems
                 }
             );
        }

        /// <summary>
        /// Same as SubmitChecklist but posted to the "SubmitCheckListForSafety" segment.
        /// </summary>
        public async Task<Job> SubmitChecklistForSafety(string jobId, List<Dictionary<string, object>> TaskChecklistItems)
        {
            return await Post<Job>(
                   ApiUrls.CreateJobUrl.AppendPathSegments(jobId, "SubmitCheckListForSafety"),
                 new
                 {
                     TaskChecklistItems
                 }
             );
        }

        /// <summary>
        /// Fourth member of the start, pause and end family. It posts the same JobID, Longitue and
        /// Latitude body to OMSJobUrl and gets back a movement record.
        /// </summary>
        public async Task<TechnicianMovementHistory> OMSJob(string JobID,double Longitue, double Latitude)
        {
            return await Post<TechnicianMovementHistory>(
                ApiUrls.OMSJobUrl,
                new
                {
                    JobID,
                    Longitue,
                    Latitude
                }
            );
        }

        /// <summary>
        /// Weekly counterpart of GetClaims. It filters by a week range and a weekly claim number
        /// and has its own paging.
        /// </summary>
        public async Task<BaseListResponse<WeeklyClaim>> GetWeeklyClaims(
            string statusCode,
            string weeklyClaimNumber,
            DateTime? weekOfClaimFrom,
            DateTime? weekOfClaimTo,
            int pageNumber,
            int pageSize
        )
        {
            return await Get<BaseListResponse<WeeklyClaim>>(
                  ApiUrls.WeeklyClaimsUrl,
                  new
                  {
                      statusCode,
                      weeklyClaimNumber,
                      weekOfClaimFrom,
                      weekOfClaimTo,
                      pageNumber,
                      pageSize
                  },
                  true
              );
        }

        /// <summary>
        /// Posts the coordinates to CreateJobUrl/{jobId}/UpdateAcknowledgeCoordinate. Calling
        /// AppendPathSegment twice gives the same result as a single AppendPathSegments with both
        /// values.
        /// </summary>
        public async Task<BaseResponse> UpdateAcknowledgeCoordinate(string jobId, double Longitude, double Latitude)
        {
            return await Post<BaseResponse>(
                ApiUrls.CreateJobUrl.AppendPathSegment(jobId).AppendPathSegment("UpdateAcknowledgeCoordinate"),
                new
                {
                    Longitude,
                    Latitude
                }
             );
        }

        /// <summary>
        /// Returns a plain list for CreateJobUrl/{jobId}/TechnicianTrackingHistory.
        /// </summary>
        public async Task<List<TrackingHistory>> GetTechnicianTrackingHistories(string jobId)
        {
            return await Get<List<TrackingHistory>>(
                ApiUrls.CreateJobUrl.AppendPathSegment(jobId).AppendPathSegment("TechnicianTrackingHistory")
            );
        }

        /// <summary>
        /// Unlike most job calls, jobID is not a path segment here. The path ends at
        /// CreateJobUrl/EquimentMaintenanceHistory, and the id goes in the query object with true.
        /// </summary>
        public async Task<List<EquimentMaintenanceHistory>> GetEquimentMaintenanceHistories(string jobID)
        {
            return await Get<List<EquimentMaintenanceHistory>>(
                   ApiUrls.CreateJobUrl.AppendPathSegment("EquimentMaintenanceHistory"),
                     new { jobID },
                     true
            );
        }

        /// <summary>
        /// Filters on a date range, a site, block or unit string, and a job type, all sent through
        /// the query object. The path is fixed at CreateJobUrl/EquipmentMovementHistory.
        /// </summary>
        public async Task<List<EquipmentMovementHistory>> GetEquipmentMovementHistories(DateTime? dateFrom,
                                                                                        DateTime? dateTo,
                                                                                        string siteBlockUnit,
                                                                                        string jobType)
        {
            return await Get<List<EquipmentMovementHistory>>(
                   ApiUrls.CreateJobUrl.AppendPathSegment("EquipmentMovementHistory"),
            new {
                 dateFrom,
                 dateTo,
                 siteBlockUnit,
                 jobType
            },
                        true
           );
        }

        /// <summary>
        /// Deletes at CreateJobUrl/{jobID}. UpdateJob and GetJob use other bases for the same job.
        /// </summary>
        public async Task<BaseResponse> DeleteJob(string jobID)
        {
            return await Delete<BaseResponse>(
                    ApiUrls.CreateJobUrl.AppendPathSegment(jobID)
            );
        }

        /// <summary>
        /// Targets DailyClaimUrl/{claimID}, the singular base, the same path GetClaim reads from.
        /// </summary>
        public async Task<BaseResponse> DeleteClaim(string claimID)
        {
            return await Delete<BaseResponse>(
                    ApiUrls.DailyClaimUrl.AppendPathSegment(claimID)
            );
        }

        /// <summary>
        /// Uses the same GetOTRequestUrl/{id} path that GetOTRequest reads.
        /// </summary>
        public async Task<BaseResponse> DeleteOTRequest(string otRequestID)
        {
            return await Delete<BaseResponse>(
                    ApiUrls.GetOTRequestUrl.AppendPathSegment(otRequestID)
            );
        }

        /// <summary>
        /// Sends the transport type as a string under transportTypeString, and the server answers
        /// with TransportClaimDefault values, presumably for filling in a claim item.
        /// </summary>
        public async Task<TransportClaimDefault> GetTransportClaimDefault(string transportTypeString)
        {
            return await Get<TransportClaimDefault>(
                ApiUrls.TransportClaimDefaultUrl,
                 new {
                     transportTypeString
                 },
                 true
            );
        }

        /// <summary>
        /// Returns the workflow statuses for the object type named. The caller supplies the name,
        /// with no default here, unlike GetComments.
        /// </summary>
        public async Task<List<WorkflowStatus>> GetWorkflowStatusList(string objectTypeName)
        {
            return await Get<List<WorkflowStatus>>(
                ApiUrls.GetWorkflowStatusListUrl,
                 new
                 {
                     objectTypeName
                 },
                 true
            );
        }

        /// <summary>
        /// Fetches the computed overtime hours through Post rather than Get, sending the technician
        /// and the nullable range in a body.
        /// </summary>
        public async Task<OTHours> GetActualOTHours(string TechnicianID, DateTime? StartDateTime,DateTime? EndDateTime)
        {
            return await Post<OTHours>(
                ApiUrls.GetActualOTHoursUrl,
                 new
                 {
                     TechnicianID,
                     StartDateTime,
                     EndDateTime
                 }
            );
        }

        /// <summary>
        /// All four password fields are posted as given. The method does not compare NewPassword
        /// with RetypeNewPassword before sending.
        /// </summary>
        public async Task<BaseResponse> ChangePassword(string LoginName, string OldPassword, string NewPassword, string RetypeNewPassword)
        {
            return await Post<BaseResponse>(
                 ApiUrls.ChangePasswordUrl,
                 new
                 {
                     LoginName,
                     OldPassword,
                     NewPassword,
                     RetypeNewPassword
                 }
            );
        }
    }
}
