// Stand-in for Qualerex.CompositeUI.Common's command helper, the shell library that runs a CAB command with custom event args.
using System;
using Microsoft.Practices.CompositeUI.Commands;

namespace Qualerex.CompositeUI.Common
{
    public static class CustomCommandHelper
    {
        /// <summary>
        /// Runs the command's handlers with the given event args, synchronously.
        /// </summary>
        public static void Execute(Command command, EventArgs e)
        {
            command.Execute(e);
        }
    }
}
