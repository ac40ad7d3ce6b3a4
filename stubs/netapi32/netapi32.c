/* Stand-in for Windows' Netapi32 (network browsing), which this machine lacks.
   Only the two functions NetworkBrowser calls: NetServerEnum reports success and no
   computers, since there is no Windows network here; NetApiBufferFree frees nothing.
   Build: gcc -shared -fPIC -o libNetapi32.so netapi32.c  (Mono finds it on LD_LIBRARY_PATH) */
#include <stddef.h>

int NetServerEnum(const void *servername, int level, void **bufptr, int prefmaxlen,
                  int *entriesread, int *totalentries, int servertype, const void *domain,
                  int *resume_handle)
{
    *bufptr = NULL;
    *entriesread = 0;
    *totalentries = 0;
    if (resume_handle) *resume_handle = 0;
    return 0;
}

int NetApiBufferFree(void *buffer)
{
    return 0;
}
