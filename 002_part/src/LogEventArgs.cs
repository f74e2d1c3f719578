/*
 * Carries one log message to event handlers. ToString returns that message, which is null when
 * built without one.
 */
using System;

public class LogEventArgs : EventArgs
{
    public string Message { get; private set; }

    public LogEventArgs(string message)
        : base()
    {
        Message = message;
    }

    public LogEventArgs()
        : base() { }

    public override string ToString()
    {
        return Message;
    }
}
