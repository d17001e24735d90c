/*
 * Carries the details of one job as a plain data object: identifiers, scheduled, actual and audit
 * times, lookup values as Code objects, location and equipment, requestor contact, ERP fields,
 * workflow state, checklists, technicians and signatures. It has no logic, so every nullable
 * member stays null when the source leaves it out. Related values often come as an object beside a
 * separate identifier or text, and this class does not keep them in step.
 */
using System;
using System.Collections.Generic;

namespace Velvivex.Core.Models
{
    public class Job
    {
        public string SignatureURL { get; set; }
        public string ObjectNumber { get; set; }
        public string ObjectID { get; set; }
        public string LocationID { get; set; }
        public DateTime? CreatedDateTime { get; set; }
        /// <summary>
        /// These actual types of work, service and problem sit beside TypeOfWork, TypeOfService and
        /// TypeOfProblem further down; the two sets are separate Code values.
        /// </summary>
        public Code ActualTypeOfWork { get; set; }
        public Code ActualTypeOfService { get; set; }
        public Code ActualTypeOfProblem { get; set; }
        public DateTime? ActualStartDateTime { get; set; }
        public DateTime? ActualEndDateTime { get; set; }
        public string ResolutionDescription { get; set; }
        public Code Resolution { get; set; }
        public Code CauseOfProblem { get; set; }
        public int? PercentageComplete { get; set; }
        public DateTime? EquipmentDownEndDateTime { get; set; }
        public DateTime? EquipmentDownStartDateTime { get; set; }
        /// <summary>
        /// IsEquipmentDown and IsVerifiedCompletion are nullable integers, not booleans, so callers
        /// compare numbers and must handle null.
        /// </summary>
        public int? IsEquipmentDown { get; set; }
        public int? IsVerifiedCompletion { get; set; }
        public CurrentActivity CurrentActivity { get; set; }
        /// <summary>
        /// Two separate checklists, CheckListForSafety and CheckList, each carrying its own items.
        /// </summary>
        public CheckList CheckListForSafety { get; set; }
        public CheckList CheckList { get; set; }
        public List<Technician> Technicians { get; set; }
        public string CurrentActivityName { get; set; }
        public string InventoryItemDescription { get; set; }
        /// <summary>
        /// Picture references are held as identifier strings, not as image data.
        /// </summary>
        public string BeforePictureID { get; set; }
        public string AfterpictureID { get; set; }
        public DateTime? ArrivalDateTime { get; set; }
        public DateTime? AcknowledgementDateTime { get; set; }
        public DateTime? ScheduledStartDateTime { get; set; }
        public DateTime? ScheduledEndDateTime { get; set; }
        public string WorkDescription { get; set; }
        public string Remarks { get; set; }
        public int? Priority { get; set; }
        public Route Route { get; set; }
        public Code TypeOfProblem { get; set; }
        public Code TypeOfService { get; set; }
        public Code TypeOfWork { get; set; }
        public DateTime? JobCardSubmissionDateTime { get; set; }
        public Equipment Equipment { get; set; }
        /// <summary>
        /// StreetNameByLongLat is text kept beside the numeric Longitude and Latitude; nothing here
        /// derives one from the other.
        /// </summary>
        public string StreetNameByLongLat { get; set; }
        public double? Longitude { get; set; }
        public double? Latitude { get; set; }
        /// <summary>
        /// LocationDescription, Location and LocationID are separate values; setting one does not
        /// update the others.
        /// </summary>
        public string LocationDescription { get; set; }
        public AppLocation Location { get; set; }
        public string RequestorPhone { get; set; }
        public string RequestorCellPhone { get; set; }
        public string RequestorEmail { get; set; }
        public string RequestorDepartment { get; set; }
        public string RequestorName { get; set; }
        public string RequestorSignatureID { get; set; }
        public DateTime? ReportedDateTime { get; set; }
        public string ERPPRNumber { get; set; }
        public string ERPTicketID { get; set; }
        public string TaskComponent { get; set; }
        public string SalesOrderNo { get; set; }
        public int? IsStateADhocUrgent { get; set; }
        public Code JobUrgency { get; set; }
        public string TMSCode { get; set; }
        /// <summary>
        /// ERPPriorityID and ERPPriority are set independently; the identifier is not read from the
        /// Code.
        /// </summary>
        public string ERPPriorityID { get; set; }
        public Code ERPPriority { get; set; }
        public string CurrentStatus { get; set; }
        public string ERPRemarks { get; set; }
        public string Feedback { get; set; }
        public string DefectCause { get; set; }
        /// <summary>
        /// BreakdownCode and BreakdownSubCode are two independent Code values; no link between them
        /// is checked here.
        /// </summary>
        public Code BreakdownCode { get; set; }
        public Code BreakdownSubCode { get; set; }
        public string SpecialInstruction { get; set; }
        public bool? IsFinalEnd { get; set; }
        public string AssignedUsersString { get; set; }
        public bool? IsDeletable { get; set; }
        public string ModifiedUser { get; set; }
        public DateTime? ModifiedDateTime { get; set; }
        public string CreatedUser { get; set; }
        public string ClientsFeedback { get; set; }
        public string SiteObservationArrival { get; set; }
        public string JobDone { get; set; }
        public string PartReplacedQuantity { get; set; }
        public string ConfirmerName { get; set; }
        /// <summary>
        /// The three additional signatures are spread over parallel numbered properties for URL,
        /// confirmer name and identifier rather than a list, so code that handles them must touch
        /// all three of each.
        /// </summary>
        public string AdditionalSignatureURL1 { get; set; }
        public string AdditionalSignatureURL2 { get; set; }
        public string AdditionalSignatureURL3 { get; set; }
        public string ConfirmerNameFirst { get; set; }
        public string ConfirmerNameSecond { get; set; }
        public string ConfirmerNameThird { get; set; }
        public string AdditionalSignatureURL1ID { get; set; }
        public string AdditionalSignatureURL2ID { get; set; }
        public string AdditionalSignatureURL3ID { get; set; }
    }
}
