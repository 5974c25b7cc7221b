using System;
using System.IO;
using Xunit;

// The stand-in engine's state is global, as Unity's is: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Log
{
    // What Debug.Log and the stand-in devices print while the action runs.
    public static string Of(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }
}
