// Stand-in for the TalkingData game-analytics plugin (TalkingDataGA; the SDK can't be had here); only the members src/ calls.
using System;

public static class TalkingDataGA
{
    public static void Print(string message)
    {
        Console.WriteLine("[TalkingDataGA] " + message);
    }

    public static void DoCallTap()
    {
        Console.WriteLine("[TalkingDataGA] DoCallTap");
    }
}
