/* Stand-in for user32.dll under Mono on Linux: the window functions the editor imports (MelvoBex_F, HotKeyClass,
 * OrangeGirlClass, UserClass, TreeClass, TextMessage, M_TextInput, the Mall lists, the window drags of MallMain_New,
 * MakePack_New and MC, and the material browser's Program). There are no Win32 windows here: a message reaches no
 * window, no hot key is registered and no window is in the foreground, so each call gives that plain result. */
#include <stdint.h>

intptr_t SendMessage(void *hwnd, unsigned msg, uintptr_t wParam, intptr_t lParam) { return 0; }

int PostMessage(void *hwnd, unsigned msg, uintptr_t wParam, intptr_t lParam) { return 0; }

int ReleaseCapture(void) { return 1; }

int RegisterHotKey(void *hwnd, int id, unsigned modifiers, unsigned vk) { return 0; }

int UnregisterHotKey(void *hwnd, int id) { return 0; }

void *GetForegroundWindow(void) { return 0; }
