/*
 * Stand-in for Windows' wininet.dll under Mono on Linux (not Microsoft's code): only the
 * InternetGetConnectedState that TEInternet declares. It answers from this machine's network
 * interfaces: true, with the LAN flag, when an interface other than loopback is up; false and 0
 * otherwise. The library's build compiles it as libwininet.so, which Mono loads for "wininet.dll".
 */
#include <ifaddrs.h>
#include <net/if.h>
#include <stddef.h>

#define INTERNET_CONNECTION_LAN 0x02

int InternetGetConnectedState(int *Description, int ReservedValue)
{
    struct ifaddrs *interfaces, *i;
    int conectado = 0;

    (void)ReservedValue;
    if (getifaddrs(&interfaces) == 0)
    {
        for (i = interfaces; i != NULL; i = i->ifa_next)
        {
            if ((i->ifa_flags & IFF_UP) && !(i->ifa_flags & IFF_LOOPBACK))
            {
                conectado = 1;
            }
        }
        freeifaddrs(interfaces);
    }
    *Description = conectado ? INTERNET_CONNECTION_LAN : 0;
    return conectado;
}
