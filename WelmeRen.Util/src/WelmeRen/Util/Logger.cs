/*
 * Formats leveled messages and sends each one to the console and the debugger output, then to
 * every listener subscribed to LogEvent. Each public Debug, Info, Warn, Error and Fatal overload
 * packs its arguments into an array, or passes null when there are none, and hands them to
 * WriteLine. WriteLine picks a colour and a prefix from the level, writes through ConsoleWriteLog,
 * and then raises the event. All state is static and shared process-wide, so a listener added
 * anywhere sees messages from every caller.
 */
using System;
using System.Diagnostics;
using System.Resources;
using System.Runtime.CompilerServices;

namespace WelmeRen.Util
{
  /// <summary>
  /// Class which centralizes all the log mechanisms.
  /// </summary>
  public class Logger
  {
    // Warning CA2104 : Microsoft.Design
    // This is not a problem because all subscribers are in the same assembly 
    // and will be completely controlled by the developer :
    // A signature using the EventHandler and EventHandler<T> delegates 
    // is not required for this event.
    #region "LogDelegate"
    public delegate void LogDelegate( LogLevel level, string msg, object[] args );

    /// <summary>
    /// Both accessors are synchronized, and because they are static they lock on the Logger type,
    /// so concurrent subscribe and unsubscribe calls cannot lose each other's handlers.
    /// </summary>
    public static event LogDelegate LogEvent
    {
      [MethodImplAttribute(MethodImplOptions.Synchronized)]
      add { LocalLogEvent += value; }
      [MethodImplAttribute( MethodImplOptions.Synchronized )]
      remove { LocalLogEvent -= value; }
    }
    /// <summary>
    /// Backing multicast delegate for LogEvent, which stays null while nobody is subscribed.
    /// </summary>
    static LogDelegate LocalLogEvent;

    /// <summary>
    /// Type of log (based in logging level)
    /// </summary>
    public enum LogLevel
    {
      DEBUG, INFO, WARN, ERROR, FATAL
    }

    /// <summary>
    /// Console output comes before the listeners, so if a listener throws, the message is already
    /// written and the exception reaches the caller of the public method. Listeners get the raw
    /// text without the prefix, plus the unformatted arguments. For example, Warn("x {0}", 5)
    /// prints "WARN : x 5" in dark yellow but passes "x {0}" and {5} on.
    /// </summary>
    private static void WriteLine( LogLevel level, string msg, object[] args )
    {
      ConsoleWriteLog( LevelColor( level ), MsgTypeLog( level ) + msg, args );
      LocalLogEvent?.Invoke( level, msg, args );
    }
    /// <summary>
    /// When args is null the text is written as is, so braces in it are not read as placeholders.
    /// Otherwise string.Format expands them, and it throws FormatException if a placeholder index
    /// has no matching argument. The same line goes to standard output and to Debug output, which
    /// only appears when this assembly is built with DEBUG defined.
    /// </summary>
    private static void ConsoleWriteLog( ConsoleColor color, string msg, object[] args )
    {
      try
      {
        // Setting the colour may throw in some hosting environments, so any failure is swallowed
        // and the text is still written.
        Console.ForegroundColor = color;
      }
      catch( System.Exception ) { }
      if( args == null )
      {
        System.Console.Out.WriteLine(msg);
        System.Diagnostics.Debug.WriteLine(msg);
      }
      else
      {
        System.Console.Out.WriteLine( string.Format( msg, args ) );
        System.Diagnostics.Debug.WriteLine( string.Format( msg, args ) );
      }
      try
      {
        // Resets to gray after each message rather than restoring the earlier colour, so later
        // plain console output also appears gray.
        Console.ForegroundColor = ConsoleColor.Gray;
      }
      catch( System.Exception ) { }
    }
    private static ConsoleColor LevelColor( LogLevel level )
    {
      switch( level )
      {
        case LogLevel.DEBUG: return ConsoleColor.DarkGreen;
        case LogLevel.INFO: return ConsoleColor.Gray;
        case LogLevel.WARN: return ConsoleColor.DarkYellow;
        case LogLevel.ERROR: return ConsoleColor.DarkRed;
        case LogLevel.FATAL: return ConsoleColor.Red;
        default: new System.Exception( "Incredible Logging level value!" );
                    return ConsoleColor.Gray;
      }
    }
    /// <summary>
    /// Every prefix is seven characters, "INFO : " and "WARN : " included, so message text lines up
    /// across levels.
    /// </summary>
    private static string MsgTypeLog( LogLevel level )
    {
      switch( level )
      {
        case LogLevel.DEBUG: return "DEBUG: ";
        case LogLevel.INFO: return "INFO : ";
        case LogLevel.WARN: return "WARN : ";
        case LogLevel.ERROR: return "ERROR: ";
        case LogLevel.FATAL: return "FATAL: ";
        default: new System.Exception( "Incredible Logging level value!" );
                    return null;
      }
    }
    #endregion

    #region Debug
    /// <summary>
    /// The object overloads call ToString up front, so a null msg throws NullReferenceException
    /// before anything is written. The resulting text is never passed through string.Format.
    /// </summary>
    public static void Debug( object msg )
    {
      WriteLine( LogLevel.DEBUG, msg.ToString(), null );
    }

    public static void Debug( string msg )
    {
      WriteLine( LogLevel.DEBUG, msg, null );
    }

    /// <summary>
    /// Overloads with arguments build a fresh array in parameter order, so {0} refers to arg0 and
    /// {1} to arg1, for up to four values.
    /// </summary>
    public static void Debug( string msg, object arg0 )
    {
      WriteLine( LogLevel.DEBUG, msg, new object[] { arg0 } );
    }

    public static void Debug( string msg, object arg0, object arg1 )
    {
      WriteLine( LogLevel.DEBUG, msg, new object[] { arg0, arg1 } );
    }

    public static void Debug( string msg, object arg0, object arg1, object arg2 )
    {
      WriteLine( LogLevel.DEBUG, msg, new object[] { arg0, arg1, arg2 } );
    }

    public static void Debug( string msg, object arg0, object arg1, object arg2, object arg3 )
    {
      WriteLine( LogLevel.DEBUG, msg, new object[] { arg0, arg1, arg2, arg3 } );
    }
    #endregion

    #region Info
    public static void Info( object msg )
    {
      WriteLine( LogLevel.INFO, msg.ToString(), null );
    }

    public static void Info( string msg )
    {
      WriteLine( LogLevel.INFO, msg, null );
    }

    public static void Info( string msg, object arg0 )
    {
      WriteLine( LogLevel.INFO, msg, new object[] { arg0 } );
    }

    public static void Info( string msg, object arg0, object arg1 )
    {
      WriteLine( LogLevel.INFO, msg, new object[] { arg0, arg1 } );
    }

    public static void Info( string msg, object arg0, object arg1, object arg2 )
    {
      WriteLine( LogLevel.INFO, msg, new object[] { arg0, arg1, arg2 } );
    }

    public static void Info( string msg, object arg0, object arg1, object arg2, object arg3 )
    {
      WriteLine( LogLevel.INFO, msg, new object[] { arg0, arg1, arg2, arg3 } );
    }
    #endregion

    #region Warn
    public static void Warn( object msg )
    {
      WriteLine( LogLevel.WARN, msg.ToString(), null );
    }

    public static void Warn( string msg )
    {
      WriteLine( LogLevel.WARN, msg, null );
    }

    public static void Warn( string msg, object arg0 )
    {
      WriteLine( LogLevel.WARN, msg, new object[] { arg0 } );
    }

    public static void Warn( string msg, object arg0, object arg1 )
    {
      WriteLine( LogLevel.WARN, msg, new object[] { arg0, arg1 } );
    }

    public static void Warn( string msg, object arg0, object arg1, object arg2 )
    {
      WriteLine( LogLevel.WARN, msg, new object[] { arg0, arg1, arg2 } );
    }

    public static void Warn( string msg, object arg0, object arg1, object arg2, object arg3 )
    {
      WriteLine( LogLevel.WARN, msg, new object[] { arg0, arg1, arg2, arg3 } );
    }
    #endregion

    #region Error
    public static void Error( object msg )
    {
      WriteLine( LogLevel.ERROR, msg.ToString(), null );
    }

    public static void Error( string msg )
    {
      WriteLine( LogLevel.ERROR, msg, null );
    }

    public static void Error( string msg, object arg0 )
    {
      WriteLine( LogLevel.ERROR, msg, new object[] { arg0 } );
    }

    public static void Error( string msg, object arg0, object arg1 )
    {
      WriteLine( LogLevel.ERROR, msg, new object[] { arg0, arg1 } );
    }

    public static void Error( string msg, object arg0, object arg1, object arg2 )
    {
      WriteLine( LogLevel.ERROR, msg, new object[] { arg0, arg1, arg2 } );
    }

    public static void Error( string msg, object arg0, object arg1, object arg2, object arg3 )
    {
      WriteLine( LogLevel.ERROR, msg, new object[] { arg0, arg1, arg2, arg3 } );
    }
    #endregion

    #region Fatal
    /// <summary>
    /// Fatal only logs, in bright red; nothing here stops the process.
    /// </summary>
    public static void Fatal( object msg )
    {
      WriteLine( LogLevel.FATAL, msg.ToString(), null );
    }

    public static void Fatal( string msg )
    {
      WriteLine( LogLevel.FATAL, msg, null );
    }

    public static void Fatal( string msg, object arg0 )
    {
      WriteLine( LogLevel.FATAL, msg, new object[] { arg0 } );
    }

    public static void Fatal( string msg, object arg0, object arg1 )
    {
      WriteLine( LogLevel.FATAL, msg, new object[] { arg0, arg1 } );
    }

    public static void Fatal( string msg, object arg0, object arg1, object arg2 )
    {
      WriteLine( LogLevel.FATAL, msg, new object[] { arg0, arg1, arg2 } );
    }

    public static void Fatal( string msg, object arg0, object arg1, object arg2, object arg3 )
    {
      WriteLine( LogLevel.FATAL, msg, new object[] { arg0, arg1, arg2, arg3 } );
    }
    #endregion
  }
}
