/*
 * Carries one observation in display form. The deficiency flag, the responsible person and the
 * person who closed it out are strings here, where ObservationStorage holds an int and nullable
 * ids. The dates stay nullable, so an open row shows an empty close-out date.
 */
using System;

namespace DraleRix_3D_Core.DisconnectedSystem.Model
{
    /// <summary>
    /// One row of the observation list.
    /// </summary>
    public class ObservationViewModel
    {
        public string QuestionNumber { get; set; }
        public string QuestionText { get; set; }
        public string IsDeficiencyText { get; set; }
        public string ActionCodes { get; set; }
        public string InspectorComment { get; set; }
        public string OwnerComment { get; set; }
        public DateTime? CloseOutDate { get; set; }
        public DateTime? TargetDate { get; set; }
        public string Responsible { get; set; }
        public string ClosedOutBy { get; set; }
    }
}
