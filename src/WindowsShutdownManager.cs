/*
 * Wraps Win32 and WinForms calls that end the current session or put the machine to sleep.
 * AcquireShutdownPrivilege enables SeShutdownPrivilege on this process's token, which
 * ExitWindowsEx needs for shutdown and restart requests. Shutdown sends Suspend and Hibernate to
 * Application.SetSuspendState and passes every other type to ExitWindowsEx as flags.
 */
namespace Jarf
{
  using System;
  using System.Windows.Forms;
  using System.Diagnostics;
  using System.Runtime.InteropServices;

  public class WindowsShutdownManager
  {
    private const uint EWX_FORCE = 0x4;
    private const uint EWX_FORCEIFHUNG = 0x10;
    private const uint SHTDN_REASON_FLAG_PLANNED = 0x80000000;
    private const uint TOKEN_ADJUST_PRIVILEGES = 0x00000020;
    private const uint SE_PRIVILEGE_ENABLED = 0x00000002;

    /// <summary>
    /// Pack = 1 lays out one LUID_AND_ATTRIBUTES entry directly after the count, with the 64-bit
    /// LUID held as a long.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    private struct TOKEN_PRIVILEGES
    {
      public uint PrivilegeCount;
      public long Luid;
      public uint Attributes;
    }

    [DllImport("advapi32.dll")]
    private static extern int OpenProcessToken(
      IntPtr ProcessHandle,
      uint DesiredAccess,
      ref IntPtr TokenHandle);

    [DllImport("advapi32.dll")]
    private static extern int LookupPrivilegeValue(
      IntPtr lpSystemName,
      string lpName,
      ref long lpLuid);

    [DllImport("advapi32.dll", SetLastError = true)]
    private static extern int AdjustTokenPrivileges(
      IntPtr TokenHandle,
      int DisableAllPrivileges,
      ref TOKEN_PRIVILEGES NewState,
      uint BufferLength,
      IntPtr PreviousState,
      IntPtr ReturnLength);

    [DllImport("kernel32.dll")]
    private static extern int CloseHandle(IntPtr hObject);

    [DllImport("user32.dll", SetLastError = true)]
    private static extern int ExitWindowsEx(uint uFlags, uint dwReason);

    public static bool AcquireShutdownPrivilege()
    {
      // Describes exactly one privilege to enable; the Luid is filled in by LookupPrivilegeValue.
      TOKEN_PRIVILEGES tp;
      tp.PrivilegeCount = 1;
      tp.Luid = 0;
      tp.Attributes = SE_PRIVILEGE_ENABLED;

      IntPtr hToken = IntPtr.Zero;
      if (OpenProcessToken(Process.GetCurrentProcess().Handle, TOKEN_ADJUST_PRIVILEGES, ref hToken) == 0)
        return false;

      // If either call fails, the token handle is still closed before returning false.
      if (LookupPrivilegeValue(IntPtr.Zero, "SeShutdownPrivilege", ref tp.Luid) == 0 ||
          AdjustTokenPrivileges(hToken, 0, ref tp, 0, IntPtr.Zero, IntPtr.Zero) == 0)
      {
        CloseHandle(hToken);
        return false;
      }

      CloseHandle(hToken);
      // AdjustTokenPrivileges returns nonzero even when the privilege was not assigned, so success
      // is decided by the last error it set.
      return Marshal.GetLastWin32Error() == 0;
    }

    public static bool Shutdown(ShutdownType type, bool force, bool planned)
    {
      // The last argument false leaves wake events enabled.
      if (type == ShutdownType.Suspend)
        return Application.SetSuspendState(PowerState.Suspend, force, false);
      if (type == ShutdownType.Hibernate)
        return Application.SetSuspendState(PowerState.Hibernate, force, false);

      // The enum's numeric value is passed to ExitWindowsEx as its flags. When force is set,
      // EWX_FORCEIFHUNG is added, not EWX_FORCE.
      uint flags = (uint)type;
      if (force)
        flags |= EWX_FORCEIFHUNG;

      // The reason is the planned flag or 0; the call succeeds when it returns nonzero.
      return ExitWindowsEx(flags, planned ? SHTDN_REASON_FLAG_PLANNED : 0) != 0;
    }
  }
}
