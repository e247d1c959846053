/* Stand-in for wininet.dll on Linux (built as libwininet.so): InternetGetConnectedState
 * answers TRUE when a network interface other than loopback is up. */
#include <ifaddrs.h>
#include <net/if.h>
#include <stddef.h>

int InternetGetConnectedState(int *connectionDescription, int reservedValue)
{
    struct ifaddrs *list, *it;
    int connected = 0;
    (void)reservedValue;
    if (connectionDescription)
        *connectionDescription = 0;
    if (getifaddrs(&list) != 0)
        return 0;
    for (it = list; it != NULL; it = it->ifa_next)
    {
        if ((it->ifa_flags & IFF_UP) && !(it->ifa_flags & IFF_LOOPBACK))
        {
            connected = 1;
            break;
        }
    }
    freeifaddrs(list);
    return connected;
}
