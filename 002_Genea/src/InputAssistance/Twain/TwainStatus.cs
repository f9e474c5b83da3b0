/*
 * Two 16-bit fields packed on 2-byte boundaries in declared order, so the class can be passed to
 * native code as a TWAIN status record.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Genea.InputAssistance.Twain
{
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    internal class TwainStatus
    {
        public Int16 ConditionCode;
        public Int16 Reserved;
        public TwainStatus()
        {
        }
    }
}
