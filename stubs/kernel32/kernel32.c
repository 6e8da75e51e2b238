/* Stand-in for the Windows kernel32 calls the program makes (Mono finds it as libkernel32.so beside the
   assemblies; kernel32.targets builds it with gcc):
   GetPrivateProfileString and WritePrivateProfileString on INI files (section and key match without regard
   to case, the default when either is missing; a write replaces the key's value or adds the key, the section
   and the file as needed and keeps every other line), and SetThreadExecutionState.
   As on Windows, a run of backslashes in the file name counts as one ("C:\dir\\f.ini" is "C:\dir\f.ini");
   otherwise the name is taken as Mono passes it (a Windows path is a file name in the working folder). */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>
#include <stdint.h>

/* Where a section and a key stand in the file (byte offsets, -1 when missing). */
struct spot
{
    long sec, sec_end, sec_stop;    /* header line, end of its last non-blank line, next header */
    long key, key_end;              /* key line and its end (with the line break) */
    const char *val, *val_end;      /* the key's value, trimmed */
};

static char *winpath(const char *fn)
{
    char *out = malloc(strlen(fn) + 1), *o = out;
    for (; *fn; fn++)
        if (*fn != '\\' || o == out || o[-1] != '\\')
            *o++ = *fn;
    *o = 0;
    return out;
}

static char *load(const char *fn, long *len)
{
    FILE *f = fopen(fn, "rb");
    char *buf;
    *len = 0;
    if (f == NULL)
        return calloc(1, 1);
    fseek(f, 0, SEEK_END);
    *len = ftell(f);
    fseek(f, 0, SEEK_SET);
    buf = malloc(*len + 1);
    *len = (long)fread(buf, 1, *len, f);
    buf[*len] = 0;
    fclose(f);
    return buf;
}

static void trim(const char **s, const char **e)
{
    while (*s < *e && isspace((unsigned char)**s))
        (*s)++;
    while (*e > *s && isspace((unsigned char)(*e)[-1]))
        (*e)--;
}

static int same(const char *s, const char *e, const char *name)
{
    size_t n = strlen(name);
    return (size_t)(e - s) == n && strncasecmp(s, name, n) == 0;
}

static void find(const char *buf, long len, const char *section, const char *key, struct spot *p)
{
    long at = 0, next;
    int in = 0;
    p->sec = p->key = -1;
    p->sec_end = p->sec_stop = len;
    while (at < len)
    {
        const char *s = buf + at, *e, *nl = memchr(s, '\n', len - at);
        next = nl ? nl - buf + 1 : len;
        e = buf + next;
        trim(&s, &e);
        if (s < e && *s == '[')
        {
            const char *ns = s + 1, *ne = memchr(ns, ']', e - ns);
            if (in)
            {
                p->sec_stop = at;
                break;
            }
            if (ne != NULL)
            {
                trim(&ns, &ne);
                if (same(ns, ne, section))
                {
                    in = 1;
                    p->sec = at;
                    p->sec_end = next;
                }
            }
        }
        else if (in && s < e)
        {
            const char *ks = s, *ke = memchr(s, '=', e - s);
            p->sec_end = next;
            if (key != NULL && ke != NULL && p->key < 0)
            {
                p->val = ke + 1;
                p->val_end = e;
                trim(&ks, &ke);
                if (same(ks, ke, key))
                {
                    p->key = at;
                    p->key_end = next;
                    trim(&p->val, &p->val_end);
                }
            }
        }
        at = next;
    }
}

int GetPrivateProfileString(const char *app, const char *key, const char *def, char *out, int size, const char *fn)
{
    long len, n;
    char *name = winpath(fn), *buf = load(name, &len);
    struct spot p;
    const char *v = def != NULL ? def : "", *ve = v + strlen(v);

    if (app != NULL && key != NULL)
    {
        find(buf, len, app, key, &p);
        if (p.key >= 0)
        {
            v = p.val;
            ve = p.val_end;
        }
    }
    n = ve - v;
    if (n > size - 1)
        n = size - 1;
    if (n > 0)
        memcpy(out, v, n);
    if (size > 0)
        out[n] = 0;
    free(buf);
    free(name);
    return n > 0 ? (int)n : 0;
}

/* A null key drops the section, a null value drops the key. */
int64_t WritePrivateProfileString(const char *app, const char *key, const char *value, const char *fn)
{
    long len, cut, resume;
    char *name, *buf;
    struct spot p;
    FILE *f;

    if (app == NULL)
        return 0;
    name = winpath(fn);
    buf = load(name, &len);
    find(buf, len, app, key, &p);
    if (key == NULL)
    {
        cut = p.sec >= 0 ? p.sec : len;
        resume = p.sec >= 0 ? p.sec_stop : len;
    }
    else if (p.key >= 0)
    {
        cut = p.key;
        resume = p.key_end;
    }
    else
        cut = resume = p.sec >= 0 ? p.sec_end : len;

    f = fopen(name, "wb");
    free(name);
    if (f == NULL)
    {
        free(buf);
        return 0;
    }
    fwrite(buf, 1, cut, f);
    if (key != NULL && value != NULL)
    {
        if (cut > 0 && buf[cut - 1] != '\n')
            fputs("\r\n", f);
        if (p.sec < 0)
            fprintf(f, "[%s]\r\n", app);
        fprintf(f, "%s=%s\r\n", key, value);
    }
    fwrite(buf + resume, 1, len - resume, f);
    fclose(f);
    free(buf);
    return 1;
}

/* Returns the state before the call; ES_CONTINUOUS (0x80000000) makes the new flags the lasting state. */
uint32_t SetThreadExecutionState(uint32_t flags)
{
    static uint32_t state = 0x80000000u;
    uint32_t old = state;
    if (flags & 0x80000000u)
        state = flags;
    return old;
}
