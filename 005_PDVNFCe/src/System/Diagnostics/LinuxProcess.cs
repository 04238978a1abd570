using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.IO;

namespace System.Diagnostics
{
    /// <summary>
    /// Works like .NET's Process class.  Get a collection of running processes and containing info, or start a process.
    /// </summary>
    public class LinuxProcess
    {
        private Process m_process = null;

        /// <summary>
        /// Internal constructor
        /// </summary>
        /// <param name="fileName">

        /// Name of executable that has been started as a system process

        /// </param>
        private LinuxProcess(string fileName)
        {
            m_process = Process.Start(fileName);
        }

        /// <summary>
        /// Internal constructor
        /// </summary>
        /// <param name="pid">
        /// Process ID of process
        /// </param>
        private LinuxProcess(int pid)
        {
            this.Id = pid;
            // Process.GetProcessById throws ArgumentException when no process with this id is
            // running.
            this.m_process = Process.GetProcessById(pid);
            if (this.m_process == null)
            {
                Console.WriteLine("GetProcessById returned null");
            }
        }

        /// <summary>
        /// Start a process
        /// </summary>
        /// <param name="fileName">

        /// Executable to start as a system process

        /// </param>
        /// <returns>LinuxProcess wrapper of .NET Process class</returns>
        public static LinuxProcess Start(string fileName)
        {
            return new LinuxProcess(fileName);
        }
        /// <summary>
        /// Returns true if Proces has exited
        /// </summary>
        public bool HasExited
        {
            get { return m_process.HasExited; }
        }

        /// <summary>
        /// Kills the process
        /// </summary>
        public void Kill()
        {
            m_process.Kill();
        }


        /// <summary>
        /// Returns a list of running processes with the given process name
        /// </summary>
        /// <param name="processName">Name of the process to search for</param>
        /// <returns>LinuxProcess[]</returns>
        /// <example>
        /// <code>
        /// LinuxProcess[] processes = LinuxProcess.GetProcessesByName("init");
        /// foreach (LinuxProcess process in processes)
        /// {
        ///    Console.WriteLine("Found process {0} - {1}", process.Id, process.ProcessName);
        /// }
        /// </code>
        /// </example>
        public static LinuxProcess[] GetProcessesByName(string processName)
        {
            // This is an exact match that ignores case, because both sides are upper-cased. "INIT"
            // matches "init", but "init2" does not.
            return GetProcesses().Where(p => p.ProcessName.ToUpper() == processName.ToUpper()).ToArray();
        }

        /// <summary>
        /// Returns a list of running processes objects that contain the process name given in the search
        /// </summary>
        /// <param name="processName">Name of the process to search for</param>
        /// <returns>LinuxProcess[]</returns>
        /// <example>
        /// <code>
        /// LinuxProcess[] processes = LinuxProcess.GetRunningProcessesLikeByName("fluxbox");
        /// foreach (LinuxProcess process in processes)
        /// {
        ///    Console.WriteLine("Found process {0} - {1}", process.Id, process.ProcessName);
        /// }
        /// </code>
        /// </example>
        public static LinuxProcess[] GetRunningProcessesLikeByName(string processName)
        {
            // This is a substring match that ignores case. An empty search string matches every
            // process.
            return GetProcesses().Where(p => p.ProcessName.ToUpper().Contains(processName.ToUpper())).ToArray();
        }

        /// <summary>
        /// Returns a list of all LinuxProcesses the system knows about
        /// </summary>
        /// <returns>LinuxProcess[]</returns>
        /// <example>
        /// <code>
        /// LinuxProcess[] processes = LinuxProcess.GetProcesses();
        /// foreach (LinuxProcess process in processes)
        /// {
        ///    Console.WriteLine("Found process {0} - {1}", process.Id, process.ProcessName);
        /// }
        /// </code>
        /// </example>
        public static LinuxProcess[] GetProcesses()
        {
            var proc = new List<LinuxProcess>();
            // The result is a snapshot of /proc at the time of the call. Processes may start or
            // end while the loop runs.
            foreach (string directory in Directory.GetDirectories("/proc"))
            {
                string strdir = Path.GetFileName(directory);
                int pid;
                // /proc also holds non-numeric entries such as "self" or "sys". Only the numeric
                // directory names are pids.
                if (!Int32.TryParse(strdir, out pid))
                {
                    continue;
                }
                Stat p = GetStat(pid);
                // A null here means the process could not be read, so it is left out of the
                // result.
                if (p == null)
                {
                    continue;
                }

                LinuxProcess newProcess;
                try
                {
                    newProcess = new LinuxProcess(p.PID);
                }
                catch (ArgumentException)
                {
                    continue;
                }
                newProcess.ProcessState = p.State;
                newProcess.pId = p.pPID;
                // A program hosted by mono reports "(mono)" as its stat name, so the real name
                // comes from the command line instead. For "mono /opt/app/Pdv.exe", args[1] gives
                // "Pdv.exe".
                if (p.FileName == "(mono)")
                {
                    string[] args = GetCommandLine(p.PID);
                    // A mono process that is ending has an empty command line: no program to name.
                    if (args.Length < 2) continue;
                    newProcess.ProcessName = Path.GetFileName(args[1]);
                }
                else
                {
                    // The stat name field is wrapped in parentheses, so "(bash)" becomes "bash".
                    newProcess.ProcessName = p.FileName.Trim(new char[] { '(', ')' });
                }
                proc.Add(newProcess);
            }
            return proc.ToArray();
        }
        /// <summary>
        /// Raw grab of stat seperated out from process
        /// </summary>
        /// <param name="pid">
        /// Process ID
        /// </param>
        /// <returns>
        /// Stat object
        /// </returns>
        private static Stat GetStat(int pid)
        {
            try
            {
                string line;
                string statpath = string.Format("/proc/{0}/stat", pid);
                if (File.Exists(statpath) == false)
                    return null;
                LinuxProcess p = new LinuxProcess(pid);
                using (StreamReader sr = File.OpenText(statpath))
                {
                    line = sr.ReadToEnd();
                    return new Stat(line);
                }
            }
            catch (Exception e)
            {
                // Any failure here, including a process that ends before its stat file is read, is
                // logged and reported as null. Callers skip that pid.
                Console.WriteLine("Stat Exception: " + e.Message);
                return null;
            }
        }
        /// <summary>
        /// Gets process arguments
        /// </summary>
        /// <param name="pid">
        /// Process ID
        /// </param>
        private static string[] GetCommandLine(int pid)
        {
            using (StreamReader sr = File.OpenText(string.Format("/proc/{0}/cmdline", pid)))
            {
                string cmdline = sr.ReadToEnd();
                // /proc/<pid>/cmdline separates arguments with NUL characters, and new char[1] is
                // a one-element array holding '\0'. RemoveEmptyEntries drops the empty entry left
                // after the trailing NUL.
                string[] array = cmdline.Split(new char[1], StringSplitOptions.RemoveEmptyEntries);
                return array;
            }
        }

        /// <summary>
        /// Process ID
        /// </summary>
        public int Id { get; private set; }

        /// <summary>
        /// Parent Process ID
        /// </summary>
        public int pId { get; private set; }

        /// <summary>
        /// Name of process
        /// </summary>
        public string ProcessName { get; private set; }

        /// <summary>
        /// Process state (from stat)
        /// </summary>
        public ProcessState ProcessState { get; private set; }
    }


    /// <summary>
    /// Contains process info that is parsed from /proc/[pid]/stat
    /// </summary>
    class Stat
    {
        internal Stat(string procLine)
        {
            try
            {
                // Fields are read by position: 0 is the pid, 1 the name in parentheses, 2 the
                // state letter, and 3 the parent pid.
                string[] statParts = procLine.Split(new char[] { ' ' }, StringSplitOptions.None);
                this.PID = Convert.ToInt32(statParts[0]);
                this.FileName = statParts[1];
                // A state letter not listed below leaves State at its default value.
                switch (statParts[2][0])
                {
                    case 'R':
                        this.State = ProcessState.Running;
                        break;
                    case 'S':
                        this.State = ProcessState.InterruptableWait;
                        break;
                    case 'D':
                        this.State = ProcessState.UninterruptableDiskWait;
                        break;
                    case 'Z':
                        this.State = ProcessState.Zombie;
                        break;
                    case 'T':
                        this.State = ProcessState.Traced;
                        break;
                    case 'W':
                        this.State = ProcessState.Paging;
                        break;
                }
                this.pPID = (int)Convert.ToInt64(statParts[3]);

            }
            catch (Exception e)
            {
                // A parse failure keeps whatever fields were already set and leaves the rest at
                // their defaults. The Stat object is still returned.
                Console.WriteLine("Stat parse exception: " + e.Message);
            }

        }
        /// <summary>
        /// Process ID
        /// </summary>
        public int PID { get; private set; }

        /// <summary>
        /// Parent Process ID
        /// </summary>
        public int pPID { get; private set; }
        /// <summary>
        /// Process Name
        /// </summary>
        public string FileName { get; private set; }

        /// <summary>
        /// Process state
        /// </summary>
        public ProcessState State { get; private set; }
    }
}
