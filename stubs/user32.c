/* Stand-in for Windows' user32.dll: ShowWindow prints its arguments and returns 0. */
#include <stdio.h>

int ShowWindow(void *hWnd, int nCmdShow)
{
	printf("ShowWindow %p %d\n", hWnd, nCmdShow);
	fflush(stdout);
	return 0;
}
