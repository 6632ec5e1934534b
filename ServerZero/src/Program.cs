/*
 * Starts the application. With command-line arguments, it runs one menu option and exits without
 * opening any window; with none, it opens ScheduledTasksForm as the main form.
 */
using ServerZero.Classes;
using ServerZero.Forms;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ServerZero
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            ApplicationEvents();

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new ScheduledTasksForm());
        }

        private static void ApplicationEvents()
        {
            try
            {
                string[] args = Environment.GetCommandLineArgs();

                // args[0] is the executable path, so more than one entry means an option was
                // given. Example: with arguments "opt a b", option "opt" runs with Parameters
                // ["a", "b"].
                if (1 < args.Length)
                {
                    CLS_MenuOptions Cls_MenuOptions = new CLS_MenuOptions();

                    Cls_MenuOptions.Parameters = new List<string>();

                    if (2 < args.Length)
                    {
                        for (int i = 2; i < args.Length; i++)
                        {
                            Cls_MenuOptions.Parameters.Add(args[i]);
                        }
                    }

                    Cls_MenuOptions.PerformOption(args[1]);

                    // The process exits with code 0 whether the option succeeds or fails, so Main
                    // never reaches Application.Run in this mode.
                    Environment.Exit(0);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Información", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                Environment.Exit(0);
            }
        }
    }
}
