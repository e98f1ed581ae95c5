/*
 * Checks Logger's console output, the prefix and colour of each level, listener delivery and the
 * Util version. ConsoleCapture replaces Console.Out for the span of a using block and restores it
 * on disposal.
 */
using System;
using System.Collections.Generic;
using System.IO;
using WelmeRen.Util;
using Xunit;

// Logger and GrovePi are static and share the console and the environment.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WelmeRen.Tests
{
    /// <summary>
    /// Captures console lines with the colour set when each was written.
    /// </summary>
    public class ConsoleCapture : StringWriter
    {
        public readonly List<string> Lines = new List<string>();
        /// <summary>
        /// The field initializer runs before the constructor body, so this holds the previous
        /// writer, not the capture itself.
        /// </summary>
        readonly TextWriter original = Console.Out;

        public ConsoleCapture()
        {
            Console.SetOut(this);
        }

        public override void WriteLine(string value)
        {
            // The colour is read at write time, so each line records whatever colour Logger set
            // for it; only WriteLine(string) calls reach Lines.
            Lines.Add(Console.ForegroundColor + "|" + value);
        }

        protected override void Dispose(bool disposing)
        {
            Console.SetOut(original);
            base.Dispose(disposing);
        }
    }

    public class LoggerTests
    {
        [Fact]
        public void WritesPrefixedFormattedLineInLevelColour()
        {
            using (var console = new ConsoleCapture())
            {
                Logger.Warn("x {0} {1}", 5, "y");
                // Without arguments the braces come through unchanged, and a non-string message
                // such as 42 is written as its text.
                Logger.Info("as {is}");
                Logger.Error(42);

                Assert.Equal(new[] { "DarkYellow|WARN : x 5 y", "Gray|INFO : as {is}", "DarkRed|ERROR: 42" }, console.Lines);
            }
        }

        [Fact]
        public void EveryLevelHasItsPrefixAndColour()
        {
            using (var console = new ConsoleCapture())
            {
                Logger.Debug("{0}", 1);
                Logger.Info("{0}", 2);
                Logger.Warn("{0}", 3);
                Logger.Error("{0}", 4);
                Logger.Fatal("{0}", 5);

                Assert.Equal(new[] { "DarkGreen|DEBUG: 1", "Gray|INFO : 2", "DarkYellow|WARN : 3", "DarkRed|ERROR: 4", "Red|FATAL: 5" },
                    console.Lines);
            }
        }

        [Fact]
        public void ListenerGetsRawMessageUntilRemoved()
        {
            var heard = new List<string>();
            // The fallback to an empty array covers a call with null args; the capture below only
            // keeps the Fatal lines off the console.
            Logger.LogDelegate listener = (level, msg, args) => heard.Add(level + "|" + msg + "|" + string.Join(",", args ?? new object[0]));

            using (new ConsoleCapture())
            {
                Logger.LogEvent += listener;
                Logger.Fatal("a {0} {1} {2} {3}", 1, 2, 3, 4);
                Logger.LogEvent -= listener;
                Logger.Fatal("gone");
            }

            // The listener gets the level name, the message before formatting and the raw
            // arguments, and hears nothing after removal.
            Assert.Equal(new[] { "FATAL|a {0} {1} {2} {3}|1,2,3,4" }, heard);
        }

        [Fact]
        public void UtilVersionComesFromRevisionClass()
        {
            Assert.Equal(new Version(3, 2, 1, 1393), typeof(Logger).Assembly.GetName().Version);
        }
    }
}
