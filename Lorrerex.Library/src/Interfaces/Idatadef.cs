namespace Lorrerex.Library.Interfaces
{
  public interface Idatadef
  {
    /// <summary>
    /// Gets/sets ObservationId
    /// </summary>
    int ObservationId { get; set; }
    /// <summary>
    /// Gets/sets InspectorComment
    /// </summary>
    string InspectorComment { get; set; }
    /// <summary>
    /// Gets/sets OwnerComment
    /// </summary>
    string OwnerComment { get; set; }
    /// <summary>
    /// Gets/sets RootCause
    /// </summary>
    string RootCause { get; set; }
    /// <summary>
    /// Gets/sets ImmediateAction
    /// </summary>
    string ImmediateAction { get; set; }
    /// <summary>
    /// Gets/sets SuggestedAction
    /// </summary>
    string SuggestedAction { get; set; }
    /// <summary>
    /// The flag is passed by ref, so the implementation may change it.
    /// </summary>
    int writeback(ref bool isimport);
    int writeback2(ref bool isimport);
  }
}
