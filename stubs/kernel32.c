/* Stand-in for the Windows host's private-profile (ini file) functions that LL/Inifiles calls through
 * P/Invoke on "kernel32": GetPrivateProfileString and WritePrivateProfileString, for a section and a key;
 * a null key lists the section's keys (each ended by a null, the list by a second one) or, when writing, removes
 * the section; a null value removes the key. Built by the build into libkernel32.so beside the exe and the test exe. Sections and keys match without
 * regard to case, as on Windows; values are trimmed. */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

static char *trim(char *s)
{
    char *e;
    while (isspace((unsigned char)*s)) s++;
    e = s + strlen(s);
    while (e > s && isspace((unsigned char)e[-1])) *--e = 0;
    return s;
}

/* The file's lines; *count is set. NULL when the file can't be read. */
static char **read_lines(const char *path, int *count)
{
    FILE *f = fopen(path, "r");
    char buf[4096], **lines = NULL;
    int n = 0;
    *count = 0;
    if (!f) return NULL;
    while (fgets(buf, sizeof buf, f)) {
        buf[strcspn(buf, "\r\n")] = 0;
        lines = realloc(lines, (n + 1) * sizeof *lines);
        lines[n++] = strdup(buf);
    }
    fclose(f);
    *count = n;
    return lines;
}

static void free_lines(char **lines, int n)
{
    while (n > 0) free(lines[--n]);
    free(lines);
}

/* 1 when the line is "[section]". */
static int is_section(const char *line, const char *section)
{
    char tmp[4096], *t, *end;
    strncpy(tmp, line, sizeof tmp - 1);
    tmp[sizeof tmp - 1] = 0;
    t = trim(tmp);
    if (*t != '[' || !(end = strchr(t, ']'))) return 0;
    *end = 0;
    return section == NULL || strcasecmp(trim(t + 1), section) == 0;
}

/* The value of the line when it is "key=value", else NULL; value points into the line. */
static char *key_value(char *line, const char *key)
{
    char *eq = strchr(line, '='), *k;
    if (!eq || *trim(line) == ';') return NULL;
    *eq = 0;
    k = trim(line);
    if (strcasecmp(k, key) != 0) { *eq = '='; return NULL; }
    *eq = '=';
    return trim(eq + 1);
}

int GetPrivateProfileString(const char *section, const char *key, const char *def, char *ret, int size, const char *path)
{
    int n, i, in = 0;
    const char *value = def ? def : "";
    char **lines = read_lines(path, &n);
    if (size <= 0) return 0;
    if (key == NULL) {
        int len = 0;
        for (i = 0; lines && i < n; i++) {
            char *eq = strchr(lines[i], '='), *k;
            if (is_section(lines[i], NULL)) { in = is_section(lines[i], section); continue; }
            if (!in || !eq) continue;
            *eq = 0;
            k = trim(lines[i]);
            if (*k == ';' || len + (int)strlen(k) + 2 > size) continue;
            strcpy(ret + len, k);
            len += (int)strlen(k) + 1;
        }
        ret[len] = 0;
        free_lines(lines, n);
        return len;
    }
    for (i = 0; lines && i < n; i++) {
        char *v;
        if (is_section(lines[i], NULL)) { in = is_section(lines[i], section); continue; }
        if (in && (v = key_value(lines[i], key))) { value = v; break; }
    }
    strncpy(ret, value, size - 1);
    ret[size - 1] = 0;
    free_lines(lines, n);
    return (int)strlen(ret);
}

long WritePrivateProfileString(const char *section, const char *key, const char *value, const char *path)
{
    int n, i, in = 0, at = -1, end = -1;
    char **lines = read_lines(path, &n);
    FILE *f;
    for (i = 0; lines && i < n; i++) {
        if (is_section(lines[i], NULL)) {
            if (in) break;
            in = is_section(lines[i], section);
            if (in) { end = i + 1; at = key ? -1 : i; }
            continue;
        }
        if (in && key) {
            char copy[4096];
            strncpy(copy, lines[i], sizeof copy - 1);
            copy[sizeof copy - 1] = 0;
            if (*trim(copy)) end = i + 1;
            if (key_value(copy, key)) { at = i; break; }
        }
    }
    if (!(f = fopen(path, "w"))) { free_lines(lines, n); return 0; }
    for (i = 0; i < n; i++) {
        if (key == NULL && at >= 0 && i >= at && (i == at || !is_section(lines[i], NULL))) continue;
        if (key == NULL && at >= 0 && i > at) at = -1;
        if (i == at) { if (value) fprintf(f, "%s=%s\n", key, value); continue; }
        fprintf(f, "%s\n", lines[i]);
        if (at < 0 && i + 1 == end && key && value) fprintf(f, "%s=%s\n", key, value);
    }
    if (end < 0 && key && value) fprintf(f, "[%s]\n%s=%s\n", section, key, value);
    fclose(f);
    free_lines(lines, n);
    return 1;
}
