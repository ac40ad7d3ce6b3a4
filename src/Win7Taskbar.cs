/*
 * Shows progress on a window's taskbar button through the shell's ITaskbarList3 COM interface. The
 * constructor creates and initialises the COM object only on Windows NT 6.1 or later. On older
 * systems, or when creation fails, the field stays null and both setters do nothing.
 */
using System;
using System.Runtime.InteropServices;

namespace Translator
{
    public enum TBPF
    {
        NOPROGRESS = 0,
        INDETERMINATE = 0x1,
        NORMAL = 0x2
    }

    // Progress on the window's taskbar button (ITaskbarList3, Windows 7 and later); nothing where the OS has no such taskbar.
    public class Win7Taskbar
    {
        /// <summary>
        /// COM calls go by vtable slot, so the inherited ITaskbarList and ITaskbarList2 methods
        /// must be declared first and in this order.
        /// </summary>
        [ComImport, Guid("ea1afb91-9e28-4b86-90e9-9e9f8a5eefaf"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        interface ITaskbarList3
        {
            void HrInit();
            void AddTab(IntPtr hwnd);
            void DeleteTab(IntPtr hwnd);
            void ActivateTab(IntPtr hwnd);
            void SetActiveAlt(IntPtr hwnd);
            void MarkFullscreenWindow(IntPtr hwnd, [MarshalAs(UnmanagedType.Bool)] bool fFullscreen);
            void SetProgressValue(IntPtr hwnd, ulong ullCompleted, ulong ullTotal);
            void SetProgressState(IntPtr hwnd, TBPF tbpFlags);
        }

        [ComImport, Guid("56FDF344-FD6D-11d0-958A-006097C9A090")]
        class TaskbarList
        {
        }

        readonly ITaskbarList3 taskbar;

        public Win7Taskbar()
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version >= new Version(6, 1))
                try
                {
                    taskbar = (ITaskbarList3)new TaskbarList();
                    taskbar.HrInit();
                }
                catch
                {
                    taskbar = null;
                }
        }

        public void SetProgressState(IntPtr hwnd, TBPF state)
        {
            if (taskbar != null) taskbar.SetProgressState(hwnd, state);
        }

        public void SetProgressValue(IntPtr hwnd, int done, int total)
        {
            // Negative counts are clamped to 0 before the unsigned cast; otherwise -1 would turn
            // into ulong.MaxValue.
            if (taskbar != null) taskbar.SetProgressValue(hwnd, (ulong)Math.Max(done, 0), (ulong)Math.Max(total, 0));
        }
    }
}
