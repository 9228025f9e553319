/* Stand-in for user32.dll on Linux: Mono loads this libuser32.so for the
 * [DllImport("user32.dll")] in Perfect.Utils.System2.SystemMetricHelper. SystemParametersInfo
 * keeps the NONCLIENTMETRICS block that SPI_SETNONCLIENTMETRICS hands it and copies it back on
 * SPI_GETNONCLIENTMETRICS. With SPIF_UPDATEINIFILE the block is also saved to a file in the
 * user's home, where a later process reads it back, as Windows keeps it in the user profile. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define SPI_GETNONCLIENTMETRICS 41
#define SPI_SETNONCLIENTMETRICS 42
#define SPIF_UPDATEINIFILE 1

static unsigned char *stored;
static int stored_size;

static void profile_path(char *path, size_t size)
{
    const char *home = getenv("HOME");
    snprintf(path, size, "%s/.nonclientmetrics", home != NULL ? home : ".");
}

static void load_profile(void)
{
    char path[4096];
    FILE *file;
    long size;

    profile_path(path, sizeof path);
    file = fopen(path, "rb");
    if (file == NULL)
        return;
    if (fseek(file, 0, SEEK_END) == 0 && (size = ftell(file)) > 0 && fseek(file, 0, SEEK_SET) == 0) {
        stored = malloc(size);
        if (stored != NULL && fread(stored, 1, size, file) == (size_t)size)
            stored_size = (int)size;
        else {
            free(stored);
            stored = NULL;
        }
    }
    fclose(file);
}

static void save_profile(void)
{
    char path[4096];
    FILE *file;

    profile_path(path, sizeof path);
    file = fopen(path, "wb");
    if (file == NULL)
        return;
    fwrite(stored, 1, stored_size, file);
    fclose(file);
}

int SystemParametersInfo(unsigned int action, unsigned int param, void *block, unsigned int update)
{
    int size;

    (void)param;
    if (block == NULL)
        return 0;
    memcpy(&size, block, sizeof size);
    if (size < (int)sizeof size)
        return 0;
    if (action == SPI_GETNONCLIENTMETRICS) {
        if (stored == NULL)
            load_profile();
        if (stored != NULL)
            memcpy(block, stored, size < stored_size ? size : stored_size);
        return 1;
    }
    if (action == SPI_SETNONCLIENTMETRICS) {
        unsigned char *copy = malloc(size);
        if (copy == NULL)
            return 0;
        memcpy(copy, block, size);
        free(stored);
        stored = copy;
        stored_size = size;
        if (update & SPIF_UPDATEINIFILE)
            save_profile();
        return 1;
    }
    return 0;
}

int SystemParametersInfoA(unsigned int action, unsigned int param, void *block, unsigned int update)
{
    return SystemParametersInfo(action, param, block, update);
}

int SystemParametersInfoW(unsigned int action, unsigned int param, void *block, unsigned int update)
{
    return SystemParametersInfo(action, param, block, update);
}
