/*
 * Runs an import over the command-line arguments and reports its outcome through the process exit
 * code.
 */
using System;
using System.Windows.Markup;

namespace GALVENO.EpwSupportConsole
{
    class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            // Stays -1 unless the import returns a non-null result whose status is Success, which
            // switches it to 1.
            Environment.ExitCode = -1;

            EpwSupportConsolePr impClass = new EpwSupportConsolePr();
            var impRes = impClass.Import(args);
            if (impRes != null && impRes.Status == global::GALVENO.Imports.ImportStatus.Success)
                Environment.ExitCode = 1;
        }
    }
}
