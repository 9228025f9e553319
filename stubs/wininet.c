/* Stand-in for wininet.dll on Linux: Mono loads this libwininet.so for the
 * [DllImport("wininet.dll")] in Perfect.Utils.Net.Internet. InternetGetConnectedState answers
 * from this machine's own network interfaces: connected, with the LAN flag, when an interface
 * other than loopback is up and has an address. */
#include <ifaddrs.h>
#include <net/if.h>
#include <stddef.h>

#define INTERNET_CONNECTION_LAN 0x02

int InternetGetConnectedState(int *flags, int reserved)
{
    struct ifaddrs *list, *entry;
    int connected = 0;

    (void)reserved;
    if (getifaddrs(&list) == 0) {
        for (entry = list; entry != NULL; entry = entry->ifa_next) {
            if (entry->ifa_addr != NULL && (entry->ifa_flags & IFF_UP) && !(entry->ifa_flags & IFF_LOOPBACK)) {
                connected = 1;
                break;
            }
        }
        freeifaddrs(list);
    }
    if (flags != NULL)
        *flags = connected ? INTERNET_CONNECTION_LAN : 0;
    return connected;
}
