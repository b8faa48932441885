using System;
using System.IO;

// writes the network errors to ErrorLog.txt in the working folder, a line each, with date and time
public static class ErrorLogger
{
    public static void WriteToLog(string message)
    {
        File.AppendAllText("ErrorLog.txt", DateTime.Now + " " + message + Environment.NewLine);
    }
}
