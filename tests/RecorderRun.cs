using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace Tests
{
    /// <summary>
    /// The peers of DORVETEC's server mode on 127.0.0.2: the recorder stand-in (stubs/recorder)
    /// and its FTP server (Debian's pyftpdlib, user ADMIN) over the same disk folder.
    /// </summary>
    public class RecorderRun : IDisposable
    {
        public const string Address = "127.0.0.2", Password = "4711";
        public readonly string Disk;
        readonly List<Process> processes = new List<Process>();

        public RecorderRun(bool recorder = true)
        {
            Disk = Path.Combine(Path.GetTempPath(), "recorder" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Disk);
            Start("/usr/bin/python3", "-m pyftpdlib -i " + Address + " -p 21 -w -u ADMIN -P " + Password + " -d " + Disk);
            if (recorder)
                Start("mono", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "recorder.exe") + " " + Address + " " + Disk);
            System.Threading.Thread.Sleep(1500);
        }

        void Start(string file, string arguments)
        {
            processes.Add(Process.Start(new ProcessStartInfo(file, arguments) { UseShellExecute = false }));
        }

        public void Dispose()
        {
            foreach (Process p in processes)
                if (!p.HasExited) p.Kill();
        }
    }
}
