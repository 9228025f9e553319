using System.Runtime.InteropServices;

namespace Perfect.Utils.Net
{
    public class Internet
    {
        [DllImport("wininet.dll", EntryPoint = "InternetGetConnectedState", CharSet = CharSet.Auto)]
        private extern static bool InternetGetConnectedState(ref ConnectionFlags lpdwFlags, int dwReserved);
        /// <summary>
        /// Returns only the call's result. The connection flags it writes are discarded, and 0
        /// is passed as the second argument.
        /// </summary>
        public static bool IsConnectedToInternet()
        {
            ConnectionFlags flags = 0;
            return InternetGetConnectedState(ref flags, 0);
        }
    }
}
