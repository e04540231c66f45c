/* Stand-in for ArhLib64.dll, the native archiver that 024's ArhHelper calls (ExecuteCommand); it is
 * no part of the product. It does the command lines the programs send, on archives in the layout of
 * 005's ArhFile: a ZIP whose entries are the files (names relative to the archive root, '/' between
 * folders) plus an entry ".arhversion" holding the version name; no password is kept (as ArhFile).
 *   [-n] <archive> (-x | -xt <dir>) [-p [password]]          unpack into the current folder / <dir>
 *   [-n] <archive> [-v <version>] [-p [password]] [-w <dir>] -f <file or folder>...
 *                                                           pack (names relative to <dir>, else the
 *                                                           current folder; "." packs all of it)
 * The line comes as ArhHelper.Crypt leaves it (characters below 128 XOR-ed with its pattern), in
 * the bytes of Encoding.Default (UTF-8 under Mono), len characters long.
 * Returns 0 when done, 1 for a line it does not take, 2 when the archive can't be opened or written,
 * 3 when a file can't be read or written. Built by 024's project with gcc against libzip into
 * libArhLib64.so, the name Mono tries for "ArhLib64.dll". */
#include <dirent.h>
#include <errno.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <utime.h>
#include <zip.h>

#define VERSION_ENTRY ".arhversion"
#define MAX_ARGS 256

static const char pattern[] = "b6RZtyGP7VU6bKbUPhxpKwqyZcpFilcJgeFyYd1ODVBAAHScIXyEtMchQDGt8OaouzOYE7fldDE3ASj2vRTczVxinieoqbX1u4WBFqPAwP5GatOX3uxzsgYAwlEpREkxA5GsX7Ln0tAA99H2Fpgvws3KRCJSkwNkLBNK8kOv31eVBSpGnfsupMheispTjLFPBkpAn07ZL9WP6OXkl56z4gthjeQFkQamD1ne5zR8LVjv5cHq05qP0IlugTLRSZ6wZDyxSD8Jh9VtiScxCgtH09BtEAdn5LC0zn7rcYDhrt4gVKgUaolHf8wYG0VEEpEoxqbCjnJVL620gXvrZkPlPflb0UOaO6oxk6HkQR2HJ4w9ZnhZ4e38oUr5kEIIN5eBAkKLE13P2gzqT4s8P0jmLyEDj0iMRQGUli5uZhv9jt7QiYqd0Ofrl10ppJx03rsI4LdVxW3ORaAksflaHNLGIdv9eKTMqcAv8mSERuRlgiveqAF";

/* Undoes Crypt on len characters (characters of 128 and above pass as they are). */
static char *decode(int len, const unsigned char *in)
{
    size_t n = 0, plen = sizeof pattern - 1;
    char *out = malloc(len * 4 + 1);
    int i;
    if (out == NULL) return NULL;
    for (i = 0; i < len; i++) {
        if (in[n] < 0x80) {
            out[n] = (char)(in[n] ^ pattern[i % plen]);
            n++;
        } else {
            do { out[n] = (char)in[n]; n++; } while ((in[n] & 0xC0) == 0x80);
        }
    }
    out[n] = '\0';
    return out;
}

/* Splits on blanks; double quotes group and go; blanks at a token's ends go ("dir " -> "dir"). */
static int split(char *s, char **argv)
{
    int argc = 0;
    while (*s && argc < MAX_ARGS) {
        char *t, *end;
        while (*s == ' ' || *s == '\t') s++;
        if (!*s) break;
        t = end = s;
        while (*s && *s != ' ' && *s != '\t') {
            if (*s == '"') {
                for (s++; *s && *s != '"'; s++) *end++ = *s;
                if (*s) s++;
            } else
                *end++ = *s++;
        }
        if (*s) s++;
        *end = '\0';
        while (*t == ' ') t++;
        while (end > t && end[-1] == ' ') *--end = '\0';
        argv[argc++] = t;
    }
    return argc;
}

static void make_dirs(const char *path)
{
    char buf[4096];
    char *p;
    snprintf(buf, sizeof buf, "%s", path);
    for (p = buf + 1; *p; p++)
        if (*p == '/') { *p = '\0'; mkdir(buf, 0777); *p = '/'; }
    mkdir(buf, 0777);
}

static int unpack(const char *archive, const char *dir)
{
    int err, rc = 0;
    zip_int64_t i, count;
    zip_t *za = zip_open(archive, ZIP_RDONLY, &err);
    if (za == NULL) return 2;
    if (*dir) make_dirs(dir);
    count = zip_get_num_entries(za, 0);
    for (i = 0; i < count && rc == 0; i++) {
        zip_stat_t st;
        zip_file_t *zf;
        FILE *out;
        char path[4096], buf[65536], *slash;
        zip_int64_t got;
        size_t nlen;
        if (zip_stat_index(za, i, 0, &st) != 0) { rc = 2; break; }
        nlen = strlen(st.name);
        /* the version entry, folder entries and names that would land outside the folder are skipped */
        if (strcmp(st.name, VERSION_ENTRY) == 0 || nlen == 0 || st.name[nlen - 1] == '/' || st.name[0] == '/'
            || strcmp(st.name, "..") == 0 || strncmp(st.name, "../", 3) == 0 || strstr(st.name, "/../") != NULL)
            continue;
        snprintf(path, sizeof path, "%s%s%s", dir, *dir ? "/" : "", st.name);
        if ((slash = strrchr(path, '/')) != NULL) { *slash = '\0'; make_dirs(path); *slash = '/'; }
        if ((zf = zip_fopen_index(za, i, 0)) == NULL) { rc = 2; break; }
        if ((out = fopen(path, "wb")) == NULL) rc = 3;
        while (rc == 0 && (got = zip_fread(zf, buf, sizeof buf)) > 0)
            if (fwrite(buf, 1, (size_t)got, out) != (size_t)got) rc = 3;
        if (rc == 0 && got < 0) rc = 2;
        zip_fclose(zf);
        if (out != NULL && fclose(out) != 0 && rc == 0) rc = 3;
        if (rc == 0 && (st.valid & ZIP_STAT_MTIME)) {
            struct utimbuf times = { st.mtime, st.mtime };
            utime(path, &times);
        }
    }
    zip_discard(za);
    return rc;
}

struct pack_state {
    zip_t *za;
    dev_t skip_dev;
    ino_t skip_ino;
};

/* Adds the file or folder base/rel under the name rel. */
static int add(struct pack_state *ps, const char *base, const char *rel)
{
    char path[4096];
    struct stat st;
    while (rel[0] == '.' && rel[1] == '/') rel += 2;
    if (strcmp(rel, ".") == 0) rel = "";
    if (rel[0] == '/' || !*base) snprintf(path, sizeof path, "%s", *rel ? rel : ".");
    else snprintf(path, sizeof path, "%s%s%s", base, *rel ? "/" : "", rel);
    if (stat(path, &st) != 0) return 3;
    if (S_ISDIR(st.st_mode)) {
        DIR *d = opendir(path);
        struct dirent *e;
        int rc = 0;
        if (d == NULL) return 3;
        while (rc == 0 && (e = readdir(d)) != NULL) {
            char child[4096];
            if (strcmp(e->d_name, ".") == 0 || strcmp(e->d_name, "..") == 0) continue;
            snprintf(child, sizeof child, "%s%s%s", rel, *rel ? "/" : "", e->d_name);
            rc = add(ps, base, child);
        }
        closedir(d);
        return rc;
    }
    if (st.st_dev == ps->skip_dev && st.st_ino == ps->skip_ino) return 0;
    {
        /* a full name is kept under its own file name */
        const char *name = rel[0] == '/' ? strrchr(rel, '/') + 1 : rel;
        zip_source_t *src = zip_source_file(ps->za, path, 0, -1);
        if (src == NULL) return 3;
        if (zip_file_add(ps->za, name, src, ZIP_FL_OVERWRITE | ZIP_FL_ENC_UTF_8) < 0) { zip_source_free(src); return 3; }
    }
    return 0;
}

static int pack(const char *archive, const char *version, const char *base, char **files, int nfiles)
{
    struct pack_state ps = { NULL, 0, 0 };
    struct stat st;
    int err, i, rc = 0;
    if (stat(archive, &st) == 0) { ps.skip_dev = st.st_dev; ps.skip_ino = st.st_ino; }
    if ((ps.za = zip_open(archive, ZIP_CREATE, &err)) == NULL) return 2;
    if (version != NULL || zip_name_locate(ps.za, VERSION_ENTRY, 0) < 0) {
        const char *text = version != NULL ? version : "None";
        zip_source_t *src = zip_source_buffer(ps.za, text, strlen(text), 0);
        if (src == NULL || zip_file_add(ps.za, VERSION_ENTRY, src, ZIP_FL_OVERWRITE) < 0) rc = 2;
    }
    for (i = 0; i < nfiles && rc == 0; i++)
        rc = add(&ps, base, files[i]);
    if (rc != 0) { zip_discard(ps.za); return rc; }
    if (zip_close(ps.za) != 0) { zip_discard(ps.za); return 2; }
    return 0;
}

int ExecuteCommand(int len, const char *wideString)
{
    char *line, *argv[MAX_ARGS];
    const char *archive = NULL, *dir = NULL, *version = NULL, *base = "";
    int argc, i, rc, extract = 0, first_file = -1;
    if (wideString == NULL || len <= 0 || (line = decode(len, (const unsigned char *)wideString)) == NULL) return 1;
    argc = split(line, argv);
    for (i = 0; i < argc && first_file < 0; i++) {
        if (strcmp(argv[i], "-n") == 0) continue;
        else if (strcmp(argv[i], "-x") == 0) extract = 1;
        else if (strcmp(argv[i], "-xt") == 0 && i + 1 < argc) { extract = 1; dir = argv[++i]; }
        else if (strcmp(argv[i], "-p") == 0) { if (i + 1 < argc && argv[i + 1][0] != '-') i++; }
        else if (strcmp(argv[i], "-v") == 0 && i + 1 < argc) version = argv[++i];
        else if (strcmp(argv[i], "-w") == 0 && i + 1 < argc) base = argv[++i];
        else if (strcmp(argv[i], "-f") == 0) first_file = i + 1;
        else if (argv[i][0] != '-' && archive == NULL) archive = argv[i];
        else { free(line); return 1; }
    }
    if (archive == NULL || extract == (first_file >= 0) || (first_file >= 0 && first_file >= argc))
        rc = 1;
    else if (extract)
        rc = unpack(archive, dir != NULL ? dir : "");
    else
        rc = pack(archive, version, base, argv + first_file, argc - first_file);
    free(line);
    return rc;
}
