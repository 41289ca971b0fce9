/* Stand-in for the Windows library wininet.dll, which the program calls through P/Invoke
 * (InternetCS.cs, InternetConnection.cs) and which Mono on Linux does not have. The machine is
 * taken to be on a LAN with no dial-up: the program's own HTTP probe of PollResourceLocation then
 * tells whether the server answers. Built as libwininet.so beside e-txt.exe (Win32.csproj). */

#define INTERNET_CONNECTION_LAN 0x02

int InternetGetConnectedState(unsigned int *flags, int reserved)
{
	*flags = INTERNET_CONNECTION_LAN;
	return 1;
}

int InternetAttemptConnect(unsigned int reserved)
{
	return 0; /* ERROR_SUCCESS */
}

int InternetAutodial(int flags, void *hwndParent)
{
	return 1;
}

int InternetAutodialHangup(int reserved)
{
	return 1;
}
