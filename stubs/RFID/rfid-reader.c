/*
 * Stand-in for the RFID card reader (the serial device that RFIDReader.VelsarelDigitalsReader
 * talks to). It opens a pseudo-terminal, links its device at the path given as first argument
 * (the terminal's RFIDPort) and answers the reader's commands the way the device does:
 *   "t\r"        reset          -> "0"
 *   "R100000\r"  read a card ID -> "1" when no card is there, else '0' and the card's 4 bytes,
 *                                  lowest byte first
 * A card is held to the reader by writing its ID (up to 8 hex digits) into the file <path>.card;
 * the next read returns it and the file is removed.
 * Build and start: stubs/RFID/rfid.sh.
 */
#define _GNU_SOURCE
#include <errno.h>
#include <fcntl.h>
#include <poll.h>
#include <signal.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <termios.h>
#include <unistd.h>

static const char *link_path;
static char card_path[4096];

static void on_signal(int sig)
{
    (void)sig;
    unlink(link_path);
    _exit(0);
}

/* Takes a card from <path>.card, if one is there: 1 and the ID in *id. */
static int take_card(unsigned long *id)
{
    char text[64];
    FILE *f = fopen(card_path, "r");
    if (f == NULL)
        return 0;
    size_t n = fread(text, 1, sizeof text - 1, f);
    fclose(f);
    unlink(card_path);
    text[n] = '\0';
    char *end;
    *id = strtoul(text, &end, 16);
    return end != text;
}

static void answer(int master, const char *command)
{
    if (strcmp(command, "t") == 0)
    {
        write(master, "0", 1);
    }
    else if (strcmp(command, "R100000") == 0)
    {
        unsigned long id;
        if (take_card(&id))
        {
            unsigned char reply[5] = { '0', id & 0xFF, (id >> 8) & 0xFF, (id >> 16) & 0xFF, (id >> 24) & 0xFF };
            write(master, reply, sizeof reply);
        }
        else
        {
            write(master, "1", 1);
        }
    }
}

int main(int argc, char **argv)
{
    if (argc != 2)
    {
        fprintf(stderr, "usage: %s <port path>\n", argv[0]);
        return 2;
    }
    link_path = argv[1];
    snprintf(card_path, sizeof card_path, "%s.card", link_path);

    int master = posix_openpt(O_RDWR | O_NOCTTY);
    if (master < 0 || grantpt(master) != 0 || unlockpt(master) != 0)
    {
        perror("pseudo-terminal");
        return 1;
    }
    const char *slave_name = ptsname(master);
    /* Held open so that the master stays usable while no program has the port open; raw, so
     * nothing written to the device is echoed back. */
    int slave = open(slave_name, O_RDWR | O_NOCTTY);
    struct termios tio;
    tcgetattr(slave, &tio);
    cfmakeraw(&tio);
    tcsetattr(slave, TCSANOW, &tio);

    unlink(link_path);
    if (symlink(slave_name, link_path) != 0)
    {
        perror(link_path);
        return 1;
    }
    signal(SIGTERM, on_signal);
    signal(SIGINT, on_signal);
    printf("RFID reader stand-in on %s (%s)\n", link_path, slave_name);
    fflush(stdout);

    char command[64];
    size_t length = 0;
    for (;;)
    {
        struct pollfd p = { master, POLLIN, 0 };
        if (poll(&p, 1, 1000) <= 0)
            continue;
        char c;
        if (read(master, &c, 1) != 1)
            continue;
        if (c == '\r' || c == '\n')
        {
            command[length] = '\0';
            if (length > 0)
                answer(master, command);
            length = 0;
        }
        else if (length < sizeof command - 1)
        {
            command[length++] = c;
        }
    }
}
