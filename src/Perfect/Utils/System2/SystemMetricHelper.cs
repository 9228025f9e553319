/*
 * Copies the system's non-client metrics, which are the caption, menu, status and message fonts
 * and sizes, into a managed object through SystemParametersInfo, and writes them back with Apply.
 * The font setters change only that held copy, and nothing reaches the system until Apply runs.
 * RestoreFont reapplies a snapshot taken when the class is first used, so that snapshot counts as
 * the original setting.
 */
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Perfect.Utils.System2
{
    public class SystemMetricHelper
    {
        private const int SPI_GETNONCLIENTMETRICS = 41;
        private const int SPI_SETNONCLIENTMETRICS = 42;
        private const int SPIF_UPDATEINIFILE = 1;

        [ StructLayout( LayoutKind.Sequential)]
        private sealed class NONCLIENTMETRICS
        {
            /// <summary>
            /// The call reads the buffer size from cbSize, so this value must equal the marshalled
            /// size of the whole layout, including the five inline fonts.
            /// </summary>
            public int cbSize = Marshal.SizeOf(typeof(NONCLIENTMETRICS));
            public int iBorderWidth;
            public int iScrollWidth;
            public int iScrollHeight;
            public int iCaptionWidth;
            public int iCaptionHeight;
            /// <summary>
            /// Struct marshalling places each font inline in the buffer rather than passing a
            /// pointer to it.
            /// </summary>
            [ MarshalAs (UnmanagedType.Struct) ]
            public LOGFONT lfCaptionFont;
            public int iSmCaptionWidth;
            public int iSmCaptionHeight;
            [MarshalAs (UnmanagedType.Struct)]
            public LOGFONT lfSmCaptionFont;
            public int iMenuWidth;
            public int iMenuHeight;
            [ MarshalAs (UnmanagedType.Struct) ]
            public LOGFONT lfMenuFont;
            [MarshalAs (UnmanagedType.Struct)]
            public LOGFONT lfStatusFont;
            [MarshalAs (UnmanagedType.Struct)]
            public LOGFONT lfMessageFont;
        }

        [ StructLayout( LayoutKind.Sequential,
             CharSet=System.Runtime.InteropServices.CharSet.Auto)]
        private sealed class LOGFONT
        {
            public int lfHeight;
            public int lfWidth;
            public int lfEscapement;
            public int lfOrientation;
            public int lfWeight;
            public byte lfItalic;
            public byte lfUnderline;
            public byte lfStrikeOut;
            public byte lfCharSet;
            public byte lfOutPrecision;
            public byte lfClipPrecision;
            public byte lfQuality;
            public byte lfPitchAndFamily;
            /// <summary>
            /// The face name is a fixed buffer of 32 characters, and CharSet.Auto gives it the same
            /// character width as the Auto import below.
            /// </summary>
            [ MarshalAs ( UnmanagedType.ByValTStr,SizeConst=(32) ) ]
            public string lfFaceName;
        }

        /// <summary>
        /// NONCLIENTMETRICS is a class, so it is passed by reference, and In, Out makes the
        /// marshaller copy the filled buffer back into the object.
        /// </summary>
        [ DllImport("user32.dll", CharSet=System.Runtime.InteropServices.CharSet.Auto)]
        private static extern bool SystemParametersInfo(
            int nAction, int nParam, [In, Out] NONCLIENTMETRICS notMetrics, int nUpdate);

        private NONCLIENTMETRICS ncm;

        public SystemMetricHelper ()
        {
        }


        public static SystemMetricHelper NewFont = CurrentMetrics ();

        /// <summary>
        /// Both statics call CurrentMetrics once, in declaration order, during type initialization,
        /// so a later SetNewFont leaves OldFont unchanged.
        /// </summary>
        public static SystemMetricHelper OldFont = CurrentMetrics();

        public static SystemMetricHelper CurrentMetrics () {
            NONCLIENTMETRICS ncm = new NONCLIENTMETRICS ();
            SystemParametersInfo (SPI_GETNONCLIENTMETRICS, ncm.cbSize, ncm, 0);
            SystemMetricHelper fsm = new SystemMetricHelper ();
            fsm.ncm = ncm;
            return fsm;
        }


        public Font CaptionFont
        {
            get
            { return Font.FromLogFont (ncm.lfCaptionFont); }
            // ToLogFont fills the existing LOGFONT in place, so the change stays in ncm until
            // Apply runs.
            set
            { value.ToLogFont(ncm.lfCaptionFont); }
        }


        public Font MenuFont
        {
            get
            { return Font.FromLogFont (ncm.lfMenuFont); }
            set
            { value.ToLogFont(ncm.lfMenuFont); }
        }


        public Font MessageFont
        {
            get
            { return Font.FromLogFont (ncm.lfMessageFont); }
            set
            { value.ToLogFont(ncm.lfMessageFont); }
        }


        public Font StatusFont
        {
            get
            { return Font.FromLogFont (ncm.lfStatusFont); }
            set
            { value.ToLogFont(ncm.lfStatusFont); }
        }


        public Font SmCaptionFont
        {
            get
            { return Font.FromLogFont (ncm.lfSmCaptionFont); }
            set
            { value.ToLogFont(ncm.lfSmCaptionFont); }
        }


        public void Apply ()
        {
            // SPIF_UPDATEINIFILE also writes the values to the user profile, so they persist.
            SystemParametersInfo (SPI_SETNONCLIENTMETRICS,  ncm.cbSize, ncm, SPIF_UPDATEINIFILE);
        }


        static public void SetNewFont () {
            SystemMetricHelper fm = CurrentMetrics ();
            // The sizes are in points, and every font not set here keeps the value just read.
            fm.CaptionFont = new Font ("黑体", 8, FontStyle.Bold);
            fm.StatusFont = new Font ("黑体", 8, FontStyle.Regular);
            fm.Apply ();
            MessageBox.Show ("系统字体已设置\n你必须重启系统以便生效", string.Empty);
            // This restarts the application after the message box closes, which RestoreFont does
            // not do.
            Application.Restart ();
        }

        static public void RestoreFont () {
            OldFont.Apply ();
            MessageBox.Show ( "恢复Windows系统字体\n你必须重启系统以便生效", string.Empty );
        }
    }
}
