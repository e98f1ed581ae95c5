/*
 * Stand-in for the native WiringPi library (libwiringPi.so), for machines with no Raspberry Pi.
 * It holds only the functions that WelmeRen.WiringPi declares and simulates I2C bus 1 holding
 * the devices whose hex addresses are listed in STUB_I2C_DEVICES (e.g. "04"); with the variable
 * unset there is no bus. A device at 04 answers like a GrovePi board: after the analog-read
 * command (3) for pin N is written, a read returns that command byte and the value of
 * STUB_GROVEPI_A<N> (0..1023) as high and low byte. A transfer to an address not listed fails.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

/* A handle is FIRST_FD plus the 7-bit address it was set up for. */
#define FIRST_FD 3
#define ADDRESSES 128

/* What each device answers to the next read. */
static uint8_t deviceAnswer[ADDRESSES][3];

static int deviceListed(int address)
{
    const char *list = getenv("STUB_I2C_DEVICES");
    char *end;

    while (list != NULL && *list != '\0')
    {
        long listed = strtol(list, &end, 16);

        if (end == list)
        {
            list++;
            continue;
        }
        if (listed == address)
        {
            return 1;
        }
        list = end;
    }
    return 0;
}

/* Address of the handle fd when its device is on the bus, else -1. */
static int addressOf(int fd)
{
    int address = fd - FIRST_FD;

    if (address < 0 || address >= ADDRESSES || !deviceListed(address))
    {
        return -1;
    }
    return address;
}

int wiringPiSetup(void)
{
    return 0;
}

int wiringPiI2CSetup(const int devId)
{
    if (getenv("STUB_I2C_DEVICES") == NULL || devId < 0 || devId >= ADDRESSES)
    {
        return -1;
    }
    return FIRST_FD + devId;
}

int wiringPiI2CWriteBlockData(int fd, int reg, const uint8_t *values, uint8_t size)
{
    int address = addressOf(fd);
    char name[32];
    const char *value;
    long reading = 0;

    if (address < 0)
    {
        return -1;
    }
    if (address == 0x04 && reg == 1 && size >= 2 && values[0] == 3)
    {
        snprintf(name, sizeof name, "STUB_GROVEPI_A%d", values[1]);
        value = getenv(name);
        if (value != NULL)
        {
            reading = strtol(value, NULL, 10);
        }
        deviceAnswer[address][0] = values[0];
        deviceAnswer[address][1] = (uint8_t)(reading / 256);
        deviceAnswer[address][2] = (uint8_t)(reading % 256);
    }
    return 0;
}

int wiringPiI2CReadBlockData(int fd, int reg, uint8_t *values, uint8_t size)
{
    int address = addressOf(fd);

    if (address < 0)
    {
        return -1;
    }
    memset(values, 0, size);
    memcpy(values, deviceAnswer[address], size < 3 ? size : 3);
    return size;
}
