/* Stand-in for the Win32 functions the code imports: user32's FindWindow and SendMessage
   (Norvavio.cs) and kernel32's Sleep (CBar.cs). Mapped by <dllmap> in the assemblies' .config files. */
#include <time.h>

/* There are no other windows here (no splash screen), so no window is ever found. */
void *FindWindow(const char *className, const char *windowName)
{
    return 0;
}

/* Messages can only go to a found window; there is none, so nothing is sent. */
void *SendMessage(void *hWnd, unsigned int msg, void *wParam, void *lParam)
{
    return 0;
}

void Sleep(unsigned int milliseconds)
{
    struct timespec t = { milliseconds / 1000, (milliseconds % 1000) * 1000000L };
    while (nanosleep(&t, &t) != 0)
        ;
}
