// Stand-in for the ToolHelpApi library (a wrapper of the Windows ToolHelp process snapshot),
// which no registry serves. It lists the running processes' executable names through
// System.Diagnostics.Process and is built into the program.
using System.Collections.Generic;
using System.Diagnostics;

namespace ToolHelpApi
{
    public class ProcEntry
    {
        public string ExeName;
    }

    public static class ProcessEnumerator
    {
        public static bool Enumerate(ref List<ProcEntry> list)
        {
            foreach (Process process in Process.GetProcesses())
                list.Add(new ProcEntry { ExeName = process.ProcessName + ".exe" });
            return true;
        }
    }
}
