/*
 * Declares the structures and constant sets used to exchange data with a TWAIN source through
 * platform invoke. Sequential layouts with fixed packing keep the field order and alignment the
 * native side expects, so fields must not be reordered, retyped or resized.
 */
using System;
using System.Runtime.InteropServices;

namespace Genea.InputAssistance.Twain
{
    //TWN2 protocol

    [StructLayout(LayoutKind.Sequential, Pack = 4)]

    internal struct WINMSG
    {
        public IntPtr hwnd;
        public int message;
        public IntPtr wParam;
        public IntPtr lParam;
        public int time;
        public int x;
        public int y;
    }

    public enum TwainCommands
    {
        Not = -1,
        Null = 0,
        TransferReady = 1,
        CloseRequest = 2,
        CloseOk = 3,
        DeviceEvent = 4
    }



    [StructLayout(LayoutKind.Sequential, Pack = 2)]

    internal struct TwainVersion
    {
        public Int16 MajorNum;
        public Int16 MinorNum;
        public Int16 Language;
        public Int16 Country;
        /// <summary>
        /// Info is marshalled as an inline buffer of 34 characters, so the struct size stays fixed
        /// and longer strings are truncated.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 34)] public string Info;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 2)]

    internal struct TwainEvent
    {
        public IntPtr EventPtr;
        public Int16 Message;
    }

    /// <summary>
    /// Flags allows data groups to be combined, for example Control | Image gives 0x0003.
    /// </summary>
    [Flags]

    internal enum TwDG : short
    {
        Control = 0x0001,
        Image = 0x0002,
        Audio = 0x0004
    }

    /// <summary>
    /// The short underlying type keeps each value 16 bits wide.
    /// </summary>
    internal enum TwainCapabilities : short
    {
        XferCount = 0x0001,
        ICompression = 0x0100,
        IPixelType = 0x0101,
        IUnits = 0x0102,
        IXferMech = 0x0103
    }

    internal enum TwainOn : short
    {
        Array = 3,
        Enum = 4,
        One = 5,
        Range = 6,
        DontCare = -1
    }
}
