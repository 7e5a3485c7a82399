// Stand-in for the recorder's system tool update.exe, which the programs start with "/fu" (save
// the registry to flash) and "/rc" (reboot the device). There is no device here: the request is
// written to standard output, this machine is neither changed nor rebooted, and the exit code is 0.
using System;

class Update
{
    static int Main(string[] Args)
    {
        string Request = Args.Length > 0 ? Args[0].ToLowerInvariant() : "";
        Console.WriteLine("update.exe stand-in: " + (Request == "/fu" ? "registry saved (no change here)"
            : Request == "/rc" ? "reboot requested (not done here)" : "nothing to do for '" + Request + "'"));
        return 0;
    }
}
