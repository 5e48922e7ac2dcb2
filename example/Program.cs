/*
 * Counts starts in a registry value via RegistryKeyEx, then restores the form's position from the
 * Forms subkey and saves it when the form closes.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Example
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            RegistryKeyEx settings = new RegistryKeyEx("Software\\RegistryKeyEx Example");
            // The cast expects an int; on the first run the default 0 makes the count 1.
            int starts = (int)settings.GetValue("Starts", 0) + 1;
            settings.SetValue("Starts", starts);
            settings.SubKey = "Forms";

            Form form = new Form { Name = "MainForm", Text = "Started " + starts + " times" };
            settings.LoadFormPosition(form);
            form.FormClosing += (sender, e) => settings.SaveFormPosition(form);
            Application.Run(form);
            settings.Dispose();
        }
    }
}
