/* Stand-in for user32.dll's GetFocus, which Linux lacks. The host (the frame stand-in, the tests)
   registers a callback that answers the handle of the focused WinForms control; without one,
   GetFocus answers NULL ("no window has the focus"). Built to libuser32.so by stubs/Outside/Outside.csproj;
   Mono's dllmap (TORBEVEX.dll.config) points user32.dll at it. */
#include <stddef.h>

typedef void *(*get_focus_callback)(void);

static get_focus_callback focus_callback;

void SetGetFocusCallback(get_focus_callback callback)
{
    focus_callback = callback;
}

void *GetFocus(void)
{
    return focus_callback != NULL ? focus_callback() : NULL;
}
