/*
 * A log4net appender whose Append renders each logging event to a string through the configured
 * layout.
 */
using log4net.Appender;
using log4net.Core;

public class CustomAppender : AppenderSkeleton
{
    protected override void Append(LoggingEvent loggingEvent)
    {
        // Use the RenderLoggingEvent method to convert the logging event to a string representation
        string logMessage = RenderLoggingEvent(loggingEvent);
    }
}
