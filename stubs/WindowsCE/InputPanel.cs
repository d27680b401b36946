// Stand-in for Microsoft.WindowsCE.Forms.InputPanel, the device's soft keyboard: a desktop has a
// real keyboard, so Enabled only records what the form asks for.
namespace Microsoft.WindowsCE.Forms
{
    public class InputPanel
    {
        public bool Enabled { get; set; }
    }
}
