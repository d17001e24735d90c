/*
 * Holds a service job as one flat record: what was requested and by whom, where, on which
 * equipment, when it is scheduled and when it was actually done, what was found and fixed, its
 * workflow step and audit fields. Categories such as work, service, problem, cause and priority
 * are kept as Code lookup entries. Some flags, such as equipment down, are nullable ints, while
 * others are nullable bools.
 */
using System;
using System.Collections.Generic;

namespace velvivex.core.Models
{
	public class Job
	{
		public string SignatureURL { get; set; }

		public string ObjectNumber { get; set; }

		public string ObjectID { get; set; }

		public string LocationID { get; set; }

		public DateTime? CreatedDateTime { get; set; }

		/// <summary>
		/// These Actual type codes sit alongside TypeOfWork, TypeOfService and TypeOfProblem
		/// further down, so both sets exist and are stored separately.
		/// </summary>
		public Code ActualTypeOfWork { get; set; }

		public Code ActualTypeOfService { get; set; }

		public Code ActualTypeOfProblem { get; set; }

		public DateTime? ActualStartDateTime { get; set; }

		public DateTime? ActualEndDateTime { get; set; }

		public string ResolutionDescription { get; set; }

		public Code Resolution { get; set; }

		public Code CauseOfProblem { get; set; }

		/// <summary>
		/// Nullable, so an unset value deserializes as null rather than zero.
		/// </summary>
		public int? PercentageComplete { get; set; }

		public DateTime? EquipmentDownEndDateTime { get; set; }

		public DateTime? EquipmentDownStartDateTime { get; set; }

		/// <summary>
		/// These flags are typed int? rather than bool, unlike IsFinalEnd and IsDeletable below.
		/// </summary>
		public int? IsEquipmentDown { get; set; }

		public int? IsVerifiedCompletion { get; set; }

		public CurrentActivity CurrentActivity { get; set; }

		/// <summary>
		/// Two separate checklists of the same type: one for safety and one general.
		/// </summary>
		public CheckList CheckListForSafety { get; set; }

		public CheckList CheckList { get; set; }

		public List<Technician> Technicians { get; set; }

		public string CurrentActivityName { get; set; }

		public string InventoryItemDescription { get; set; }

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

		public string StreetNameByLongLat { get; set; }

		/// <summary>
		/// Coordinates are nullable doubles; StreetNameByLongLat is a separate string and is not
		/// derived from them here.
		/// </summary>
		public double? Longitude { get; set; }

		public double? Latitude { get; set; }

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
		/// ERPPriorityID is a plain string kept next to the ERPPriority Code object; nothing here
		/// keeps the two in step.
		/// </summary>
		public string ERPPriorityID { get; set; }

        public Code ERPPriority { get; set; }

        public string CurrentStatus { get; set; }

        public string ERPRemarks { get; set; }

        public string Feedback { get; set; }

        public string DefectCause { get; set; }

        /// <summary>
        /// BreakdownCode and BreakdownSubCode are separate Code entries; nothing here checks that
        /// the sub code belongs to the code.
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

        /// <summary>
        /// A string, so any quantity text passes through unparsed.
        /// </summary>
        public string PartReplacedQuantity { get; set; }
	}
}
