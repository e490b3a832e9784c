// Stand-in for wyDay AutomaticUpdater (wyDay.Controls), the control that checks for program updates by running the
// wyUpdate client from the program's folder; no package serves it. A check starts that client (wyUpdate.exe beside
// the program) with the command line the form sets; without the client, or while a check runs, no check starts.
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace wyDay.Controls
{
    public enum UpdateType { Automatic, CheckAndDownload, OnlyCheck, DoNothing }

    public class AutomaticUpdater : Control, ISupportInitialize
    {
        private Process check;

        public Form ContainerForm { get; set; }
        public int DaysBetweenChecks { get; set; }
        public string GUID { get; set; }
        public UpdateType UpdateType { get; set; }
        public string wyUpdateCommandline { get; set; }

        /// <summary>Starts a check; false when none could start.</summary>
        public bool ForceCheckForUpdate()
        {
            if (!Enabled || (check != null && !check.HasExited))
                return false;
            string client = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "wyUpdate.exe");
            if (!File.Exists(client))
                return false;
            check = Process.Start(new ProcessStartInfo(client, wyUpdateCommandline) { UseShellExecute = false });
            return true;
        }

        public void BeginInit() { }

        public void EndInit() { }
    }
}
