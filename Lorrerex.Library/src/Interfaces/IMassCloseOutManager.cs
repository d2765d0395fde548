/*
 * Declares starting a report's close-out workflow and checking whether all observations are
 * closed.
 */
namespace Lorrerex.Library.Interfaces
{
  public interface IMassCloseOutManager
  {
    void StartWorkflow(int reportId, bool showMessageBox, bool doCacheRefresh, int numberOfOpenObservations);

    bool AllObservationsClosed();
  }
}
