/*
 * Thin P/Invoke wrapper over the native WiringPi library (libwiringPi.so), holding only the calls
 * that GrovePi makes. The names of the I2C calls are the native ones.
 */
using System.Runtime.InteropServices;

namespace WelmeRen.WiringPi
{
    public static class Init
    {
        [DllImport("wiringPi", EntryPoint = "wiringPiSetup")]
        public static extern int WiringPiSetup();
    }

    public static class I2C
    {
        [DllImport("wiringPi")]
        public static extern int wiringPiI2CSetup(int devId);

        [DllImport("wiringPi")]
        public static extern int wiringPiI2CWriteBlockData(int fd, int reg, byte[] values, byte size);

        [DllImport("wiringPi")]
        public static extern int wiringPiI2CReadBlockData(int fd, int reg, [Out] byte[] values, byte size);
    }
}
