// Stand-in for the Microsoft.VisualBasic runtime, which Debian's Mono does not ship: only the
// members that src/velralix.cs calls. MsgBox hands its dialog on to Windows Forms' MessageBox.
using System;
using System.Windows.Forms;

namespace Microsoft.VisualBasic
{
    // The values of VB's MsgBoxStyle, which are those of MessageBoxIcon.
    public enum MsgBoxStyle
    {
        Critical = 16,
        Exclamation = 48,
        Information = 64
    }

    public static class Interaction
    {
        public static void MsgBox(string Prompt, MsgBoxStyle Buttons, string Title)
        {
            MessageBox.Show(Prompt, Title, MessageBoxButtons.OK, (MessageBoxIcon)Buttons);
        }
    }
}

namespace Microsoft.VisualBasic.CompilerServices
{
    public static class Conversions
    {
        public static string ToString(DateTime Value)
        {
            return Value.ToString();
        }

        public static bool ToBoolean(string Value)
        {
            // Numeric text like "1" throws here, while VB's ToBoolean reads nonzero numbers as
            // true.
            return bool.Parse(Value);
        }
    }
}
