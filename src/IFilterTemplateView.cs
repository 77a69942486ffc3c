/*
 * Lets a presenter show a message or ask a yes/no question through the view.
 */
namespace  Qualerex.MassScheduling.Filters
{
    public interface IFilterTemplateView
    {
        void UserNotification(string text, string title);
        bool UserYesNoQuestion(string text, string title);
    }
}
