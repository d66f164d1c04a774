/*
 * Stand-in for the Windows calls avrdude-GUI makes (kernel32 GetShortPathName, GetVersionEx;
 * user32 GetSystemMetrics). Mono loads this library in their place through the dllmap entries
 * of avrdude-GUI.exe.config. Built by src/avrdude-GUI.csproj as libwinapi.so.
 */
#include <string.h>
#include <stdlib.h>
#include <sys/utsname.h>

/* Paths have no short form here: the long path is copied as it is. */
int GetShortPathName(const char *longPath, char *shortPath, int size)
{
	int len = (int)strlen(longPath);
	if (shortPath == NULL || size <= len)
		return len + 1;
	memcpy(shortPath, longPath, len + 1);
	return len;
}

/* OSVERSIONINFOEX as MainForm declares it: major, minor and build from the running kernel. */
int GetVersionEx(int *info)
{
	struct utsname u;
	if (uname(&u) != 0)
		return 0;
	char *end = u.release;
	info[1] = (int)strtol(end, &end, 10);
	info[2] = (*end == '.') ? (int)strtol(end + 1, &end, 10) : 0;
	info[3] = (*end == '.') ? (int)strtol(end + 1, &end, 10) : 0;
	info[4] = 2; /* VER_PLATFORM_WIN32_NT */
	memset((char *)info + 20, 0, 128); /* szCSDVersion: no service pack */
	return 1;
}

/* No screen metric is a Windows server flag here. */
int GetSystemMetrics(int index)
{
	return 0;
}
