/*
 * Writes prompts to the console and blocks until one key is pressed.
 */
using System;

namespace Phoenix.Helpers.Misc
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
            // ReadKey echoes the pressed key, so this ends the prompt line.
            NewLine();
        }

        public static ConsoleKeyInfo ReadKey(string message)
        {
            Console.Write(message);
            return Console.ReadKey();
        }
    }
}
