/* Stand-in for Windows' kernel32.dll on machines without Windows (Mono maps kernel32.dll to
 * libkernel32.so through App.config). It keeps one clock per process: the machine's clock plus
 * the offset that the last SetSystemTime set. It never changes the machine's clock.
 * Build: gcc -shared -fPIC -o libkernel32.so kernel32.c */
#include <sys/time.h>
#include <time.h>

typedef struct {
    unsigned short wYear, wMonth, wDayOfWeek, wDay, wHour, wMinute, wSecond, wMilliseconds;
} SYSTEMTIME;

static long long offset_ms = 0;

static long long now_ms(void)
{
    struct timeval tv;
    gettimeofday(&tv, 0);
    return (long long)tv.tv_sec * 1000 + tv.tv_usec / 1000 + offset_ms;
}

static void fill(SYSTEMTIME *st, int local)
{
    long long ms = now_ms();
    time_t sec = (time_t)(ms / 1000);
    struct tm tm;
    if (local)
        localtime_r(&sec, &tm);
    else
        gmtime_r(&sec, &tm);
    st->wYear = tm.tm_year + 1900;
    st->wMonth = tm.tm_mon + 1;
    st->wDayOfWeek = tm.tm_wday;
    st->wDay = tm.tm_mday;
    st->wHour = tm.tm_hour;
    st->wMinute = tm.tm_min;
    st->wSecond = tm.tm_sec;
    st->wMilliseconds = ms % 1000;
}

void GetLocalTime(SYSTEMTIME *st) { fill(st, 1); }

void GetSystemTime(SYSTEMTIME *st) { fill(st, 0); }

/* UTC time; returns nonzero on success, as the Windows call does */
int SetSystemTime(const SYSTEMTIME *st)
{
    struct tm tm = {0};
    tm.tm_year = st->wYear - 1900;
    tm.tm_mon = st->wMonth - 1;
    tm.tm_mday = st->wDay;
    tm.tm_hour = st->wHour;
    tm.tm_min = st->wMinute;
    tm.tm_sec = st->wSecond;
    long long wanted = (long long)timegm(&tm) * 1000 + st->wMilliseconds;
    offset_ms += wanted - now_ms();
    return 1;
}
