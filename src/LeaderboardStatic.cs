/*
 * The global and the country leaderboard lists, kept static so they outlive scene loads.
 */
using System.Collections.Generic;

public static class LeaderboardStatic
{
    public static List<UserProfile> __LIST_LEADERBOARD_GLOBAL__ = new List<UserProfile>();
    public static List<UserProfile> __LIST_LEADERBOARD_COUNTRY__ = new List<UserProfile>();
}
