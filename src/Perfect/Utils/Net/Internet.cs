using System.Runtime.InteropServices;

namespace Perfect.Utils.Net
{
    public class Internet
    {
        [DllImport("wininet.dll", EntryPoint = "InternetGetConnectedState", CharSet = CharSet.Auto)]
        private extern static bool InternetGetConnectedState(ref ConnectionFlags p0, int p1);
        /// <summary>
        /// Returns only the call's result. The connection flags written into x are discarded, and 0
        /// is passed as the second argument.
        /// </summary>
        public static bool IsConnectedToInternet()
        {
            ConnectionFlags x = 0;
            bool flag = InternetGetConnectedState(ref x, 0);
            return flag;
        }
    }
}
