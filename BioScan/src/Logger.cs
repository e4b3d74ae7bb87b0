/*
 * Appends timestamped messages to a per-weekday file in a log folder beside the executing
 * assembly, creating the folder on first use.
 */
using System;
using System.IO;
using System.Reflection;

public static class Logger
{
    private static string logPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "log");

    public static void Log(string message)
    {
        // The abbreviated day name keys the file, e.g. Monday gives bioscan_Mon.log in an English
        // culture, so the same seven files keep growing week after week.
        string dayOfWeek = DateTime.Now.ToString("ddd");
       
        try
        {
            if (!Directory.Exists(logPath))
            {
                Directory.CreateDirectory(logPath);
            }
            string logFilePath = Path.Combine(logPath, "bioscan_" + dayOfWeek + ".log");
            // Use StreamWriter to write the log message to a file
            using (StreamWriter writer = new StreamWriter(logFilePath, true))
            {
                writer.WriteLine(String.Format("{0}: {1}", DateTime.Now, message));
            }

        }
        catch (Exception ex)
        {
            Console.WriteLine("Error writing to log: " + ex.Message);
        }
    }
}
