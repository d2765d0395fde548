/*
 * Declares DataTable creation, by-reference DataRow transfer and reading, and a refresh call for
 * implementers.
 */
using System.Data;

namespace Lorrerex.Library.Interfaces {
  public interface IOCIMFRelated
  {
    DataTable CreateTable();
    void FastTransfer(ref DataRow row);
    void read(ref DataRow updaterow,
      ref bool wrongclient, int obid = -1, bool commentsonly = false);
    void DLinkRefresh();
  }
}
