/*
 * Offers the same message and yes/no hooks as the template view, plus a notification overload
 * taking a localize flag.
 */
namespace Qualerex.MassScheduling.Filters
{
    public interface IMasterFilterView
    {
        void UserNotification(string text, string title);
        bool UserYesNoQuestion(string text, string title);
        void UserNotification(string text, string title, bool localize);
    }
}
