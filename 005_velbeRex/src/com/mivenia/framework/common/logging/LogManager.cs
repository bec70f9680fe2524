using System;
using System.Threading;

// log4net reads its <log4net> section from the program's configuration file.
[assembly: log4net.Config.XmlConfigurator]

namespace com.mivenia.framework.common.logging
{
    /// <summary>
    /// Hands out the project's loggers and tracers and counts the errors, warnings and infos
    /// that Logger writes.
    /// </summary>
    public static class LogManager
    {
        private static int _errors;
        private static int _warnings;
        private static int _infos;

        /// <summary>
        /// Nesting depth of the open tracers of the current thread; Logger puts it on every entry
        /// as the property "indentation".
        /// </summary>
        [ThreadStatic]
        public static int Indentation;

        /// <summary>
        /// Tracing is off unless switched on, because every trace entry walks the stack.
        /// </summary>
        public static bool IsTraceEnabled { get; set; }

        public static ILog GetLogger(Type type)
        {
            return new Logger(log4net.LogManager.GetLogger(type));
        }

        /// <summary>
        /// Traces the entry of the calling method now and its exit on Dispose.
        /// </summary>
        public static IDisposable GetTracer(ILog logger)
        {
            return new Tracer(logger);
        }

        public static void AddError()
        {
            Interlocked.Increment(ref _errors);
        }

        public static void AddWarning()
        {
            Interlocked.Increment(ref _warnings);
        }

        public static void AddInfo()
        {
            Interlocked.Increment(ref _infos);
        }

        /// <summary>
        /// Logger.Trace skips this class's frames by their names, so the entries report the
        /// method that opened the tracer.
        /// </summary>
        private sealed class Tracer : IDisposable
        {
            private readonly ILog _logger;

            public Tracer(ILog logger)
            {
                _logger = logger;
                _logger.Trace("Eintritt");
                Indentation++;
            }

            public void Dispose()
            {
                Indentation--;
                _logger.Trace("Austritt");
            }
        }
    }
}
