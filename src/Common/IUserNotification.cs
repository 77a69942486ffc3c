using System.Windows.Forms;

namespace Qualerex.MassScheduling.Common
{
    /// <summary>
    /// Messages a mass scheduling view shows the user; the last form shows custom buttons and
    /// returns the value paired with the button pressed.
    /// </summary>
    public interface IUserNotification
    {
        void UserNotification(string text);
        void UserNotification(string title, string body);
        DialogResult UserNotification(string title, string body, MessageBoxButtons buttons, MessageBoxIcon icon, bool localize);
        string UserNotification(string title, string message, string[] buttonsCaptions, string[] buttonsValues);
    }
}
