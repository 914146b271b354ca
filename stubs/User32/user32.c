/* Stand-in for the one entry point of Windows' user32.dll that the plug-in calls, for Mono on
   Linux: MessageBox writes the caption and text to standard error. Built as libuser32.so beside
   the host program, where Mono looks for "user32.dll". */
#include <stdio.h>

int MessageBox(void *hwnd, const char *text, const char *caption, unsigned int type)
{
    fprintf(stderr, "%s: %s\n", caption, text);
    return 1;
}
