/*
 * Wraps the user32 SendMessage call and uses it to ask the window with a given integer handle to
 * close.
 */
using System;
using System.Runtime.InteropServices;

namespace Translator
{
    public static class cSendMessage
    {
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

        public static void CloseWindow(int iHandle)
        {
            // 0x0010 is the Windows WM_CLOSE message. SendMessage waits until the target window's
            // thread has handled it.
            SendMessage(new IntPtr(iHandle), 0x0010, IntPtr.Zero, IntPtr.Zero);
        }
    }
}
