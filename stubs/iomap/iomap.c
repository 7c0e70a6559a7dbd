/* Stand-in for the part of Mono's MONO_IOMAP that Debian's Mono 6.8 no longer does: that Mono maps
 * backslashes only in FileStream, while File.Exists, Directory.* and the rest reach libc through
 * libmono-native unmapped. Preloaded (LD_PRELOAD) into mono, this turns each backslash of a path
 * into a slash in the libc calls that libmono-native makes, and makes the missing parents of a
 * backslash path for mkdir, as Directory.CreateDirectory expects. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <fcntl.h>
#include <stdarg.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <sys/time.h>
#include <unistd.h>
#include <dirent.h>
#include <utime.h>

#define MAP(p, buf) char buf[4096]; p = map(p, buf)
#define REAL(ret, name, ...) static ret (*real)(__VA_ARGS__); if (!real) real = dlsym(RTLD_NEXT, name)

static const char *map(const char *path, char *buf)
{
	size_t i, n;
	if (path == NULL || strchr(path, '\\') == NULL || (n = strlen(path)) >= 4096)
		return path;
	for (i = 0; i <= n; i++)
		buf[i] = path[i] == '\\' ? '/' : path[i];
	return buf;
}

int open(const char *path, int flags, ...)
{
	va_list ap; mode_t mode; REAL(int, "open", const char *, int, ...); MAP(path, b);
	va_start(ap, flags); mode = va_arg(ap, mode_t); va_end(ap);
	return real(path, flags, mode);
}

int mkdir(const char *path, mode_t mode)
{
	REAL(int, "mkdir", const char *, mode_t); char *s;
	if (strchr(path, '\\') != NULL) {
		MAP(path, b);
		for (s = strchr(b + 1, '/'); s != NULL; s = strchr(s + 1, '/')) {
			*s = 0; real(b, mode); *s = '/';
		}
		return real(b, mode);
	}
	return real(path, mode);
}

#define ONE(ret, name, T2) ret name(const char *p, T2 a) { REAL(ret, #name, const char *, T2); MAP(p, b); return real(p, a); }
#define TWO(name) int name(const char *p, const char *q) { REAL(int, #name, const char *, const char *); MAP(p, b); MAP(q, c); return real(p, q); }
ONE(int, access, int)
ONE(int, chmod, mode_t)
ONE(int, stat, struct stat *)
ONE(int, lstat, struct stat *)
ONE(int, utime, const struct utimbuf *)
ONE(int, utimes, const struct timeval *)
ONE(char *, realpath, char *)
TWO(link)
TWO(rename)
TWO(symlink)

int chdir(const char *p) { REAL(int, "chdir", const char *); MAP(p, b); return real(p); }
int rmdir(const char *p) { REAL(int, "rmdir", const char *); MAP(p, b); return real(p); }
int unlink(const char *p) { REAL(int, "unlink", const char *); MAP(p, b); return real(p); }
DIR *opendir(const char *p) { REAL(DIR *, "opendir", const char *); MAP(p, b); return real(p); }
ssize_t readlink(const char *p, char *buf, size_t n)
{
	REAL(ssize_t, "readlink", const char *, char *, size_t); MAP(p, b); return real(p, buf, n);
}
