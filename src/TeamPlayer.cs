/*
 * Holds one player's entry on a team roster: shirt number, position, order, set-piece and captain
 * flags, plus links to the Player and Team objects. RosterComparer sorts such entries by
 * OrderNumber. An entry is built in one of three ways: from a database row, from a role alone as
 * an empty slot, or from a bare Player. Each constructor fills a different subset of fields, and
 * the rest keep their default zero, false or null.
 */
using System;
using Be.Windows.Forms;
using System.Windows.Forms;
using System.Data;
using System.Collections;

namespace PesLib
{
    public class TeamPlayer
    {
        /// <summary>
        /// The ERole constructor is the only one that sets this; the DataRow and Player
        /// constructors leave it at 0.
        /// </summary>
        public int m_position;
        public int m_jerseynumber;
        private int m_EntryID;
        private Player m_Player;
        private Team m_Team;
        private int m_OrderNumber;
        private bool m_RightCornerTaker;
        private bool m_ShortFKTaker;
        private bool m_LeftCornerTaker;
        private bool m_LongFKTaker;
        private bool m_PKTaker;
        private bool m_Captain;

        public int position
        {
            get { return m_position; }
            set { m_position = value; }
        }

        public int jerseynumber
        {
            get { return m_jerseynumber; }
            set { m_jerseynumber = value; }
        }

        public int EntryID
        {
            get { return m_EntryID; }
            set { m_EntryID = value; }
        }

        public Player Player
        {
            get { return m_Player; }
            set { m_Player = value; }
        }

        public Team Team
        {
            get { return m_Team; }
            set { m_Team = value; }
        }

        public int OrderNumber
        {
            get { return m_OrderNumber; }
            set { m_OrderNumber = value; }
        }

        public bool RightCornerTaker
        {
            get { return m_RightCornerTaker; }
            set { m_RightCornerTaker = value; }
        }
        public bool ShortFKTaker
        {
            get { return m_ShortFKTaker; }
            set { m_ShortFKTaker = value; }
        }
        public bool LeftCornerTaker
        {
            get { return m_LeftCornerTaker; }
            set { m_LeftCornerTaker = value; }
        }
        public bool LongFKTaker
        {
            get { return m_LongFKTaker; }
            set { m_LongFKTaker = value; }
        }
        public bool PKTaker
        {
            get { return m_PKTaker; }
            set { m_PKTaker = value; }
        }
        public bool Captain
        {
            get { return m_Captain; }
            set { m_Captain = value; }
        }

        /// <summary>
        /// Reads the shirt number (column spelled ShirtNUmber), entry ID, order number and six flag
        /// columns by name, so each of those columns must exist in the row. A flag is true for any
        /// nonzero value, so 2 counts as well as 1. Position is not read and stays 0.
        /// </summary>
        public TeamPlayer(DataRow r, Player player, Team team)
        {
            m_jerseynumber = Convert.ToInt32(r["ShirtNUmber"]);
            m_EntryID = Convert.ToInt32(r["EntryID"]);
            m_OrderNumber = Convert.ToInt32(r["OrderNumber"]);
            m_Player = player;
            m_Team = team;
            m_RightCornerTaker = Convert.ToUInt32(r["RightCornerTaker"]) != 0;
            m_ShortFKTaker = Convert.ToUInt32(r["ShortFKTaker"]) != 0;
            m_LeftCornerTaker = Convert.ToUInt32(r["LeftCornerTaker"]) != 0;
            m_LongFKTaker = Convert.ToUInt32(r["LongFKTaker"]) != 0;
            m_PKTaker = Convert.ToUInt32(r["PKTaker"]) != 0;
            m_Captain = Convert.ToUInt32(r["Captain"]) != 0;
        }

        /// <summary>
        /// Makes a placeholder slot for the given role with shirt number 0 and no player or team,
        /// which ToString renders as "0 " with the trailing space.
        /// </summary>
        public TeamPlayer(ERole role)
        {
            m_jerseynumber = 0;
            m_position = (int)role;
            m_Player = null;
            m_Team = null;
        }

        public string getminiface()
        {
            return m_Player.getminiface();
        }

        /// <summary>
        /// Wraps a player with shirt number 99; team stays null and position, entry ID and order
        /// number stay 0.
        /// </summary>
        public TeamPlayer(Player player)
        {
            m_jerseynumber = 99;
            m_Player = player;
        }

        public override string ToString()
        {
            return m_jerseynumber + " " + ((m_Player != null) ? m_Player.ToString() : string.Empty);
        }
    }


    public class RosterComparer : IComparer
    {
        // Orders team players by their order number.
        int IComparer.Compare(Object x, Object y)
        {
            TeamPlayer first = (TeamPlayer)x;
            TeamPlayer second = (TeamPlayer)y;
            // Sorts ascending: 3 against 7 gives -4, so order number 3 comes first, and equal
            // numbers give 0. Both arguments are cast directly, so anything other than a
            // TeamPlayer throws InvalidCastException.
            return first.OrderNumber - second.OrderNumber;
        }

    }


}
