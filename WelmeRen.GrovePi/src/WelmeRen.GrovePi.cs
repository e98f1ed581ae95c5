/*
 * Connects to a sensor board over I2C and turns its analog readings into temperatures. Init runs
 * WiringPi setup, opens the I2C device at address 0x04, stores the returned handle in grovePiFD,
 * and then sets Connected from IsConnected. IsConnected scans bus 1 with the i2cdetect tool. Any
 * failure along the way leaves Connected false.
 */
using System;
using System.Diagnostics;
using WelmeRen.WiringPi;

namespace WelmeRen.GrovePi
{
    public enum PinMode
    {
        Input,
        Output
    }

    public enum DigitalValue
    {
        Low,
        High
    }

    public static partial class GrovePi
    {
        public static bool Connected { get; private set; }

        static readonly int grovePiI2CAddress = 0x04;
        static readonly int cmd_dRead = 1;
        static readonly int cmd_dWrite = 2;
        static readonly int cmd_aRead = 3;
        static readonly int cmd_aWrite = 4;
        static readonly int cmd_pMode = 5;
        static readonly int cmd_uRead = 7;
        static readonly int cmd_firmVersion = 8;
        static readonly int cmd_acc_xyz = 20;
        static readonly int cmd_rtc_getTime = 30;

        /// <summary>
        /// Handle from wiringPiI2CSetup; assigned only when both setup calls succeed, otherwise it
        /// keeps its previous value, 0 at start.
        /// </summary>
        static int grovePiFD;

        public static void Init()
        {
            // Reset first so a failed or throwing re-run reports disconnected; the empty catch
            // below swallows every exception.
            Connected = false;

            try
            {
                int setupResult = WelmeRen.WiringPi.Init.WiringPiSetup();

                if (setupResult == -1)
                {
                    Console.WriteLine("WiringPi init failed!");
                    return;
                }

                setupResult = I2C.wiringPiI2CSetup(grovePiI2CAddress);

                if (setupResult == -1)
                {
                    Console.WriteLine("I2C init failed!");
                    return;
                }

                grovePiFD = setupResult;

                Connected = IsConnected();
            }

            catch (Exception)
            {

            }
        }

        public static bool IsConnected()
        {
            try
            {
                ProcessStartInfo psi = new ProcessStartInfo();

                psi.FileName = "i2cdetect";
                psi.Arguments = "-y 1";
                psi.RedirectStandardOutput = true;
                psi.UseShellExecute = false;
                psi.CreateNoWindow = true;

                using Process process = new Process();
                process.StartInfo = psi;
                process.Start();

                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();

                // Matches "04" anywhere in the tool's text, not only in the address cell.
                return output.Contains("04");
            }

            catch
            {
                return false;
            }
        }

        public static float TempRead(int port)
        {
            int sensorValue = GrovePi.AnalogRead(port);
            // Example: a reading of 512 gives (1023-512)*10000/512 ≈ 9980; a reading of 0 gives
            // infinity, and the result becomes -273.15.
            float resistance = (float)(1023 - sensorValue) * 10000 / sensorValue;

            // With 9980, ln(0.998) ≈ -0.00196, divided by 3975 and added to 1/298.15 gives
            // 0.0033535, whose inverse 298.19 minus 273.15 is about 25.0.
            float temperature = (float)(1 / (Math.Log(resistance / 10000) / 3975 + 1 / 298.15) - 273.15);

            return temperature;
        }
    }
}
