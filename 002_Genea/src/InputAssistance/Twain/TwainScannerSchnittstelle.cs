/*
 * Drives a scanner through the TWAIN source manager. QuelleWaehlen opens the manager against the
 * owner window's handle and asks it for the default source. UebertragungBeginnen opens that
 * source, shows its modal dialog and starts filtering the application's window messages, handing
 * each one to the source. A transfer-ready reply pulls every pending image as a device-independent
 * bitmap, raises BildGeladen for each, then closes the source and reports the end; a close request
 * closes it and reports a closed connection. Init must come first, and Beenden closes source and
 * manager.
 */
using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Genea.InputAssistance.Twain
{
    /// <summary>
    /// Sequential layout with 2-byte packing matches the identity structure the manager reads and
    /// writes; the three names are marshalled in place as fixed 34-character ANSI buffers.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2, CharSet = CharSet.Ansi)]
    internal class TwainIdentity
    {
        /// <summary>
        /// Filled in by the source manager; the same identity objects are passed on every later
        /// call.
        /// </summary>
        public IntPtr Id;
        public TwainVersion Version;
        public short ProtocolMajor;
        public short ProtocolMinor;
        public int SupportedGroups;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 34)] public string Manufacturer;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 34)] public string ProductFamily;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 34)] public string ProductName;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    internal class TwainUserInterface
    {
        /// <summary>
        /// TWAIN booleans as 16-bit values; ParentHand is the window that the source's dialog
        /// belongs to.
        /// </summary>
        public short ShowUI;
        public short ModalUI;
        public IntPtr ParentHand;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    internal class TwainPendingXfers
    {
        /// <summary>
        /// After an end-of-transfer call the source writes here how many images it still holds.
        /// </summary>
        public short Count;
        public int EOJ;
    }

    /// <summary>
    /// Scanner über den TWAIN-Datenquellenmanager (twain_32.dll, Protokoll 1.9). Ohne
    /// Datenquellenmanager findet QuelleWaehlen keine Quelle.
    /// </summary>
    public class Twain : ScannerSchnittstelle, IMessageFilter
    {
        /// <summary>
        /// Data-argument, message and return codes of the TWAIN protocol, used as the dat, msg and
        /// return values of the imports below.
        /// </summary>
        private const short DatParent = 0x0004, DatIdentity = 0x0003, DatUserInterface = 0x0009,
            DatEvent = 0x0002, DatPendingXfers = 0x0005, DatImageNativeXfer = 0x0104;
        private const short MsgOpenDsm = 0x0301, MsgCloseDsm = 0x0302, MsgGetDefault = 0x0003,
            MsgOpenDs = 0x0401, MsgCloseDs = 0x0402, MsgDisableDs = 0x0501, MsgEnableDs = 0x0502,
            MsgProcessEvent = 0x0601, MsgEndXfer = 0x0701, MsgReset = 0x0007, MsgGet = 0x0001;
        /// <summary>
        /// Messages a source sends back through DatEvent with MsgProcessEvent; befehlErmitteln maps
        /// them to TwainCommands.
        /// </summary>
        private const short MsgXferReady = 0x0101, MsgCloseDsReq = 0x0102, MsgCloseDsOk = 0x0103, MsgDeviceEvent = 0x0104;
        /// <summary>
        /// RcDsEvent means the window message belonged to the source; RcXferDone means a native
        /// transfer delivered a bitmap handle.
        /// </summary>
        private const int RcSuccess = 0, RcDsEvent = 4, RcXferDone = 6;

        /// <summary>
        /// All six imports bind the manager's single exported entry, ordinal 1, with different
        /// parameter types, one signature per call shape.
        /// </summary>
        [DllImport("twain_32.dll", EntryPoint = "#1")]
        private static extern int DSMparent([In, Out] TwainIdentity origin, IntPtr zeroptr, TwDG dg, short dat, short msg, ref IntPtr refptr);
        [DllImport("twain_32.dll", EntryPoint = "#1")]
        private static extern int DSMident([In, Out] TwainIdentity origin, IntPtr zeroptr, TwDG dg, short dat, short msg, [In, Out] TwainIdentity idds);
        [DllImport("twain_32.dll", EntryPoint = "#1")]
        private static extern int DSuserif([In, Out] TwainIdentity origin, [In, Out] TwainIdentity dest, TwDG dg, short dat, short msg, TwainUserInterface guif);
        [DllImport("twain_32.dll", EntryPoint = "#1")]
        private static extern int DSevent([In, Out] TwainIdentity origin, [In, Out] TwainIdentity dest, TwDG dg, short dat, short msg, ref TwainEvent evt);
        [DllImport("twain_32.dll", EntryPoint = "#1")]
        private static extern int DSixfer([In, Out] TwainIdentity origin, [In, Out] TwainIdentity dest, TwDG dg, short dat, short msg, ref IntPtr hbitmap);
        [DllImport("twain_32.dll", EntryPoint = "#1")]
        private static extern int DSpxfer([In, Out] TwainIdentity origin, [In, Out] TwainIdentity dest, TwDG dg, short dat, short msg, [In, Out] TwainPendingXfers pxfr);

        /// <summary>
        /// A native transfer returns the image as a global memory handle, which must be locked to
        /// be read and freed by the caller.
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern IntPtr GlobalLock(IntPtr handle);
        [DllImport("kernel32.dll")]
        private static extern bool GlobalUnlock(IntPtr handle);
        [DllImport("kernel32.dll")]
        private static extern IntPtr GlobalFree(IntPtr handle);

        private Form besitzer;
        /// <summary>
        /// Passed by reference when the manager is opened and closed, and used as the parent of the
        /// source's dialog.
        /// </summary>
        private IntPtr hwnd;
        private TwainIdentity appid;
        private TwainIdentity srcds;
        /// <summary>
        /// These flags record what is open, so quelleSchliessen and Beenden can run repeatedly and
        /// undo only what was done.
        /// </summary>
        private bool dsmOffen;
        private bool dsOffen;
        private bool filterAktiv;

        public Twain()
        {
            appid = new TwainIdentity();
            appid.Version.MajorNum = 1;
            appid.Version.Language = 13;
            appid.Version.Country = 49;
            appid.Version.Info = "Genea";
            appid.ProtocolMajor = TwainProtocol.Major;
            appid.ProtocolMinor = TwainProtocol.Minor;
            // Announces the image and control data groups to the manager.
            appid.SupportedGroups = (int)(TwDG.Image | TwDG.Control);
            appid.Manufacturer = "Genea";
            appid.ProductFamily = "Genea";
            appid.ProductName = "Genea";
            // Stays empty until QuelleWaehlen writes the default source into it.
            srcds = new TwainIdentity();
        }

        public override void Init(Form Besitzer)
        {
            besitzer = Besitzer;
        }

        public override bool QuelleWaehlen()
        {
            try
            {
                // The manager is opened once; later calls only query the default source again.
                if (!dsmOffen)
                {
                    // Reading Handle needs besitzer, so Init must have been called first.
                    hwnd = besitzer.Handle;
                    if (DSMparent(appid, IntPtr.Zero, TwDG.Control, DatParent, MsgOpenDsm, ref hwnd) != RcSuccess)
                        return false;
                    dsmOffen = true;
                }
                return DSMident(appid, IntPtr.Zero, TwDG.Control, DatIdentity, MsgGetDefault, srcds) == RcSuccess;
            }
            catch (DllNotFoundException)
            {
                // Without twain_32.dll or its entry point, the scanner counts as unavailable and
                // the exception goes no further.
                return false;
            }
            catch (EntryPointNotFoundException)
            {
                return false;
            }
        }

        public override void UebertragungBeginnen()
        {
            if (!dsOffen)
            {
                // Opening uses the identity written by QuelleWaehlen, so that call must have
                // succeeded first.
                if (DSMident(appid, IntPtr.Zero, TwDG.Control, DatIdentity, MsgOpenDs, srcds) != RcSuccess)
                {
                    OnVerbindungGeschlossen();
                    return;
                }
                dsOffen = true;
            }
            TwainUserInterface guif = new TwainUserInterface();
            // The source shows its own dialog modally; the outcome of the scan arrives later as
            // window messages.
            guif.ShowUI = 1;
            guif.ModalUI = 1;
            guif.ParentHand = hwnd;
            if (DSuserif(appid, srcds, TwDG.Control, DatUserInterface, MsgEnableDs, guif) != RcSuccess)
            {
                // If enabling fails, the source that was just opened is closed before the failure
                // is reported.
                quelleSchliessen();
                OnVerbindungGeschlossen();
                return;
            }
            if (!filterAktiv)
            {
                // Registered only once; the flag prevents a second registration when a transfer is
                // begun again.
                Application.AddMessageFilter(this);
                filterAktiv = true;
            }
        }

        public override void Beenden()
        {
            // The source is closed before the manager, and the manager is closed with the same
            // window handle it was opened with.
            quelleSchliessen();
            if (dsmOffen)
            {
                DSMparent(appid, IntPtr.Zero, TwDG.Control, DatParent, MsgCloseDsm, ref hwnd);
                dsmOffen = false;
            }
        }

        private void quelleSchliessen()
        {
            if (filterAktiv)
            {
                // The filter goes first, so no further messages are routed to a source that is
                // being closed.
                Application.RemoveMessageFilter(this);
                filterAktiv = false;
            }
            if (dsOffen)
            {
                TwainUserInterface guif = new TwainUserInterface();
                // The source is disabled before it is closed; return codes are ignored, so the
                // flags are reset whatever the source answers.
                DSuserif(appid, srcds, TwDG.Control, DatUserInterface, MsgDisableDs, guif);
                DSMident(appid, IntPtr.Zero, TwDG.Control, DatIdentity, MsgCloseDs, srcds);
                dsOffen = false;
            }
        }

        private TwainCommands befehlErmitteln(ref Message m)
        {
            WINMSG winmsg = new WINMSG();
            winmsg.hwnd = m.HWnd;
            winmsg.message = m.Msg;
            winmsg.wParam = m.WParam;
            winmsg.lParam = m.LParam;

            TwainEvent evt = new TwainEvent();
            // The buffer only has to live for the DSevent call; finally frees it on every path,
            // including the early return.
            evt.EventPtr = Marshal.AllocHGlobal(Marshal.SizeOf(winmsg));
            try
            {
                Marshal.StructureToPtr(winmsg, evt.EventPtr, false);
                if (DSevent(appid, srcds, TwDG.Control, DatEvent, MsgProcessEvent, ref evt) != RcDsEvent)
                    return TwainCommands.Not;
            }
            finally
            {
                Marshal.FreeHGlobal(evt.EventPtr);
            }
            // The source set evt.Message during DSevent; any message not listed gives Null.
            switch (evt.Message)
            {
                case MsgXferReady: return TwainCommands.TransferReady;
                case MsgCloseDsReq: return TwainCommands.CloseRequest;
                case MsgCloseDsOk: return TwainCommands.CloseOk;
                case MsgDeviceEvent: return TwainCommands.DeviceEvent;
                default: return TwainCommands.Null;
            }
        }

        /// <summary>
        /// Returning true swallows the message; only messages the source declines go on to the
        /// application. DeviceEvent and Null are swallowed without any action.
        /// </summary>
        bool IMessageFilter.PreFilterMessage(ref Message m)
        {
            TwainCommands befehl = befehlErmitteln(ref m);
            switch (befehl)
            {
                case TwainCommands.Not:
                    return false;
                case TwainCommands.TransferReady:
                    bilderUebertragen();
                    quelleSchliessen();
                    OnUebertragungBeendet();
                    break;
                case TwainCommands.CloseRequest:
                case TwainCommands.CloseOk:
                    quelleSchliessen();
                    OnVerbindungGeschlossen();
                    break;
            }
            return true;
        }

        private void bilderUebertragen()
        {
            TwainPendingXfers pxfr = new TwainPendingXfers();
            do
            {
                IntPtr hbitmap = IntPtr.Zero;
                // On any result other than RcXferDone, the pending transfers are reset and the
                // loop stops.
                if (DSixfer(appid, srcds, TwDG.Image, DatImageNativeXfer, MsgGet, ref hbitmap) != RcXferDone)
                {
                    DSpxfer(appid, srcds, TwDG.Control, DatPendingXfers, MsgReset, pxfr);
                    return;
                }
                OnBildGeladen(dibZuBild(hbitmap));
                // Freed only after dibZuBild has copied the bytes into a managed array.
                GlobalFree(hbitmap);
                // MsgEndXfer writes the remaining count; with three pages it gives 2 after the
                // first and 0 after the last, which ends the loop.
                pxfr.Count = 0;
                if (DSpxfer(appid, srcds, TwDG.Control, DatPendingXfers, MsgEndXfer, pxfr) != RcSuccess)
                    return;
            }
            while (pxfr.Count != 0);
        }

        /// <summary>
        /// Wandelt die geräteunabhängige Bitmap des Treibers in ein Bild, indem ihr der
        /// Dateikopf einer BMP-Datei vorangestellt wird.
        /// </summary>
        private static Image dibZuBild(IntPtr hbitmap)
        {
            // The locked memory holds a BITMAPINFOHEADER, then the colour table, then the pixel
            // rows.
            IntPtr dib = GlobalLock(hbitmap);
            try
            {
                BITMAPINFOHEADER bmi = new BITMAPINFOHEADER();
                Marshal.PtrToStructure(dib, bmi);
                // With biClrUsed 0 and 8 bits per pixel the table has 1 << 8 = 256 four-byte
                // entries; above 8 bits with biClrUsed 0 it is empty.
                int farben = bmi.biClrUsed == 0 && bmi.biBitCount <= 8 ? 1 << bmi.biBitCount : bmi.biClrUsed;
                // Without biSizeImage, each row is rounded up to whole 4-byte words: width 100 at
                // 24 bits gives (2400 + 31) / 32 = 75 words, 300 bytes per row. This is multiplied
                // by the absolute height, since a negative height marks a top-down bitmap.
                int bildgroesse = bmi.biSizeImage != 0 ? bmi.biSizeImage
                    : ((bmi.biWidth * bmi.biBitCount + 31) / 32) * 4 * Math.Abs(bmi.biHeight);
                int kopf = bmi.biSize + farben * 4;
                // A 14-byte BMP file header comes first: 'BM', the total size at offset 2, and at
                // offset 10 where the pixels start, after header and colour table.
                byte[] daten = new byte[14 + kopf + bildgroesse];
                daten[0] = (byte)'B';
                daten[1] = (byte)'M';
                BitConverter.GetBytes(daten.Length).CopyTo(daten, 2);
                BitConverter.GetBytes(14 + kopf).CopyTo(daten, 10);
                Marshal.Copy(dib, daten, 14, kopf + bildgroesse);
                return new Bitmap(new MemoryStream(daten));
            }
            finally
            {
                // Runs whether or not decoding succeeds.
                GlobalUnlock(hbitmap);
            }
        }
    }
}
