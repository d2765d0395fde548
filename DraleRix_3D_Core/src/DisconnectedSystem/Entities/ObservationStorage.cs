/*
 * Holds one observation as the disconnected store keeps it: question, comments, target and
 * close-out dates, and the ids of the responsible person and of the person who closed it out. A
 * null CloseOutDate is what counts as open in the query's filter.
 */
using System;

namespace DraleRix_3D_Core.DisconnectedSystem.Entities
{
    public class ObservationStorage
    {
        public string QuestionNumber { get; set; }
        public string QuestionText { get; set; }
        /// <summary>
        /// 1 marks a deficiency.
        /// </summary>
        public int ReportingVisible { get; set; }
        public string Field1 { get; set; }
        public string InspectorComment { get; set; }
        public string OwnerComment { get; set; }
        public DateTime? CloseOutDate { get; set; }
        public DateTime? TargetDate { get; set; }
        public int? ResponsibleId { get; set; }
        public int? ClosedOutById { get; set; }
    }
}
