/*
 * Whether a task control is being edited or shown read-only.
 */
namespace TaskPlaner.Enums
{
    public enum DisplayMode
    {
        Writable = 0,
        NotWritable = 1
    }
}
