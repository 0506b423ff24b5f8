/* Test helper: a program that runs until it is killed, whatever its arguments. */
#include <unistd.h>

int main(void)
{
    for (;;)
    {
        pause();
    }
}
