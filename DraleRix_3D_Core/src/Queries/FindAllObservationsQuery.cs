using System;
using System.Collections.Generic;
using System.Linq;
using DraleRix_3D_Core.DisconnectedSystem;
using DraleRix_3D_Core.DisconnectedSystem.Entities;
using DraleRix_3D_Core.DisconnectedSystem.Model;

namespace DraleRix_3D_Core.Queries
{
    /// <summary>
    /// Finds the observations of the disconnected store, in store order, that pass the filter,
    /// contain the search text and belong to the responsible person.
    /// </summary>
    public class FindAllObservationsQuery
    {
        public ObservationsFilterMode Filter { get; set; }
        /// <summary>
        /// Searched, ignoring case, in question number, question text and both comments; blank
        /// finds any.
        /// </summary>
        public string UserSearchString { get; set; }
        /// <summary>
        /// Null finds any.
        /// </summary>
        public int? ResponsibleId { get; set; }

        public IEnumerable<ObservationStorage> Execute()
        {
            return DisconnectedStore.Observations.Where(observation => PassesFilter(observation) && ContainsSearchString(observation) &&
                (ResponsibleId == null || observation.ResponsibleId == ResponsibleId)).ToList();
        }

        private bool PassesFilter(ObservationStorage observation)
        {
            switch (Filter)
            {
                case ObservationsFilterMode.Open:
                    return observation.CloseOutDate == null;
                case ObservationsFilterMode.Closed:
                    return observation.CloseOutDate != null;
                default:
                    return true;
            }
        }

        private bool ContainsSearchString(ObservationStorage observation)
        {
            if (string.IsNullOrWhiteSpace(UserSearchString))
                return true;
            return new[] { observation.QuestionNumber, observation.QuestionText, observation.InspectorComment, observation.OwnerComment }
                .Any(text => text != null && text.IndexOf(UserSearchString, StringComparison.OrdinalIgnoreCase) >= 0);
        }
    }
}
