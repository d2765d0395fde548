namespace DraleRix_3D_Core.DisconnectedSystem.Model
{
    /// <summary>
    /// Open observations have no close-out date, closed ones have one.
    /// </summary>
    public enum ObservationsFilterMode
    {
        All,
        Open,
        Closed
    }
}
