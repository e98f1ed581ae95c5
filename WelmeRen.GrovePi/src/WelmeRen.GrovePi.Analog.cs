/*
 * The other half of GrovePi: reads an analog pin over the handle that Init keeps. The board takes
 * the four command bytes at register 1 and answers with the command byte, the high byte and the
 * low byte of the 0..1023 reading.
 */
using WelmeRen.WiringPi;

namespace WelmeRen.GrovePi
{
    public static partial class GrovePi
    {
        /// <summary>
        /// Returns the board's reading of the pin, or -1 when a transfer fails.
        /// </summary>
        public static int AnalogRead(int pin)
        {
            byte[] command = { (byte)cmd_aRead, (byte)pin, 0, 0 };

            if (I2C.wiringPiI2CWriteBlockData(grovePiFD, 1, command, (byte)command.Length) < 0)
            {
                return -1;
            }

            byte[] answer = new byte[3];

            if (I2C.wiringPiI2CReadBlockData(grovePiFD, 1, answer, (byte)answer.Length) < 0)
            {
                return -1;
            }

            return answer[1] * 256 + answer[2];
        }
    }
}
