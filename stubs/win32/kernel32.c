/* Stand-in for Kernel32.dll on Linux (built as libKernel32.so): CloseHandle closes the
 * descriptor it is given and, as on Windows, returns FALSE for a null handle. */
#include <stdint.h>
#include <unistd.h>

int CloseHandle(intptr_t handle)
{
    if (handle == 0)
        return 0;
    return close((int)handle) == 0;
}
