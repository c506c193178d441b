/*
 * Stand-in for the Windows shutdown functions that WindowsShutdownManager calls (advapi32:
 * OpenProcessToken, LookupPrivilegeValue, AdjustTokenPrivileges; kernel32: CloseHandle; user32:
 * ExitWindowsEx), which do not exist off Windows. The Makefile builds this one file into
 * libadvapi32.so, libkernel32.so and libuser32.so, which Mono finds through LD_LIBRARY_PATH.
 *
 * Each function answers as Windows does for a process that holds the shutdown privilege.
 * ExitWindowsEx shuts nothing down: it appends one line with its arguments to the file named in
 * WIN32_STANDIN_LOG, or to standard error when that is unset, and reports success.
 */
#include <errno.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

static int token;

int OpenProcessToken(void *process, unsigned int desired_access, void **token_handle)
{
    *token_handle = &token;
    return 1;
}

int LookupPrivilegeValue(const char *system_name, const char *name, long long *luid)
{
    if (name == NULL || strcmp(name, "SeShutdownPrivilege") != 0)
        return 0;
    *luid = 19; /* the LUID that Windows gives SeShutdownPrivilege */
    return 1;
}

int AdjustTokenPrivileges(void *token_handle, int disable_all, void *new_state, unsigned int buffer_length,
                          void *previous_state, void *return_length)
{
    /* Mono reads SetLastError's value from errno: 0 is ERROR_SUCCESS, "all privileges assigned". */
    errno = 0;
    return 1;
}

int CloseHandle(void *handle)
{
    return 1;
}

int ExitWindowsEx(unsigned int flags, unsigned int reason)
{
    const char *path = getenv("WIN32_STANDIN_LOG");
    FILE *log = path ? fopen(path, "a") : stderr;
    if (log == NULL)
        return 0;
    fprintf(log, "ExitWindowsEx flags=0x%x reason=0x%x\n", flags, reason);
    if (log != stderr)
        fclose(log);
    return 1;
}
