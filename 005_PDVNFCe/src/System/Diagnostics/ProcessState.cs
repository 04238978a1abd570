namespace System.Diagnostics
{
    /// <summary>
    /// State of a Linux process, from the state letter of /proc/[pid]/stat (see LinuxProcess.Stat).
    /// </summary>
    public enum ProcessState
    {
        Unknown,
        Running,
        InterruptableWait,
        UninterruptableDiskWait,
        Zombie,
        Traced,
        Paging
    }
}
