/*
 * Wraps one source item with a flag recording whether it has already been handed out.
 */
namespace AdditionalControls
{
    public class DisplayItem
    {
        public object SourceItem { get; set; }
        public bool Loaded { get; set; }
    }
}
