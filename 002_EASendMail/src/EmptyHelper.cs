/*
 * Declares an internal class with no fields or behavior beyond an empty constructor.
 */
namespace EASendMail
{
    internal class EmptyHelper {
        public EmptyHelper() {
        }
    }
}
