using System;
using System.Windows.Controls;
using System.Windows.Input;

// The program's own entry box for one drive object. SetRange* binds the box to an object (Index,
// SubIdx) and to the type and range of its value. Enter confirms the text: when it parses and lies in
// the range, oprVal holds the typed value, sTextConfirmed the text, and the next IsChanged() (called
// by the panel's KeyDown or PreviewKeyDown handler on this box) answers true once. Other keys, and a
// text out of range or not a number, answer false, so nothing is written. Text that code puts in the
// box (not typed into it) is accepted the same way at once, without making IsChanged() true.
namespace DriveCM
{
    /// <summary>
    /// The confirmed value in each width the panels write (an integer box fills the four integer
    /// views, a float box DATAFLT).
    /// </summary>
    public struct OprValue
    {
        public ushort DATA16;
        public short DATA16S;
        public uint DATA32;
        public int DATA32S;
        public float DATAFLT;
    }

    public class CoolTextBox : UserControl
    {
        private enum ValueKind { Text, Integer, Float }

        public TextBox tb = new TextBox();
        public ushort Index;
        public byte SubIdx;
        public OprValue oprVal;
        public string sTextConfirmed;

        private ValueKind kind = ValueKind.Text;
        private long nMin, nMax;
        private float fMin, fMax;
        private bool bChanged = false;

        public CoolTextBox()
        {
            Content = tb;
            tb.TextChanged += delegate
            {
                if (!tb.IsKeyboardFocusWithin)
                    Confirm(tb.Text);
            };
        }

        // The key is checked in this control's class handler of PreviewKeyDown: it runs before the
        // PreviewKeyDown handlers the panels attach to this control and before the KeyDown that
        // follows, so either handler's IsChanged() answers for this key.
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);
            bChanged = (e.Key == Key.Enter) && Confirm(tb.Text);
        }

        public void SetRangeByte(ushort index, byte subIdx, byte min, byte max)
        {
            SetRange(index, subIdx, ValueKind.Integer, min, max);
        }

        public void SetRangeWord(ushort index, byte subIdx, ushort min, ushort max)
        {
            SetRange(index, subIdx, ValueKind.Integer, min, max);
        }

        public void SetRangeSWord(ushort index, byte subIdx, short min, short max)
        {
            SetRange(index, subIdx, ValueKind.Integer, min, max);
        }

        public void SetRangeDWord(ushort index, byte subIdx, uint min, uint max)
        {
            SetRange(index, subIdx, ValueKind.Integer, min, max);
        }

        public void SetRangeSDWord(ushort index, byte subIdx, int min, int max)
        {
            SetRange(index, subIdx, ValueKind.Integer, min, max);
        }

        public void SetRangeFloat(ushort index, byte subIdx, float min, float max)
        {
            SetRange(index, subIdx, ValueKind.Float, 0, 0);
            fMin = min;
            fMax = max;
        }

        /// <summary>
        /// Any text is accepted (every caller passes 0, 0 for min and max).
        /// </summary>
        public void SetRangeString(ushort index, byte subIdx, int min, int max)
        {
            SetRange(index, subIdx, ValueKind.Text, 0, 0);
        }

        private void SetRange(ushort index, byte subIdx, ValueKind valueKind, long min, long max)
        {
            Index = index;
            SubIdx = subIdx;
            kind = valueKind;
            nMin = min;
            nMax = max;
        }

        /// <summary>
        /// True once after Enter confirmed a value in range.
        /// </summary>
        public bool IsChanged()
        {
            bool changed = bChanged;
            bChanged = false;
            return changed;
        }

        private bool Confirm(string text)
        {
            switch (kind)
            {
                case ValueKind.Integer:
                    long n;
                    if (!long.TryParse(text, out n) || n < nMin || n > nMax)
                        return false;
                    oprVal.DATA16 = (ushort)n;
                    oprVal.DATA16S = (short)n;
                    oprVal.DATA32 = (uint)n;
                    oprVal.DATA32S = (int)n;
                    break;
                case ValueKind.Float:
                    float f;
                    if (!float.TryParse(text, out f) || f < fMin || f > fMax)
                        return false;
                    oprVal.DATAFLT = f;
                    break;
            }
            sTextConfirmed = text;
            return true;
        }
    }
}
