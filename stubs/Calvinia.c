/* Stand-in for Calvinia.exe, the application the launcher starts and the watchdog watches.
   It stays up for the seconds given as its first argument (60 without one), then exits. */
#include <stdlib.h>
#include <unistd.h>

int main(int argc, char **argv) {
    sleep(argc > 1 ? atoi(argv[1]) : 60);
    return 0;
}
