/*
 * Pairs a person's id with the name shown for that person.
 */
namespace DraleRix_3D_Core.DisconnectedSystem.Entities
{
    public class Person
    {
        public int PersonId { get; set; }
        public string PersonName { get; set; }
    }
}
