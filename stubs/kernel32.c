/* Stand-in for the Windows kernel32 SetThreadExecutionState, which Mono has not: it keeps the
 * flags it is given and returns the ones it held before. App.config maps kernel32.dll to it. */
static unsigned int state = 0x80000000u;

unsigned int SetThreadExecutionState(unsigned int flags)
{
    unsigned int previous = state;
    state = flags;
    return previous;
}
