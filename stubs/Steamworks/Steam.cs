// Stand-in for Steamworks.NET (SteamUserStats, SteamManager) and for a running, signed-in Steam client:
// achievements are kept in memory for the run, and each is printed the first time it is stored.
using System;
using System.Collections.Generic;

namespace Steamworks
{
    public static class SteamUserStats
    {
        static readonly HashSet<string> set = new HashSet<string>();
        public static readonly HashSet<string> stored = new HashSet<string>();

        public static bool SetAchievement(string name)
        {
            set.Add(name);
            return true;
        }

        public static bool StoreStats()
        {
            foreach (var name in set)
                if (stored.Add(name)) Console.WriteLine("achievement " + name);
            set.Clear();
            return true;
        }
    }
}

public static class SteamManager
{
    public static bool Initialized => true;
}
