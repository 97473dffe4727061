/*
 * Extension methods that invoke an event delegate with the given sender and arguments, skipping it
 * when it is null.
 */
using System;

namespace Phoenix.Helpers.Misc
{
    public static class HelperExtension
    {
        public static void Raise(this EventHandler eventHandler, object sender, EventArgs e)
        {
            // Null means no subscribers; invoking it would throw.
            if (eventHandler != null)
            {
                eventHandler(sender, e);
            }
        }

        public static void Raise<T>(this EventHandler<T> eventHandler, object sender, T e) where T : EventArgs
        {
            if (eventHandler != null)
            {
                eventHandler(sender, e);
            }
        }
    }
}
