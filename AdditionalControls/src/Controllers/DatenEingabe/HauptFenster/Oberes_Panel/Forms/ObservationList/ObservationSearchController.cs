/*
 * Runs an observation query built from a filter mode, a search string and an optional responsible
 * id, turns each result into an ObservationViewModel row, and passes the rows to the
 * VirtualDatasource, which then raises its change event. Setters store lookup collections for
 * responsibles, report types and filter names, and getters return them. Only the responsibles
 * collection is read here, to turn person ids into names. It must be set before any row is
 * converted, because the name lookup enumerates it for every row.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using AdditionalControls;
using DraleRix_3D_Core.DisconnectedSystem.Entities;
using DraleRix_3D_Core.DisconnectedSystem.Model;
using DraleRix_3D_Core.Queries;
using InspectionArchiveManagerLib.Model;

namespace AdditionalControls.Controllers.DatenEingabe.HauptFenster.Oberes_Panel.Forms.ObservationList
{
    public class ObservationSearchController
    {
        private string[] _observationFilterDatasource;
        private Collection<ReportType> _reportTypeDatasource;
        private Collection<Person> _responsibleDatasource;

        public ObservationSearchController()
        {
            VirtualDatasource = new VirtualDatasource();
        }

        public VirtualDatasource VirtualDatasource { get; }

        /// <summary>
        /// Each call replaces the whole datasource, so a panel bound to VirtualDatasource clears
        /// its controls and starts again from the first rows.
        /// </summary>
        public void ExecuteSearch(string userSearchInput, ObservationsFilterMode observationFilter, int? responsibleId)
        {
            var observations = new FindAllObservationsQuery
            {
                Filter = observationFilter,
                UserSearchString = userSearchInput,
                ResponsibleId = responsibleId
            }.Execute();

            var model = ConvertToViewModel(observations);
            VirtualDatasource.SetDatasource(model);
        }

        public Collection<ObservationViewModel> ConvertToViewModel(IEnumerable<ObservationStorage> items)
        {
            var vm = new Collection<ObservationViewModel>();

            foreach (var observation in items)
            {
                var item = new ObservationViewModel();
                item.QuestionNumber = observation.QuestionNumber;
                // The number is repeated in the display text: number "4.1" and text "Hull" give
                // "4.1 - Hull".
                item.QuestionText = observation.QuestionNumber + " - " + observation.QuestionText;
                // Only the exact value 1 yields "YES"; 0, 2 or any other value yields "NO".
                if (observation.ReportingVisible == 1)
                {
                    item.IsDeficiencyText = "YES";
                }
                else
                {
                    item.IsDeficiencyText = "NO";
                }
                item.ActionCodes = observation.Field1;
                item.InspectorComment = observation.InspectorComment;
                item.OwnerComment = observation.OwnerComment;
                item.CloseOutDate = observation.CloseOutDate;
                item.TargetDate = observation.TargetDate;
                // Each lookup is a linear scan of the responsibles collection. The first person
                // with a matching id wins, and a row with no match gets a null name.
                item.Responsible = GetResponsiblesDatasource().Where(find => find.PersonId == observation.ResponsibleId).Select(sel => sel.PersonName).FirstOrDefault();
                item.ClosedOutBy = GetResponsiblesDatasource().Where(find => find.PersonId == observation.ClosedOutById).Select(sel => sel.PersonName).FirstOrDefault();

                vm.Add(item);
            }

            return vm;
        }

        public void SetResponsiblesDatasource(Collection<Person> allResponsibles)
        {
            _responsibleDatasource = allResponsibles;
        }

        public void SetReportTypeDatasource(Collection<ReportType> allReportTypes)
        {
            _reportTypeDatasource = allReportTypes;
        }

        public void SetObservationFilterDatasource(string[] allObservationFilters)
        {
            _observationFilterDatasource = allObservationFilters;
        }

        public Collection<Person> GetResponsiblesDatasource()
        {
            return _responsibleDatasource;
        }

        public Collection<ReportType> GetReportTypeDatasource()
        {
            return _reportTypeDatasource;
        }

        public string[] GetObservationFilterDatasource()
        {
            return _observationFilterDatasource;
        }
    }
}
