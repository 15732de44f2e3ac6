/*
 * hidstub.c - a plain stand-in for Windows and for the USB mouse, so that the program's own code
 * runs unchanged under Mono off Windows. It is neither: it answers only the user32, kernel32,
 * setupapi, hid and shell32 functions the program calls (Mono's <dllmap> lines in App.config send
 * them here), lists a fake mouse, and writes each thing the program asks of Windows as one line.
 *
 *   HIDSTUB_PID    the model: 103a (wireless, the default), 103b (wired) or none.
 *   HIDSTUB_INPUT  a text file followed as it grows, one command a line: hex bytes (an input
 *                  report), unplug, plug, battery N, style 0xNNNNNNNN.
 *   HIDSTUB_LOG    where the lines go; stderr without it.
 *   HIDSTUB_OUTPUT_FIRST  when set, the wireless model lists its output collection first.
 *
 * Messages for the program's own windows go to them as Mono's WinForms reads posted messages: an
 * X11 ClientMessage of type _SWF_PostMessageAtom. Build: gcc -shared -fPIC -Wl,-z,nodelete hidstub.c
 * -lX11 -lpthread; nodelete keeps it loaded until the process ends, as its input thread runs till then.
 */
#include <X11/Xlib.h>
#include <ctype.h>
#include <errno.h>
#include <pthread.h>
#include <stdarg.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/mman.h>
#include <sys/stat.h>
#include <time.h>
#include <unistd.h>

typedef int BOOL;
typedef struct { int x, y; } POINT;
typedef struct { uintptr_t Internal, InternalHigh; uint32_t Offset, OffsetHigh; void *hEvent; } OVERLAPPED;
typedef struct { int signaled, manual; } EVENT;

#define FAKE_WINDOW ((uintptr_t)0x5157000)
#define HANDLE_TAG 0x48000000u
#define WAIT_OBJECT_0 0
#define WAIT_TIMEOUT 0x102
#define WM_DEVICECHANGE 0x219
#define DBT_DEVICEARRIVAL 0x8000
#define DBT_DEVICEREMOVECOMPLETE 0x8004
#define MAX_REPORT 65
#define QUEUE_SIZE 32

static const unsigned char hid_guid[16] = {0xb2, 0x55, 0x1e, 0x4d, 0x6f, 0xf1, 0xcf, 0x11,
                                           0x88, 0xcb, 0x00, 0x11, 0x11, 0x00, 0x00, 0x30};
#define GUID_TEXT "#{4d1e55b2-f16f-11cf-88cb-001111000030}"
/* The interfaces: another HID device, then the mouse's input and output interface by model. */
static const char *OTHER_PATH = "\\\\?\\hid#vid_046d&pid_c077#7&2a0c5a8f&0&0000" GUID_TEXT;
static const char *WIRELESS_IN = "\\\\?\\hid#vid_1d57&pid_103a&col02#7&1f7e3c2a&0&0001" GUID_TEXT;
static const char *WIRELESS_OUT = "\\\\?\\hid#vid_1d57&pid_103a&col05#7&1f7e3c2a&0&0004" GUID_TEXT;
static const char *WIRED_PATH = "\\\\?\\hid#vid_1d57&pid_103b&mi_01#8&3b0d6e71&0&0000" GUID_TEXT;
enum { DEV_OTHER = 1, DEV_IN = 2, DEV_OUT = 3 };

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static pthread_cond_t changed = PTHREAD_COND_INITIALIZER;
static int present = 1, battery = 100;
static unsigned long style;
static unsigned handle_count;
static struct { unsigned char data[MAX_REPORT]; } queue[QUEUE_SIZE];
static int queued;
static struct { uintptr_t handle; unsigned char *buf; int len; OVERLAPPED *ov; } pending;
static uintptr_t windows[16];
static int wheel_chars = 3, wheel_lines = 3, mouse_speed = 10;

static void say(const char *fmt, ...)
{
    static pthread_mutex_t log_lock = PTHREAD_MUTEX_INITIALIZER;
    const char *path = getenv("HIDSTUB_LOG");
    pthread_mutex_lock(&log_lock);
    FILE *f = path ? fopen(path, "a") : stderr;
    if (f) {
        va_list ap;
        va_start(ap, fmt);
        vfprintf(f, fmt, ap);
        va_end(ap);
        fputc('\n', f);
        if (f == stderr) fflush(f); else fclose(f);
    }
    pthread_mutex_unlock(&log_lock);
}

static int model(void)
{
    const char *p = getenv("HIDSTUB_PID");
    if (!p) return 0x103a;
    if (!strcmp(p, "none")) return 0;
    return (int)strtol(p, NULL, 16);
}

/* The interface paths present now, as the enumeration lists them. */
static int interfaces(const char **paths)
{
    int n = 0, pid = model();
    paths[n++] = OTHER_PATH;
    int out_first = getenv("HIDSTUB_OUTPUT_FIRST") != NULL; /* Windows may list either first */
    if (present && pid == 0x103a) { paths[n++] = out_first ? WIRELESS_OUT : WIRELESS_IN; paths[n++] = out_first ? WIRELESS_IN : WIRELESS_OUT; }
    if (present && pid == 0x103b) paths[n++] = WIRED_PATH;
    return n;
}

static int device_of(uintptr_t h)
{
    if ((h & 0xff000000u) != HANDLE_TAG) return 0;
    int dev = (int)(h & 3);
    return (dev == DEV_OTHER || present) ? dev : 0;
}

/* ---- delivery to the program's own windows, through Mono's X11 driver ---- */

static void deliver(uintptr_t hwnd, long msg, long wparam, long lparam)
{
    static pthread_mutex_t x_lock = PTHREAD_MUTEX_INITIALIZER;
    static Display *dpy;
    static Atom post_atom;
    pthread_mutex_lock(&x_lock);
    if (!dpy && (dpy = XOpenDisplay(NULL)) != NULL)
        post_atom = XInternAtom(dpy, "_SWF_PostMessageAtom", False);
    if (dpy) {
        XEvent ev;
        memset(&ev, 0, sizeof ev);
        ev.xclient.type = ClientMessage;
        ev.xclient.window = (Window)hwnd;
        ev.xclient.message_type = post_atom;
        ev.xclient.format = 32;
        ev.xclient.data.l[0] = (long)hwnd;
        ev.xclient.data.l[1] = msg;
        ev.xclient.data.l[2] = wparam;
        ev.xclient.data.l[3] = lparam;
        XSendEvent(dpy, (Window)hwnd, False, NoEventMask, &ev);
        XFlush(dpy);
    }
    pthread_mutex_unlock(&x_lock);
}

/* A message for the fake window under the cursor is only logged. */
static void message(const char *what, uintptr_t hwnd, unsigned msg, long wparam, long lparam)
{
    wparam = (long)(int)wparam;
    lparam = (long)(int)lparam;
    say("%s hwnd=0x%lx msg=0x%x wParam=0x%lx lParam=0x%lx", what, (unsigned long)hwnd, msg,
        (unsigned long)wparam & 0xffffffffUL, (unsigned long)lparam & 0xffffffffUL);
    if (hwnd && hwnd != FAKE_WINDOW) deliver(hwnd, msg, wparam, lparam);
}

/* WM_DEVICECHANGE for each mouse interface to every registered window. An X11 ClientMessage
 * carries 32 bits a value, so lParam points into a ring of buffers mapped below 2 GB. */
static void notify(long event, const char **paths, int n)
{
    static unsigned char *ring;
    static int next;
    if (!ring) {
        ring = mmap((void *)0x20000000, 64 * 256, PROT_READ | PROT_WRITE,
                    MAP_PRIVATE | MAP_ANONYMOUS | MAP_FIXED_NOREPLACE, -1, 0);
        if (ring == MAP_FAILED) { ring = NULL; return; }
    }
    for (int w = 0; w < 16; w++) {
        if (!windows[w]) continue;
        for (int i = 0; i < n; i++) {
            if (paths[i] == OTHER_PATH) continue;
            size_t len = strlen(paths[i]) + 1;
            unsigned char *b = ring + 256 * (next++ % 64);
            memset(b, 0, 256);
            *(int *)b = (int)(28 + len);
            *(int *)(b + 4) = 5; /* DBT_DEVTYP_DEVICEINTERFACE */
            memcpy(b + 12, hid_guid, 16);
            memcpy(b + 28, paths[i], len);
            deliver(windows[w], WM_DEVICECHANGE, event, (long)(uintptr_t)b);
        }
    }
}

/* ---- the input file ---- */

static void complete(const unsigned char *data)
{
    memset(pending.buf, 0, pending.len);
    memcpy(pending.buf, data, pending.len < MAX_REPORT ? pending.len : MAX_REPORT);
    pending.ov->Internal = 0;
    pending.ov->InternalHigh = pending.len;
    ((EVENT *)pending.ov->hEvent)->signaled = 1;
    pending.handle = 0;
    pthread_cond_broadcast(&changed);
}

static void command(char *line)
{
    const char *paths[4];
    int n;
    while (*line && isspace((unsigned char)*line)) line++;
    if (!*line) return;
    pthread_mutex_lock(&lock);
    if (!strncmp(line, "unplug", 6) || !strncmp(line, "plug", 4)) {
        int arrive = line[0] == 'p';
        n = interfaces(paths);
        present = arrive;
        if (arrive) n = interfaces(paths);
        pthread_mutex_unlock(&lock);
        notify(arrive ? DBT_DEVICEARRIVAL : DBT_DEVICEREMOVECOMPLETE, paths, n);
        return;
    }
    if (!strncmp(line, "battery", 7)) battery = atoi(line + 7);
    else if (!strncmp(line, "style", 5)) style = strtoul(line + 5, NULL, 16);
    else if (present) {
        unsigned char data[MAX_REPORT] = {0};
        char *p = line, *end;
        for (int i = 0; i < MAX_REPORT; i++, p = end) {
            unsigned long v = strtoul(p, &end, 16);
            if (end == p) break;
            data[i] = (unsigned char)v;
        }
        if (pending.handle) complete(data);
        else if (queued < QUEUE_SIZE) memcpy(queue[queued++].data, data, MAX_REPORT);
    }
    pthread_mutex_unlock(&lock);
}

static void *follow(void *path)
{
    char line[1024];
    size_t len = 0;
    struct stat st;
    long offset = stat(path, &st) == 0 ? (long)st.st_size : 0; /* only what is added from now */
    for (;;) {
        FILE *f = fopen(path, "r");
        if (f) {
            int c;
            if (stat(path, &st) == 0 && st.st_size < offset) offset = 0; /* the file was remade */
            fseek(f, offset, SEEK_SET);
            while ((c = fgetc(f)) != EOF) {
                offset++;
                if (c != '\n') {
                    if (len < sizeof line - 1) line[len++] = (char)c;
                    continue;
                }
                line[len] = 0;
                len = 0;
                command(line);
            }
            fclose(f);
        }
        usleep(20000);
    }
    return NULL;
}

__attribute__((constructor)) static void start(void)
{
    const char *path = getenv("HIDSTUB_INPUT");
    pthread_t thread;
    if (path && pthread_create(&thread, NULL, follow, strdup(path)) == 0) pthread_detach(thread);
}

/* ---- kernel32 ---- */

uintptr_t CreateFile(const char *name, unsigned access, int share, void *security, int creation,
                     int flags, int template_file)
{
    const char *paths[4];
    int dev = 0;
    pthread_mutex_lock(&lock);
    int n = interfaces(paths);
    for (int i = 0; i < n; i++) {
        if (strcasecmp(name, paths[i])) continue;
        dev = paths[i] == OTHER_PATH ? DEV_OTHER : (paths[i] == WIRELESS_OUT ? DEV_OUT : DEV_IN);
    }
    uintptr_t h = dev ? HANDLE_TAG + (++handle_count << 2) + dev : (uintptr_t)-1;
    pthread_mutex_unlock(&lock);
    return h;
}

BOOL ReadFile(uintptr_t h, unsigned char *buf, int len, int *read, OVERLAPPED *ov)
{
    pthread_mutex_lock(&lock);
    if (device_of(h) != DEV_IN) {
        pthread_mutex_unlock(&lock);
        return 0;
    }
    pending.handle = h;
    pending.buf = buf;
    pending.len = len;
    pending.ov = ov;
    if (queued) {
        complete(queue[0].data);
        memmove(queue, queue + 1, --queued * sizeof queue[0]);
        *read = len;
    }
    int done = !pending.handle;
    pthread_mutex_unlock(&lock);
    return done;
}

BOOL CancelIo(uintptr_t h)
{
    pthread_mutex_lock(&lock);
    if (pending.handle == h) pending.handle = 0;
    pthread_mutex_unlock(&lock);
    return 1;
}

void *CreateEvent(void *security, BOOL manual, BOOL initial, const char *name)
{
    EVENT *e = calloc(1, sizeof *e);
    e->manual = manual;
    e->signaled = initial;
    return e;
}

unsigned WaitForSingleObject(EVENT *e, unsigned ms)
{
    struct timespec until;
    clock_gettime(CLOCK_REALTIME, &until);
    until.tv_sec += ms / 1000;
    until.tv_nsec += (long)(ms % 1000) * 1000000L;
    if (until.tv_nsec >= 1000000000L) { until.tv_sec++; until.tv_nsec -= 1000000000L; }
    pthread_mutex_lock(&lock);
    while (!e->signaled && pthread_cond_timedwait(&changed, &lock, &until) != ETIMEDOUT) {}
    int got = e->signaled;
    if (got && !e->manual) e->signaled = 0;
    pthread_mutex_unlock(&lock);
    return got ? WAIT_OBJECT_0 : WAIT_TIMEOUT;
}

BOOL GetOverlappedResult(uintptr_t h, OVERLAPPED *ov, int *transferred, BOOL wait)
{
    *transferred = (int)ov->InternalHigh;
    return 1;
}

/* ---- setupapi ---- */

typedef struct { int count; const char *paths[4]; } DEVICE_SET;
typedef struct { int cbSize; unsigned char guid[16]; int flags; uintptr_t reserved; } INTERFACE_DATA;

void *SetupDiGetClassDevs(void *guid, void *enumerator, void *parent, int flags)
{
    DEVICE_SET *set = calloc(1, sizeof *set);
    pthread_mutex_lock(&lock);
    set->count = interfaces(set->paths);
    pthread_mutex_unlock(&lock);
    return set;
}

BOOL SetupDiEnumDeviceInterfaces(DEVICE_SET *set, void *info, void *guid, int index, INTERFACE_DATA *data)
{
    if (index < 0 || index >= set->count) return 0;
    memcpy(data->guid, hid_guid, 16);
    data->flags = 1;
    data->reserved = (uintptr_t)index;
    return 1;
}

BOOL SetupDiGetDeviceInterfaceDetail(DEVICE_SET *set, INTERFACE_DATA *data, unsigned char *detail,
                                     int size, int *required, void *info)
{
    const char *path = set->paths[data->reserved];
    *required = (int)(4 + strlen(path) + 1);
    if (!detail || size < *required) return 0;
    strcpy((char *)detail + 4, path);
    return 1;
}

BOOL SetupDiDestroyDeviceInfoList(DEVICE_SET *set)
{
    free(set);
    return 1;
}

/* ---- hid ---- */

typedef struct { int Size; unsigned short VendorID, ProductID, VersionNumber; } HIDD_ATTRIBUTES;

void HidD_GetHidGuid(unsigned char *guid) { memcpy(guid, hid_guid, 16); }

BOOL HidD_GetAttributes(uintptr_t h, HIDD_ATTRIBUTES *a)
{
    int dev = device_of(h);
    if (!dev) return 0;
    a->VendorID = dev == DEV_OTHER ? 0x046d : 0x1d57;
    a->ProductID = dev == DEV_OTHER ? 0xc077 : (unsigned short)model();
    a->VersionNumber = 0x0100;
    return 1;
}

BOOL HidD_GetNumInputBuffers(uintptr_t h, int *n)
{
    *n = QUEUE_SIZE;
    return device_of(h) != 0;
}

BOOL HidD_FlushQueue(uintptr_t h)
{
    pthread_mutex_lock(&lock);
    queued = 0;
    pthread_mutex_unlock(&lock);
    return device_of(h) != 0;
}

BOOL HidD_GetPreparsedData(uintptr_t h, int **data)
{
    if (!device_of(h)) return 0;
    *data = malloc(sizeof(int));
    **data = model() == 0x103b ? 65 : 8;
    return 1;
}

BOOL HidD_FreePreparsedData(int *data)
{
    free(data);
    return 1;
}

/* HIDP_CAPS: usage, usage page and the input report length; the rest stays 0. */
int HidP_GetCaps(int *data, unsigned short *caps)
{
    memset(caps, 0, 64);
    caps[0] = 2;
    caps[1] = 1;
    caps[2] = (unsigned short)*data;
    return 0x00110000; /* HIDP_STATUS_SUCCESS */
}

BOOL HidD_SetFeature(uintptr_t h, const unsigned char *b, int len)
{
    if (!device_of(h) || len < 8) return 0;
    say("HidD_SetFeature %02x %02x %02x %02x %02x %02x %02x %02x", b[0], b[1], b[2], b[3], b[4], b[5], b[6], b[7]);
    return 1;
}

BOOL HidD_GetFeature(uintptr_t h, unsigned char *b, int len)
{
    if (device_of(h) < DEV_IN || len < 2 || b[0] != 6) return 0;
    pthread_mutex_lock(&lock);
    b[1] = (unsigned char)battery;
    pthread_mutex_unlock(&lock);
    return 1;
}

/* ---- user32 ---- */

BOOL GetCursorPos(POINT *p)
{
    p->x = 400;
    p->y = 300;
    return 1;
}

uintptr_t WindowFromPoint(POINT p) { return FAKE_WINDOW; }
uintptr_t GetForegroundWindow(void) { return FAKE_WINDOW; }
uintptr_t GetParent(uintptr_t hwnd) { return 0; }
uintptr_t GetWindow(uintptr_t hwnd, int cmd) { return 0; }

unsigned long GetWindowLong(uintptr_t hwnd, int index)
{
    return hwnd == FAKE_WINDOW && index == -16 ? style : 0;
}

unsigned GetWindowThreadProcessId(uintptr_t hwnd, unsigned *process)
{
    if (process) *process = 0;
    return 0;
}

BOOL PostMessage(uintptr_t hwnd, unsigned msg, long wparam, long lparam)
{
    message("PostMessage", hwnd, msg, wparam, lparam);
    return 1;
}

long SendMessage(uintptr_t hwnd, int msg, unsigned wparam, unsigned lparam)
{
    message("SendMessage", hwnd, (unsigned)msg, (long)wparam, (long)lparam);
    return 0;
}

void mouse_event(int flags, int dx, int dy, int data, int extra)
{
    say("mouse_event flags=0x%x dx=%d dy=%d data=%d", flags, dx, dy, data);
}

void keybd_event(unsigned char vk, unsigned char scan, unsigned flags, int extra)
{
    say("keybd_event vk=%d flags=0x%x", vk, flags);
}

/* Scan codes are not modelled. */
unsigned char MapVirtualKey(unsigned code, unsigned type) { return 0; }

unsigned SendInput(unsigned n, const unsigned char *inputs, int size)
{
    for (unsigned i = 0; i < n; i++)
        say("SendInput type=%u dx=%d dy=%d flags=0x%x", *(const unsigned *)(inputs + i * size),
            *(const int *)(inputs + i * size + 8), *(const int *)(inputs + i * size + 12),
            *(const unsigned *)(inputs + i * size + 20));
    return n;
}

/* Keeps what each SPI_SET* sets and answers the matching SPI_GET*. */
BOOL SystemParametersInfo(int action, int ui, void *pv, int ini)
{
    int *value = action == 0x70 || action == 0x71 ? &mouse_speed
                 : action == 0x68 || action == 0x69 ? &wheel_lines
                 : action == 0x6c || action == 0x6d ? &wheel_chars : NULL;
    if (!value) return 0;
    if (action & 1) {
        *value = action == 0x71 ? (int)(intptr_t)pv : ui;
        say("SystemParametersInfo action=0x%x value=%d", action, *value);
    } else {
        *(int *)pv = *value;
    }
    return 1;
}

BOOL SetDoubleClickTime(int ms)
{
    say("SetDoubleClickTime %d", ms);
    return 1;
}

int ShowWindow(uintptr_t hwnd, int cmd)
{
    say("ShowWindow hwnd=0x%lx cmd=%d", (unsigned long)hwnd, cmd);
    return 1;
}

void *RegisterDeviceNotification(uintptr_t hwnd, void *filter, int flags)
{
    pthread_mutex_lock(&lock);
    for (int i = 0; i < 16; i++) /* a window that asks again keeps its one registration */
        if (windows[i] == hwnd) {
            pthread_mutex_unlock(&lock);
            return &windows[i];
        }
    for (int i = 0; i < 16; i++) {
        if (windows[i]) continue;
        windows[i] = hwnd;
        pthread_mutex_unlock(&lock);
        return &windows[i];
    }
    pthread_mutex_unlock(&lock);
    return NULL;
}

BOOL UnregisterDeviceNotification(uintptr_t *entry)
{
    if (!entry) return 0;
    pthread_mutex_lock(&lock);
    *entry = 0;
    pthread_mutex_unlock(&lock);
    return 1;
}

/* ---- shell32 ---- */

void *ShellExecute(void *hwnd, const char *op, const char *file, const char *params, const char *dir, int show)
{
    say("ShellExecute op=%s file=%s", op ? op : "", file ? file : "");
    return (void *)42; /* above 32: started */
}
