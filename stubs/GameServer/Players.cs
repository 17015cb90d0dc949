// Stands in for the game server: what each player's requests did, kept in memory (sign-ins, codes used,
// the seven-day tasks claimed), and the rules of sign-in and tasks.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public class Player
    {
        public long userId;
        public long lastSign;
        public long cycleStart;
        public int continuousSign;
        public int totalSign;
        public int times30;
        public HashSet<string> codes = new HashSet<string>();
        public DateTime taskStart = DateTime.MinValue;
        public HashSet<long> claimed = new HashSet<long>();
    }

    public class Players
    {
        public const int taskCount = 7;
        Dictionary<string, Player> players = new Dictionary<string, Player>();

        public Player get(string actorFlag)
        {
            Player p;
            if (!players.TryGetValue(actorFlag, out p))
            {
                p = new Player { userId = players.Count + 1 };
                players[actorFlag] = p;
            }
            return p;
        }

        static long toJava(DateTime time)
        {
            return new DateTimeOffset(time).ToUnixTimeMilliseconds();
        }

        static DateTime toDate(long java)
        {
            return DateTimeOffset.FromUnixTimeMilliseconds(java).LocalDateTime.Date;
        }

        // Once a day; a cycle holds 30 sign-ins within 30 days of its first; the continuous count breaks on a missed day.
        public sbyte sign(Player p, DateTime now)
        {
            if (p.lastSign != 0 && toDate(p.lastSign) == now.Date)
                return 0;
            if (p.cycleStart == 0 || p.times30 >= 30 || (now - toDate(p.cycleStart)).TotalDays > 30)
            {
                p.cycleStart = toJava(now);
                p.times30 = 0;
            }
            p.continuousSign = p.lastSign != 0 && toDate(p.lastSign) == now.Date.AddDays(-1) ? p.continuousSign + 1 : 1;
            p.totalSign++;
            p.times30++;
            p.lastSign = toJava(now);
            return 1;
        }

        // Day 1 is the day the player first asked for the tasks; task n (id n) opens on day n.
        public int dayIndex(Player p, DateTime now)
        {
            if (p.taskStart == DateTime.MinValue)
                p.taskStart = now.Date;
            return (int)(now.Date - p.taskStart).TotalDays + 1;
        }

        // 0 claimed now; 1 no such task; 2 its day has not come; 3 claimed before.
        public int claim(Player p, long taskId, DateTime now)
        {
            if (taskId < 1 || taskId > taskCount) return 1;
            if (taskId > dayIndex(p, now)) return 2;
            if (!p.claimed.Add(taskId)) return 3;
            return 0;
        }
    }
}
