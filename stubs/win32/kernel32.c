/* Stand-in for kernel32.dll under Mono on Linux: the memory status of PcClass and the named shared memory of
 * SharedMemory (CreateFileMapping, OpenFileMapping, MapViewOfFile, UnmapViewOfFile, CloseHandle, GetLastError), on
 * POSIX shared memory. SharedMemory computes addresses through int, so a view is placed below 2 GB, where a
 * 32-bit Windows process has it. */
#define _GNU_SOURCE
#include <errno.h>
#include <fcntl.h>
#include <pthread.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <sys/mman.h>
#include <sys/stat.h>
#include <sys/sysinfo.h>
#include <unistd.h>

typedef struct { uint32_t length, memoryLoad, totalPhys, availPhys, totalPageFile, availPageFile,
                 totalVirtual, availVirtual; } MEMORYSTATUS;
typedef struct { int fd; char name[256]; } Mapping;

static __thread uint32_t lastError;
static struct { void *address; size_t length; } views[64];
static pthread_mutex_t viewsLock = PTHREAD_MUTEX_INITIALIZER;

static uint32_t capped(unsigned long long bytes) { return bytes > 0xFFFFFFFFull ? 0xFFFFFFFFu : (uint32_t)bytes; }

void GlobalMemoryStatus(MEMORYSTATUS *status)
{
    struct sysinfo s;
    sysinfo(&s);
    unsigned long long unit = s.mem_unit, total = s.totalram * unit, avail = (s.freeram + s.bufferram) * unit;
    status->length = sizeof(MEMORYSTATUS);
    status->memoryLoad = total ? (uint32_t)(100 - avail * 100 / total) : 0;
    status->totalPhys = capped(total);
    status->availPhys = capped(avail);
    status->totalPageFile = capped(total + s.totalswap * unit);
    status->availPageFile = capped(avail + s.freeswap * unit);
    status->totalVirtual = status->availVirtual = 0x7FFE0000u;
}

static Mapping *openMapping(const char *name, int flags, off_t size)
{
    Mapping *m = calloc(1, sizeof(Mapping));
    if (name) {
        m->name[0] = '/';
        strncpy(m->name + 1, name, sizeof(m->name) - 2);
        for (char *c = m->name + 1; *c; c++) if (*c == '/') *c = '_';
        m->fd = shm_open(m->name, flags, 0600);
        if (m->fd < 0 && errno == EEXIST) m->fd = shm_open(m->name, O_RDWR, 0600), lastError = 183; /* ERROR_ALREADY_EXISTS */
    } else m->fd = memfd_create("mapping", 0);
    struct stat st;
    if (m->fd >= 0 && size && fstat(m->fd, &st) == 0 && st.st_size < size && ftruncate(m->fd, size) != 0) close(m->fd), m->fd = -1;
    if (m->fd < 0) {
        lastError = errno == ENOENT ? 2 : 5; /* ERROR_FILE_NOT_FOUND, ERROR_ACCESS_DENIED */
        free(m);
        return 0;
    }
    return m;
}

void *CreateFileMapping(uint32_t file, void *attributes, uint32_t protect, uint32_t sizeHigh, uint32_t sizeLow,
                        const char *name)
{
    lastError = 0;
    return openMapping(name, O_RDWR | O_CREAT | O_EXCL, (off_t)(((uint64_t)sizeHigh << 32) | sizeLow));
}

void *OpenFileMapping(int access, int inherit, const char *name)
{
    lastError = 0;
    return name ? openMapping(name, O_RDWR, 0) : 0;
}

void *MapViewOfFile(Mapping *m, uint32_t access, uint32_t offsetHigh, uint32_t offsetLow, uint32_t bytes)
{
    struct stat st;
    off_t offset = (off_t)(((uint64_t)offsetHigh << 32) | offsetLow);
    if (!m || fstat(m->fd, &st) != 0) return lastError = 6, (void *)0; /* ERROR_INVALID_HANDLE */
    size_t length = bytes ? bytes : (size_t)(st.st_size - offset);
    int prot = access & 2 ? PROT_READ | PROT_WRITE : PROT_READ; /* FILE_MAP_WRITE */
    void *view = MAP_FAILED;
    for (uintptr_t hint = 0x10000000; view == MAP_FAILED && hint + length <= 0x80000000u; hint += 0x1000000) {
        view = mmap((void *)hint, length, prot, MAP_SHARED, m->fd, offset);
        if (view != MAP_FAILED && (uintptr_t)view + length > 0x80000000u) munmap(view, length), view = MAP_FAILED;
    }
    if (view == MAP_FAILED) view = mmap(0, length, prot, MAP_SHARED, m->fd, offset);
    if (view == MAP_FAILED) return lastError = 8, (void *)0; /* ERROR_NOT_ENOUGH_MEMORY */
    pthread_mutex_lock(&viewsLock);
    for (int i = 0; i < 64; i++)
        if (!views[i].address) { views[i].address = view; views[i].length = length; break; }
    pthread_mutex_unlock(&viewsLock);
    return view;
}

int UnmapViewOfFile(void *address)
{
    int done = 0;
    pthread_mutex_lock(&viewsLock);
    for (int i = 0; i < 64 && !done; i++)
        if (views[i].address == address) done = munmap(address, views[i].length) == 0, views[i].address = 0;
    pthread_mutex_unlock(&viewsLock);
    return done;
}

int CloseHandle(Mapping *m)
{
    if (!m) return 0;
    close(m->fd);
    if (m->name[0]) shm_unlink(m->name);
    free(m);
    return 1;
}

uint32_t GetLastError(void) { return lastError; }
