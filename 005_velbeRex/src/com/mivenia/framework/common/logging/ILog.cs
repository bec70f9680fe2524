namespace com.mivenia.framework.common.logging
{
    /// <summary>
    /// The project's logger as its callers use it; Logger implements it on top of log4net.
    /// </summary>
    public interface ILog
    {
        void Trace(object traceSign);
        void Info(object message);
        void InfoFormat(string format, object arg0, object arg1);
        void Warn(object message);
        void Error(object message);
    }
}
