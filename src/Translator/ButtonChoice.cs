namespace Translator
{
    // The button sets of mMessageBox.
    public enum ButtonChoice { OkOnly, YesNo, YesNoCancel, RetryCancel }
}
