using System;

namespace Perfect.Utils.Net
{
    /// <summary>
    /// The connection flags that InternetGetConnectedState writes.
    /// </summary>
    [Flags]
    public enum ConnectionFlags : int
    {
        Modem = 0x01,
        Lan = 0x02,
        Proxy = 0x04
    }
}
