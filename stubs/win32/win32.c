/*
 * Stand-in for the Windows API (user32, gdi32, oleacc, dwmapi, kernel32): a plain native library
 * so that the forms open under Mono on Linux. Only the functions the code imports.
 * The build copies it beside the assemblies as libuser32.so, libgdi32.so and so on (see win32.targets).
 * Window-long values are kept per handle; GetDeviceCaps answers the X display's size (or 1920x1080)
 * and 96 dpi; MessageBoxTimeout writes to standard error and answers 32000 (timed out); hotkey,
 * window and cursor calls succeed and do nothing; FindWindow, GetForegroundWindow, SendMessage and
 * PostMessage answer 0; the oleacc calls answer E_FAIL.
 */
#include <dlfcn.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>

#define ALIAS(f) __attribute__((alias(#f)))
#define E_FAIL ((int32_t)0x80004005)

/* ---- user32 ---- */

struct windowLong { void *hwnd; int index; int32_t value; };
static struct windowLong longs[256];
static int longCount;

int32_t GetWindowLong(void *hwnd, int index)
{
    for (int i = 0; i < longCount; i++)
        if (longs[i].hwnd == hwnd && longs[i].index == index)
            return longs[i].value;
    return 0;
}
int32_t GetWindowLongA(void *hwnd, int index) ALIAS(GetWindowLong);
int32_t GetWindowLongW(void *hwnd, int index) ALIAS(GetWindowLong);

/* Answers the previous value, as Windows does. */
int32_t SetWindowLong(void *hwnd, int index, int32_t value)
{
    int i = 0;
    while (i < longCount && !(longs[i].hwnd == hwnd && longs[i].index == index))
        i++;
    if (i == longCount) {
        if (longCount == 256)
            return 0;
        longs[longCount++] = (struct windowLong){ hwnd, index, 0 };
    }
    int32_t old = longs[i].value;
    longs[i].value = value;
    return old;
}
int32_t SetWindowLongA(void *hwnd, int index, int32_t value) ALIAS(SetWindowLong);
int32_t SetWindowLongW(void *hwnd, int index, int32_t value) ALIAS(SetWindowLong);

int MessageBoxTimeout(void *hwnd, const char *text, const char *caption, int type, int lang, int ms)
{
    fprintf(stderr, "[MessageBox] %s: %s\n", caption ? caption : "", text ? text : "");
    return 32000;
}

int RegisterHotKey(void *hwnd, int id, unsigned modifiers, unsigned vk) { return 1; }
int UnregisterHotKey(void *hwnd, int id) { return 1; }

void *FindWindow(const void *className, const void *windowName) { return 0; }
void *FindWindowA(const void *className, const void *windowName) ALIAS(FindWindow);
void *FindWindowW(const void *className, const void *windowName) ALIAS(FindWindow);

void *GetForegroundWindow(void) { return 0; }
int SetForegroundWindow(void *hwnd) { return 1; }
int SetWindowPos(void *hwnd, void *after, int x, int y, int cx, int cy, unsigned flags) { return 1; }
int SetCursorPos(int x, int y) { return 1; }
void mouse_event(int flags, int dx, int dy, unsigned data, uintptr_t extra) { }

intptr_t SendMessage(void *hwnd, int msg, intptr_t wParam, intptr_t lParam) { return 0; }
intptr_t SendMessageA(void *hwnd, int msg, intptr_t wParam, intptr_t lParam) ALIAS(SendMessage);
intptr_t SendMessageW(void *hwnd, int msg, intptr_t wParam, intptr_t lParam) ALIAS(SendMessage);
int PostMessage(void *hwnd, int msg, intptr_t wParam, intptr_t lParam) { return 0; }
int PostMessageA(void *hwnd, int msg, intptr_t wParam, intptr_t lParam) ALIAS(PostMessage);
int PostMessageW(void *hwnd, int msg, intptr_t wParam, intptr_t lParam) ALIAS(PostMessage);

void *GetDC(void *hwnd) { return (void *)1; }
int ReleaseDC(void *hwnd, void *hdc) { return 1; }
int SetWindowRgn(void *hwnd, void *rgn, int redraw) { return 1; }

/* ---- gdi32 ---- */

/* The X display's size when one can be opened (libX11 is loaded at run time), else 1920x1080. */
static int screenWidth, screenHeight;

static void ReadScreenSize(void)
{
    screenWidth = 1920;
    screenHeight = 1080;
    void *x11 = getenv("DISPLAY") ? dlopen("libX11.so.6", RTLD_LAZY) : 0;
    if (!x11)
        return;
    void *(*openDisplay)(const char *) = dlsym(x11, "XOpenDisplay");
    int (*defaultScreen)(void *) = dlsym(x11, "XDefaultScreen");
    int (*displayWidth)(void *, int) = dlsym(x11, "XDisplayWidth");
    int (*displayHeight)(void *, int) = dlsym(x11, "XDisplayHeight");
    int (*closeDisplay)(void *) = dlsym(x11, "XCloseDisplay");
    void *display = openDisplay && defaultScreen && displayWidth && displayHeight && closeDisplay
        ? openDisplay(0) : 0;
    if (display) {
        screenWidth = displayWidth(display, defaultScreen(display));
        screenHeight = displayHeight(display, defaultScreen(display));
        closeDisplay(display);
    }
}

int GetDeviceCaps(void *hdc, int index)
{
    if (!screenWidth)
        ReadScreenSize();
    switch (index) {
    case 8: case 118: return screenWidth;    /* HORZRES, DESKTOPHORZRES */
    case 10: case 117: return screenHeight;  /* VERTRES, DESKTOPVERTRES */
    case 88: case 90: return 96;             /* LOGPIXELSX, LOGPIXELSY */
    default: return 0;
    }
}

int CreateRoundRectRgn(int left, int top, int right, int bottom, int w, int h) { return 1; }
int DeleteObject(void *obj) { return 1; }

/* ---- oleacc ---- */

int32_t AccessibleObjectFromWindow(void *hwnd, int objectId, void *riid, void **ppv) { return E_FAIL; }
int32_t AccessibleChildren(void *container, int start, int count, void *children, int *obtained)
{
    if (obtained)
        *obtained = 0;
    return E_FAIL;
}

/* ---- dwmapi ---- */

int32_t DwmExtendFrameIntoClientArea(void *hwnd, const void *margins) { return 0; }
int32_t DwmSetWindowAttribute(void *hwnd, int attr, const void *value, int size) { return 0; }

/* ---- kernel32 ---- */

static unsigned short nextAtom = 0xC000;

unsigned short GlobalAddAtom(const void *name) { return nextAtom++; }
unsigned short GlobalAddAtomA(const void *name) ALIAS(GlobalAddAtom);
unsigned short GlobalAddAtomW(const void *name) ALIAS(GlobalAddAtom);
unsigned GlobalDeleteAtom(unsigned atom) { return 0; }
