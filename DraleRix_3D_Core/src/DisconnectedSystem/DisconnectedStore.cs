using System.Collections.ObjectModel;
using DraleRix_3D_Core.DisconnectedSystem.Entities;

namespace DraleRix_3D_Core.DisconnectedSystem
{
    /// <summary>
    /// The observations held while disconnected; the host fills it.
    /// </summary>
    public static class DisconnectedStore
    {
        public static Collection<ObservationStorage> Observations { get; } = new Collection<ObservationStorage>();
    }
}
