using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using log4net.Core;

namespace com.mivenia.framework.common.logging
{
    /// <summary>
    /// Wraps a log4net logger so that each entry reports the caller's class, method, file and line
    /// instead of this wrapper's own frame. It also counts errors, warnings and infos through
    /// LogManager.
    /// </summary>
    public class Logger : ILog, IDisposable
    {
        #region private attributes
        private const string Na = "?";
        private const string LocalMethodDebug = "com.mivenia.framework.common.logging.Logger.Debug";
        private const string LocalMethodInfo = "com.mivenia.framework.common.logging.Logger.Info";
        private const string LocalMethodWarn = "com.mivenia.framework.common.logging.Logger.Warn";
        private const string LocalMethodError = "com.mivenia.framework.common.logging.Logger.Error";
        private const string LocalMethodFatal = "com.mivenia.framework.common.logging.Logger.Fatal";
        private const string LocalMethodGetcallerlocation = "com.mivenia.framework.common.logging.Logger.GetCallerLocation";
        private const string LocalMethodTrace = "com.mivenia.framework.common.logging.Logger.Trace";
        /// <summary>
        /// Frames inside LogManager's Tracer and GetTracer are matched by these exact reflected
        /// names. Renaming those members silently breaks caller detection for Trace.
        /// </summary>
        private const string LocalMethodCtor = "com.mivenia.framework.common.logging.LogManager+Tracer..ctor";
        private const string LocalMethodDispose = "com.mivenia.framework.common.logging.LogManager+Tracer.Dispose";
        private const string LocalMethodGettracer = "com.mivenia.framework.common.logging.LogManager.GetTracer";
        private readonly log4net.ILog _log;

        #endregion
        #region private methods
        private void GetCallerLocation(string caller)
        {
            GetCallerLocation(caller, null, null, null);
        }

        private bool GetCallerLocation(string caller, string caller2, string caller3, string caller4)
        {
            try
            {
                var level = 0;
                // Only Trace passes extra callers. All other levels pass the one wrapper method
                // name, which also covers its Format overloads, and use the shorter comparison.
                var utilityFrame = caller2 == null && caller3 == null && caller4 == null;
                while (true)
                {
                    // Walks outward from frame 1 (the direct caller) one level per pass. The
                    // filename and line number are only filled when debug symbols are available.
                    var sf = new StackFrame(level = level + 1, true);
                    var mb = sf.GetMethod();
                    // Past the top of the stack there is no method, so the search ends without
                    // updating the location fields, which keep whatever the previous call stored.
                    if (mb == null) return false;
                    var call = string.Format("{0}.{1}", mb.ReflectedType.FullName, mb.Name);
                    // A frame is skipped when it is one of the given callers or GetCallerLocation
                    // itself. The first frame that matches none of them is taken as the real
                    // caller.
                    if (utilityFrame ? string.CompareOrdinal(call, caller) == 0 || string.CompareOrdinal(call, caller + "Format") == 0 || string.CompareOrdinal(call, LocalMethodGetcallerlocation) == 0 : string.CompareOrdinal(call, caller) == 0 || string.CompareOrdinal(call, caller2) == 0 || string.CompareOrdinal(call, caller3) == 0 || string.CompareOrdinal(call, caller4) == 0 || string.CompareOrdinal(call, LocalMethodGetcallerlocation) == 0)
                        continue;
                    _methodName = mb.Name;
                    _fileName = Path.GetFileName(sf.GetFileName());
                    _lineNumber = sf.GetFileLineNumber().ToString(NumberFormatInfo.InvariantInfo);
                    // The class name is left unchanged when there is no declaring type, so it can
                    // still hold the value from an earlier call.
                    if (mb.DeclaringType != null) _className = mb.DeclaringType.FullName;
                    return true;
                }
            }
            catch (Exception)
            {
                _className = Na;
                _fileName = Na;
                _lineNumber = Na;
                _methodName = Na;
                return false;
            }
        }

        /// <summary>
        /// These fields hold the last caller found. Schreibe puts them on the entry, so a lookup
        /// must happen right before each Schreibe call.
        /// </summary>
        private string _className = Na;
        private string _fileName = Na;
        private string _lineNumber = Na;
        private string _methodName = Na;

        #endregion
        #region public attributes

        /// <summary>
        /// Log writing using log4net
        /// </summary>
        /// <param name="logger">log4net instance</param>
        public Logger(log4net.ILog logger)
        {
            _log = logger;
        }

        /// <summary>
        /// Writes one entry through this wrapper's log4net logger with the stored location and
        /// the current indentation (event property "indentation").
        /// </summary>
        private void Schreibe(Level level, object message, Exception exception)
        {
            var data = new LoggingEventData
            {
                LoggerName = _log.Logger.Name,
                Level = level,
                Message = message?.ToString(),
                ExceptionString = exception?.ToString(),
                TimeStampUtc = DateTime.UtcNow,
                LocationInfo = new LocationInfo(_className, _methodName, _fileName, _lineNumber),
                Properties = new log4net.Util.PropertiesDictionary()
            };
            data.Properties["indentation"] = LogManager.Indentation;
            // FixFlags.None lets log4net fill the thread, user and domain itself.
            _log.Logger.Log(new LoggingEvent(typeof(Logger), _log.Logger.Repository, data, FixFlags.None));
        }

        /// <summary>
        /// Get the debug status of this logger
        /// </summary>
        public bool IsDebugEnabled
        {
            get { return _log.IsDebugEnabled; }
        }
        /// <summary>
        /// Get the error status of this logger
        /// </summary>
        public bool IsErrorEnabled
        {
            get { return _log.IsErrorEnabled; }
        }
        /// <summary>
        /// Get the fatal status of this logger
        /// </summary>
        public bool IsFatalEnabled
        {
            get { return _log.IsFatalEnabled; }
        }
        /// <summary>
        /// Get the information status of this logger
        /// </summary>
        public bool IsInfoEnabled
        {
            get { return _log.IsInfoEnabled; }
        }
        /// <summary>
        /// Get the warning status of this logger
        /// </summary>
        public bool IsWarnEnabled
        {
            get { return _log.IsWarnEnabled; }
        }
        /// <summary>
        /// Is tracing enabled because it is expensive?
        /// </summary>
        public bool IsTraceEnabled
        {
            get { return LogManager.IsTraceEnabled; }
        }
        /// <summary>
        /// Write a tracing message
        /// </summary>
        public void Trace(object traceSign)
        {
            // Tracing needs both the LogManager trace switch and debug level. The message is
            // dropped when no caller frame outside the tracer machinery is found.
            if (IsTraceEnabled && IsDebugEnabled && GetCallerLocation(LocalMethodTrace, LocalMethodCtor, LocalMethodDispose, LocalMethodGettracer))
                Schreibe(Level.Debug, traceSign, null);
        }

        /// <summary>
        /// Write a Debug message
        /// </summary>
        public void Debug(object message)
        {
            if (IsDebugEnabled)
            {
                // The location must be captured before Schreibe, which puts it on the entry.
                GetCallerLocation(LocalMethodDebug);
                Schreibe(Level.Debug, message, null);
            }
        }

        /// <summary>
        /// Write a debug message and exception information
        /// </summary>
        public void Debug(object message, Exception exception)
        {
            if (IsDebugEnabled)
            {
                GetCallerLocation(LocalMethodDebug);
                Schreibe(Level.Debug, message, exception);
            }
        }
        /// <summary>
        /// Write a debug message
        /// </summary>
        public void DebugFormat(string format, object arg0)
        {
            if (IsDebugEnabled)
            {
                GetCallerLocation(LocalMethodDebug);
                Schreibe(Level.Debug, string.Format(CultureInfo.InvariantCulture, format, arg0), null);
            }
        }

        /// <summary>
        /// Write a debug message
        /// </summary>
        public void DebugFormat(string format, object arg0, object arg1)
        {
            if (IsDebugEnabled)
            {
                GetCallerLocation(LocalMethodDebug);
                Schreibe(Level.Debug, string.Format(CultureInfo.InvariantCulture, format, arg0, arg1), null);
            }
        }
        /// <summary>
        /// Write a debug message
        /// </summary>
        public void DebugFormat(string format, object arg0, object arg1, object arg2)
        {
            if (IsDebugEnabled)
            {
                GetCallerLocation(LocalMethodDebug);
                Schreibe(Level.Debug, string.Format(CultureInfo.InvariantCulture, format, arg0, arg1, arg2), null);
            }
        }
        /// <summary>
        /// Write an Error message
        /// </summary>
        public void Error(object message)
        {
            if (IsErrorEnabled)
            {
                GetCallerLocation(LocalMethodError);
                Schreibe(Level.Error, message, null);
                // The error count is only incremented when the error level is enabled, so disabled
                // levels leave the counters unchanged.
                LogManager.AddError();
            }
        }
        /// <summary>
        /// Write an error message and exception informaton
        /// </summary>
        public void Error(object message, Exception exception)
        {
            if (IsErrorEnabled)
            {
                GetCallerLocation(LocalMethodError);
                Schreibe(Level.Error, message, exception);
                LogManager.AddError();
            }
        }
        /// <summary>
        /// Write an error  message
        /// </summary>
        public void ErrorFormat(string format, object arg0)
        {
            if (IsErrorEnabled)
            {
                GetCallerLocation(LocalMethodError);
                Schreibe(Level.Error, string.Format(CultureInfo.InvariantCulture, format, arg0), null);
                LogManager.AddError();
            }
        }

        /// <summary>
        /// Write an error message
        /// </summary>
        public void ErrorFormat(string format, object arg0, object arg1)
        {
            if (IsErrorEnabled)
            {
                GetCallerLocation(LocalMethodError);
                Schreibe(Level.Error, string.Format(CultureInfo.InvariantCulture, format, arg0, arg1), null);
                LogManager.AddError();
            }
        }

        /// <summary>
        /// Write an error message
        /// </summary>
        public void ErrorFormat(string format, object arg0, object arg1, object arg2)
        {
            if (IsErrorEnabled)
            {
                GetCallerLocation(LocalMethodError);
                Schreibe(Level.Error, string.Format(CultureInfo.InvariantCulture, format, arg0, arg1, arg2), null);
                LogManager.AddError();
            }
        }
        /// <summary>
        /// Write a fatal message
        /// </summary>
        public void Fatal(object message)
        {
            if (IsFatalEnabled)
            {
                GetCallerLocation(LocalMethodFatal);
                Schreibe(Level.Fatal, message, null);
                // Fatal entries are counted as errors; there is no separate fatal counter.
                LogManager.AddError();
            }
        }

        /// <summary>
        /// Write a fatal message and exception information
        /// </summary>
        public void Fatal(object message, Exception exception)
        {
            if (IsFatalEnabled)
            {
                GetCallerLocation(LocalMethodFatal);
                Schreibe(Level.Fatal, message, exception);
                LogManager.AddError();
            }
        }
        /// <summary>
        /// Write a fatal message
        /// </summary>
        public void FatalFormat(string format, object arg0)
        {
            if (IsFatalEnabled)
            {
                GetCallerLocation(LocalMethodFatal);
                Schreibe(Level.Fatal, string.Format(CultureInfo.InvariantCulture, format, arg0), null);
                LogManager.AddError();
            }
        }
        /// <summary>
        /// Write a fatal message
        /// </summary>
        public void FatalFormat(string format, object arg0, object arg1)
        {
            if (IsFatalEnabled)
            {
                GetCallerLocation(LocalMethodFatal);
                Schreibe(Level.Fatal, string.Format(CultureInfo.InvariantCulture, format, arg0, arg1), null);
                LogManager.AddError();
            }
        }
        /// <summary>
        /// Write a fatal message
        /// </summary>
        public void FatalFormat(string format, object arg0, object arg1, object arg2)
        {
            if (IsFatalEnabled)
            {
                GetCallerLocation(LocalMethodFatal);
                Schreibe(Level.Fatal, string.Format(CultureInfo.InvariantCulture, format, arg0, arg1, arg2), null);
                LogManager.AddError();
            }
        }
        /// <summary>
        /// Write an information message
        /// </summary>
        public void Info(object message)
        {
            if (IsInfoEnabled)
            {
                GetCallerLocation(LocalMethodInfo);
                Schreibe(Level.Info, message, null);
                LogManager.AddInfo();
            }
        }
        /// <summary>
        /// Write an information message and exception information
        /// </summary>
        public void Info(object message, Exception exception)
        {
            if (IsInfoEnabled)
            {
                GetCallerLocation(LocalMethodInfo);
                Schreibe(Level.Info, message, exception);
                LogManager.AddInfo();
            }
        }
        /// <summary>
        /// Write an information message
        /// </summary>
        public void InfoFormat(string format, object arg0)
        {
            if (IsInfoEnabled)
            {
                GetCallerLocation(LocalMethodInfo);
                Schreibe(Level.Info, string.Format(CultureInfo.InvariantCulture, format, arg0), null);
                LogManager.AddInfo();
            }
        }
        /// <summary>
        /// Write an information message
        /// </summary>
        public void InfoFormat(string format, object arg0, object arg1)
        {
            if (IsInfoEnabled)
            {
                GetCallerLocation(LocalMethodInfo);
                Schreibe(Level.Info, string.Format(CultureInfo.InvariantCulture, format, arg0, arg1), null);
                LogManager.AddInfo();
            }
        }

        /// <summary>
        /// Write an information message
        /// </summary>
        public void InfoFormat(string format, object arg0, object arg1, object arg2)
        {
            if (IsInfoEnabled)
            {
                GetCallerLocation(LocalMethodInfo);
                Schreibe(Level.Info, string.Format(CultureInfo.InvariantCulture, format, arg0, arg1, arg2), null);
                LogManager.AddInfo();
            }
        }
        /// <summary>
        /// Write an warning message
        /// </summary>
        public void Warn(object message)
        {
            if (IsWarnEnabled)
            {
                GetCallerLocation(LocalMethodWarn);
                Schreibe(Level.Warn, message, null);
                LogManager.AddWarning();
            }
        }
        /// <summary>
        /// Write an warning message and exception information
        /// </summary>
        public void Warn(object message, Exception exception)
        {
            if (IsWarnEnabled)
            {
                GetCallerLocation(LocalMethodWarn);
                Schreibe(Level.Warn, message, exception);
                LogManager.AddWarning();
            }
        }
        /// <summary>
        /// Write an warning message
        /// </summary>
        public void WarnFormat(string format, object arg0)
        {
            if (IsWarnEnabled)
            {
                GetCallerLocation(LocalMethodWarn);
                Schreibe(Level.Warn, string.Format(CultureInfo.InvariantCulture, format, arg0), null);
                LogManager.AddWarning();
            }
        }
        /// <summary>
        /// Write an warning message
        /// </summary>
        public void WarnFormat(string format, object arg0, object arg1)
        {
            if (IsWarnEnabled)
            {
                GetCallerLocation(LocalMethodWarn);
                Schreibe(Level.Warn, string.Format(CultureInfo.InvariantCulture, format, arg0, arg1), null);
                LogManager.AddWarning();
            }
        }
        /// <summary>
        /// Write an warning message
        /// </summary>
        public void WarnFormat(string format, object arg0, object arg1, object arg2)
        {
            if (IsWarnEnabled)
            {
                GetCallerLocation(LocalMethodWarn);
                Schreibe(Level.Warn, string.Format(CultureInfo.InvariantCulture, format, arg0, arg1, arg2), null);
                LogManager.AddWarning();
            }
        }

        #endregion

        /// <summary>
        /// Nothing to release: the wrapper holds no subscription.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
