using System.Drawing;

namespace Translator
{
    // The message box's pictures.
    public static class ResourceStrings
    {
        public static Image Stop_32x32() { return Properties.Resources.Stop_32x32; }
        public static Image Warning_32x32() { return Properties.Resources.Warning_32x32; }
        public static Image Info_32x32() { return Properties.Resources.Info_32x32; }
        public static Image Help_32x32() { return Properties.Resources.Help_32x32; }
        public static Image Apply_16x16() { return Properties.Resources.Apply_16x16; }
        public static Image No_16x16() { return Properties.Resources.No_16x16; }
        public static Image Cancel_16x16() { return Properties.Resources.Cancel_16x16; }
        public static Image Redo_16x16() { return Properties.Resources.Redo_16x16; }
    }
}
