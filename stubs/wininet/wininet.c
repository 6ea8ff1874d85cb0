/* Stands in for wininet.dll, the Windows library frmUpgrade imports with DllImport("wininet")
 * (InternetGetConnectedState, checked before the online firmware upgrade).
 *
 * BOOL InternetGetConnectedState(LPDWORD lpdwFlags, DWORD dwReserved): connected when an interface of this
 * machine that is not loopback is up and running with an IPv4 or IPv6 address; the flags then say LAN.
 */
#include <ifaddrs.h>
#include <net/if.h>
#include <sys/socket.h>

#define INTERNET_CONNECTION_LAN 0x02

int InternetGetConnectedState(unsigned int *lpdwFlags, unsigned int dwReserved)
{
    struct ifaddrs *all, *i;
    int connected = 0;
    (void)dwReserved;
    if (getifaddrs(&all) == 0) {
        for (i = all; i != 0; i = i->ifa_next)
            if (i->ifa_addr && (i->ifa_addr->sa_family == AF_INET || i->ifa_addr->sa_family == AF_INET6)
                && (i->ifa_flags & IFF_UP) && (i->ifa_flags & IFF_RUNNING) && !(i->ifa_flags & IFF_LOOPBACK))
                connected = 1;
        freeifaddrs(all);
    }
    if (lpdwFlags)
        *lpdwFlags = connected ? INTERNET_CONNECTION_LAN : 0;
    return connected;
}
