/*
 * Stand-in for the Windows shell (shell32.dll), which Linux does not have. It holds the one
 * member that CloneSweeperMainForm.DeleteRB calls, SHFileOperation, for FO_DELETE only:
 * with FOF_ALLOWUNDO each path goes to this desktop's trash folder, $XDG_DATA_HOME/Trash/files
 * or ~/.local/share/Trash/files; without it the path is deleted. Built into libshell32.so,
 * which Mono loads for [DllImport("shell32.dll")].
 */
#include <errno.h>
#include <fcntl.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <unistd.h>

#define FO_DELETE 3
#define FOF_ALLOWUNDO 64

/* SHFILEOPSTRUCT as Mono marshals the C# struct: ints, BOOL as int, strings as UTF-8 char*. */
typedef struct
{
	int hwnd;
	int wFunc;
	const char *pFrom;
	const char *pTo;
	int fFlags;
	int fAnyOperationsAborted;
	int hNameMappings;
	const char *lpszProgressTitle;
} SHFILEOPSTRUCT;

/* Makes dir and its missing parents. */
static int make_dirs(char *dir)
{
	char *p;
	for (p = dir + 1; *p; p++)
	{
		if (*p == '/')
		{
			*p = '\0';
			if (mkdir(dir, 0700) != 0 && errno != EEXIST)
				return -1;
			*p = '/';
		}
	}
	return mkdir(dir, 0700) != 0 && errno != EEXIST ? -1 : 0;
}

/* Copies src to dst, for a move between file systems, where rename() fails. */
static int copy_file(const char *src, const char *dst)
{
	char buf[65536];
	ssize_t n = 0;
	int in = open(src, O_RDONLY), out = -1;
	if (in >= 0)
		out = open(dst, O_WRONLY | O_CREAT | O_EXCL, 0600);
	while (out >= 0 && (n = read(in, buf, sizeof buf)) > 0 && write(out, buf, n) == n)
		;
	if (in >= 0)
		close(in);
	if (out < 0 || close(out) != 0 || n != 0)
	{
		if (out >= 0)
			unlink(dst);
		return -1;
	}
	return 0;
}

static int move_to_trash(const char *path)
{
	char dir[4096], target[4352];
	const char *home = getenv("XDG_DATA_HOME"), *name = strrchr(path, '/');
	struct stat st;
	int i;
	if (home && *home)
		snprintf(dir, sizeof dir, "%s/Trash/files", home);
	else
		snprintf(dir, sizeof dir, "%s/.local/share/Trash/files", getenv("HOME") ? getenv("HOME") : "");
	if (lstat(path, &st) != 0 || make_dirs(dir) != 0)
		return -1;
	name = name ? name + 1 : path;
	/* A name already in the trash gets a suffix, so same-named duplicates don't clash. */
	snprintf(target, sizeof target, "%s/%s", dir, name);
	for (i = 2; lstat(target, &st) == 0; i++)
		snprintf(target, sizeof target, "%s/%s.%d", dir, name, i);
	if (rename(path, target) == 0)
		return 0;
	if (errno != EXDEV || copy_file(path, target) != 0)
		return -1;
	return unlink(path);
}

/* Returns 0 when every path in pFrom was handled, else non-zero. */
int SHFileOperation(SHFILEOPSTRUCT *op)
{
	const char *p;
	char path[4096];
	int result = 0;
	char *c;
	if (op->wFunc != FO_DELETE || op->pFrom == NULL)
		return 1;
	/* pFrom is a list of paths, each ended by '\0', the list by an empty entry. */
	for (p = op->pFrom; *p; p += strlen(p) + 1)
	{
		snprintf(path, sizeof path, "%s", p);
		for (c = path; *c; c++)
			if (*c == '\\')
				*c = '/';
		if ((op->fFlags & FOF_ALLOWUNDO ? move_to_trash(path) : unlink(path)) != 0)
			result = errno ? errno : 1;
	}
	return result;
}
