/* Stand-in for shell32.dll under Mono on Linux: ShellExecute opens a link, file or folder (WebClass.openNetwork,
 * Utils.OpenNetwork) with the desktop's opener, xdg-open. It returns at once, as ShellExecute does: above 32 when
 * the opener started, 31 (SE_ERR_NOASSOC) when there is none. */
#define _GNU_SOURCE
#include <spawn.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <sys/wait.h>
#include <unistd.h>

extern char **environ;

intptr_t ShellExecute(void *hwnd, const char *operation, const char *file, const char *parameters,
                      const char *directory, int showCmd)
{
    if (!file) return 2;
    char *path = strdup(file);
    if (!strstr(path, "://"))
        for (char *c = path; *c; c++) if (*c == '\\') *c = '/';
    char *argv[] = { "xdg-open", path, 0 };
    int status = -1;
    pid_t child = fork(); /* the opener is started from a child that exits at once, so it leaves no zombie */
    if (child == 0) {
        pid_t opener;
        _exit(posix_spawnp(&opener, "xdg-open", 0, 0, argv, environ) == 0 ? 0 : 1);
    }
    if (child > 0) waitpid(child, &status, 0);
    free(path);
    return status == 0 ? 42 : 31;
}
