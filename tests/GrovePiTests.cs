/*
 * Exercises GrovePi through the native library it loads and the programs it starts, steered only
 * by environment variables. GrovePi keeps its connection state statically and variables persist
 * between tests, so every test sets STUB_I2C_DEVICES itself before calling Init again.
 */
using System;
using System.Runtime.InteropServices;
using Xunit;

namespace WelmeRen.Tests
{
    using GrovePi = WelmeRen.GrovePi.GrovePi;

    /// <summary>
    /// Runs against the stand-ins in stubs/, found on LD_LIBRARY_PATH and PATH.
    /// </summary>
    public class GrovePiTests
    {
        [DllImport("libc")]
        static extern int setenv(string name, string value, int overwrite);

        [DllImport("libc")]
        static extern int unsetenv(string name);

        /// <summary>
        /// Sets a variable for the native stand-in and for child processes alike; null removes it.
        /// </summary>
        static void SetStub(string name, string value)
        {
            // On .NET for Unix this updates only the runtime's own copy, which child processes
            // receive, while native code reading the process environment sees only what setenv and
            // unsetenv change, so both are set.
            Environment.SetEnvironmentVariable(name, value);
            if (value == null)
            {
                unsetenv(name);
            }
            else
            {
                setenv(name, value, 1);
            }
        }

        [Fact]
        public void InitConnectsToBoardAtAddress4()
        {
            SetStub("STUB_I2C_DEVICES", "04");
            GrovePi.Init();

            Assert.True(GrovePi.Connected);
        }

        [Fact]
        public void InitWithoutBoardOrBusIsNotConnected()
        {
            using (var console = new ConsoleCapture())
            {
                SetStub("STUB_I2C_DEVICES", "05");
                // With another address answering there is a bus but no board: Init prints nothing,
                // and AnalogRead returns -1 because a transfer fails.
                GrovePi.Init();
                Assert.False(GrovePi.Connected);
                Assert.Equal(-1, GrovePi.AnalogRead(0));
                Assert.Empty(console.Lines);

                // Removing the variable leaves no bus, so Init writes exactly one line; EndsWith
                // skips the colour prefix added by ConsoleCapture.
                SetStub("STUB_I2C_DEVICES", null);
                GrovePi.Init();
                Assert.False(GrovePi.Connected);
                Assert.EndsWith("|I2C init failed!", Assert.Single(console.Lines));
            }
        }

        [Fact]
        public void IsConnectedIsFalseWhenScanCannotRun()
        {
            string path = Environment.GetEnvironmentVariable("PATH");
            SetStub("STUB_I2C_DEVICES", "04");
            // Only the managed PATH changes; the finally block restores it for later tests.
            Environment.SetEnvironmentVariable("PATH", "/nonexistent");
            try
            {
                Assert.False(GrovePi.IsConnected());
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
            }
        }

        [Fact]
        public void AnalogReadReturnsThePinsValue()
        {
            SetStub("STUB_I2C_DEVICES", "04");
            SetStub("STUB_GROVEPI_A1", "1000");
            SetStub("STUB_GROVEPI_A2", "7");
            GrovePi.Init();

            // AnalogRead rebuilds the value as high byte times 256 plus low byte, so 1000 must
            // come back as 3 and 232 (768 + 232).
            Assert.Equal(1000, GrovePi.AnalogRead(1));
            Assert.Equal(7, GrovePi.AnalogRead(2));
        }

        [Fact]
        public void TempReadTurnsReadingIntoCelsius()
        {
            SetStub("STUB_I2C_DEVICES", "04");
            SetStub("STUB_GROVEPI_A3", "512");
            SetStub("STUB_GROVEPI_A4", "0");
            GrovePi.Init();

            // The last argument counts decimal places: 512 must give 25.0 to one place, and 0 must
            // give -273.15 to two.
            Assert.Equal(25.0, GrovePi.TempRead(3), 1);
            Assert.Equal(-273.15, GrovePi.TempRead(4), 2);
        }
    }
}
