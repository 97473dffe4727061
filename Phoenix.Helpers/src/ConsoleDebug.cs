/*
 * Console helpers that write a prompt and block until one key is pressed; Pause also ends the
 * prompt's line.
 */
using System;

namespace Phoenix.Helpers
{
    public static class ConsoleDebug
    {
        public static void NewLine()
        {
            Console.WriteLine(string.Empty);
        }

        public static void Pause()
        {
            Console.Write("Press any key to continue... ");
            Console.ReadKey();
            NewLine();
        }

        public static ConsoleKeyInfo ReadKey(string message)
        {
            Console.Write(message);
            // The pressed key is echoed to the console as well as returned.
            return Console.ReadKey();
        }
    }
}
