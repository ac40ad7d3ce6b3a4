using System.Runtime.InteropServices;

namespace Translator
{
    public static class cSendMessage
    {
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern int SendMessage(int hWnd, uint Msg, long wParam, long lParam);

        public static void CloseWindow(int iHandle)
        {
            SendMessage(iHandle, 0x0010, 0, 0);
        }
    }
}
