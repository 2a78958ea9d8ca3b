/*
 * Declares an empty class whose only member is a parameterless constructor that does nothing.
 */
namespace Meeting.Query
{
    using Meeting;
    using Sysmis.Special.Query;

    public class Emeetingitem_code
    {
        public Emeetingitem_code()
        {
        }
    }
}
