/* Stand-in for the one Windows user32 function the programs call at start that Mono's user32
 * (libMonoSupportW) lacks: RegisterWindowMessage (Melrevio.Common.WindowsMessager, read by the
 * main windows' WndProc). It is no part of the product. As on Windows, a message name (compared
 * without case) is given a number from 0xC000 on, the same number each time it is asked again;
 * 0 when the table is full. Built by the Gate's project with gcc into libuser32-standin.so;
 * Melrevio.Common.dll.config beside it sends only this function here. */
#include <pthread.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

#define MAX_NAMES (0x10000 - 0xC000)
static char *names[MAX_NAMES];
static int count;
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

int RegisterWindowMessage(const char *name)
{
    int id = 0, i;
    if (name == NULL || *name == '\0') return 0;
    pthread_mutex_lock(&lock);
    for (i = 0; i < count && id == 0; i++)
        if (strcasecmp(names[i], name) == 0) id = 0xC000 + i;
    if (id == 0 && count < MAX_NAMES && (names[count] = strdup(name)) != NULL)
        id = 0xC000 + count++;
    pthread_mutex_unlock(&lock);
    return id;
}
