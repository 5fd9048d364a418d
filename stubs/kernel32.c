/* Stand-in for kernel32.dll's Beep off Windows: the PC speaker is a device, so this
   writes the tone to standard error instead of sounding it. App.config maps the import here. */
#include <stdio.h>
#include <time.h>

int Beep(int freq, int duration)
{
	struct timespec ts = { duration / 1000, (long)(duration % 1000) * 1000000L };

	fprintf(stderr, "Beep %d Hz, %d ms\n", freq, duration);
	nanosleep(&ts, NULL);
	return 1;
}
