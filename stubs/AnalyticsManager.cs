// Stand-in for the analytics service: prints each event instead of sending it.
using System;

namespace Services
{
    public static class AnalyticsManager
    {
        public static void UnlockHero(int heroID)
        {
            Console.WriteLine("Analytics: unlock hero " + heroID);
        }

        public static void SendEvent(string category, string action, string label)
        {
            Console.WriteLine($"Analytics: {category} / {action} / {label}");
        }
    }
}
