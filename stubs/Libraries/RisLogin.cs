// Plain stand-in for the RIS sign-in and rights service (Velneto.RISr2.r2Common.Login): every right is granted and the user's person key comes from a setting.
using System;
using System.Globalization;
using System.Windows.Forms;

namespace Velneto.RISr2.r2Common.Login
{
    public static class AuthorizationManager
    {
        /// <summary>Applies the signed-in user's rights to the form's controls; here every right is granted.</summary>
        public static void Register(Control control)
        {
        }
    }

    public class UserContext
    {
        private static readonly UserContext instance = new UserContext();

        public static UserContext getInstance()
        {
            return instance;
        }

        /// <summary>The signed-in user's person key: the FILTERS_USER_PERSON_KEY environment variable, else 1.</summary>
        public decimal userPersonKey { get; } = decimal.Parse(Environment.GetEnvironmentVariable("FILTERS_USER_PERSON_KEY") ?? "1", CultureInfo.InvariantCulture);
    }
}
