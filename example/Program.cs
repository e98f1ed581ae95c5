/*
 * Example start: logs the Util version, connects to the GrovePi board and logs the temperature of
 * each port given on the command line.
 */
using WelmeRen.GrovePi;
using WelmeRen.Util;

Logger.Info("WelmeRen.Util version {0}", typeof(Logger).Assembly.GetName().Version);

GrovePi.Init();

if (!GrovePi.Connected)
{
    Logger.Error("GrovePi not connected");
    return 1;
}

Logger.Info("GrovePi connected");

foreach (string port in args)
{
    Logger.Info("Temperature on port {0}: {1:F1} C", port, GrovePi.TempRead(int.Parse(port)));
}

return 0;
