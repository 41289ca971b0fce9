/* Stand-in for Beep of the Windows library kernel32.dll (MessageMTSender.cs plays it when a message
 * arrives), which Mono on Linux does not have: rings the terminal bell. Built as libkernel32.so
 * beside e-txt.exe (Win32.csproj). */

#include <stdio.h>

int Beep(int freq, int duration)
{
	fputc('\a', stderr);
	return 1;
}
