/*
 * Starts the main window only when the program is launched with the expected integration argument.
 * The first argument must equal the localized "mivenia_V6_integrated" label, and an optional
 * second argument is passed to MainWindow as a file path. Any other argument count or a mismatch
 * shows the errIntegration message, and the process ends without a window.
 */
using System;
using System.Windows.Forms;

namespace velbeRex {
    static class Program {
        [STAThread]
        static void Main(string[] args) {
            
            string sFile = "";
            bool quit = false;
            string sIntegration = Einstellungen.Instanz.ResourceManager.GetLabel("mivenia_V6_integrated");
            string sMessage = Einstellungen.Instanz.ResourceManager.GetLabel("errIntegration");

            string mode ="";

            // error some parameters, but not one or two
            if (args.Length != 1 && args.Length != 2) {
                MessageBox.Show(sMessage);
                quit = true;
            }
            
            // Exact one parameter
            if (args.Length == 1) {
                mode = args[0];
                if (!mode.Equals(sIntegration)) {
                    MessageBox.Show(sMessage);
                    quit = true;
                }
                
            }
            // Exact two parameters 
            if (args.Length == 2) {
                mode = args[0];
                if (!mode.Equals(sIntegration)) {
                    MessageBox.Show(sMessage);
                    quit = true;
                }
                // With only one argument, sFile stays empty.
                sFile = args[1];
            }
            
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Any failed check above sets quit.
            if (!quit) {
                Application.Run(new MainWindow(sFile));
            }
        }
    }
}
