using System;
using System.Collections;

namespace PesLib
{
    /// <summary>
    /// A team's squad: its TeamPlayer entries. The first 11 by order number are the starters.
    /// </summary>
    public class Roster : ArrayList
    {
        public Roster(int capacity) : base(capacity)
        {
        }

        public void SortRoster()
        {
            Sort(new RosterComparer());
        }

        /// <summary>
        /// Gives the entry of this player, or null.
        /// </summary>
        public TeamPlayer SearchTeamPlayer(Player player)
        {
            foreach (TeamPlayer t in this)
            {
                if (t.Player == player)
                    return t;
            }
            return null;
        }

        /// <summary>
        /// Gives the lowest shirt number from 1 to 99 that no entry wears, or 0 when all are worn.
        /// </summary>
        public int GetFreeNumber()
        {
            for (int number = 1; number <= 99; number++)
            {
                bool worn = false;
                foreach (TeamPlayer t in this)
                {
                    if (t.jerseynumber == number)
                        worn = true;
                }
                if (!worn)
                    return number;
            }
            return 0;
        }
    }
}
