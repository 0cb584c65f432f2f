/*
 * Builds a team's kit set from one DataRow holding the team id, the kit count and ten kit entries.
 * Each entry has a type, an icon type and two RGB colours, and each turns its type into a model
 * file path.
 */
using System;
using System.Data;
using System.Drawing;

namespace PesLib
{
	public class Kitentry : IdObject
	{
		public int KitType { get; set; }
        public string KitDefName { get; set; }
		public int IconType { get; set; }
		public Color Color1 { get; set; }
		public Color Color2 { get; set; }

        public Kitentry(int kitType, int iconType, Color color1, Color color2)
        {
            Id = kitType;
            this.KitType = kitType;
            this.IconType = iconType;
            this.Color1 = color1;
            this.Color2 = color2;
        }

        /// <summary>
        /// Type 255 sets a null path. Otherwise, for team 12, the path is
        /// common/character0/model/character/uniform/team/12/12, then the name of the KitDefName
        /// value for the type, then .bin. A type with no named value gives its number.
        /// </summary>
        public void getDefName(int teamid)
        {
            if (KitType == 255)
            {
                KitDefName = null;
            }
            else
            {
                string strteamid = teamid.ToString();
                KitDefName = "common/character0/model/character/uniform/team/" + strteamid + "/" + strteamid + ((KitDefName)KitType).ToString() + ".bin";
            }
        }
	}

	public class Kit : IdObject
	{
		private Team m_team = null;
		public Team team
        {
			get { return m_team; }
			set { m_team = value; }
		}

		private int m_teamid = 0;
		public int teamid
        {
			get { return m_teamid; }
			set { m_teamid = value; }
		}

		private int m_numofkits =0;
		public int numofkits
        {
			get { return m_numofkits; }
			set { m_numofkits = value; }
		}

		private Kitentry[] m_KitEnrtries = null;
		public Kitentry[] KitEnrtries
		{
			get { return m_KitEnrtries; }
			set { m_KitEnrtries = value; }
		}

		public Kit(int kitid, int teamid, int kittype)
        {
        }

        public Kit(int kitid)
        {
        }

		public Kit(DataRow r)
        {
			Load(r);
        }

        public void Load(DataRow r)
        {
			m_teamid = Convert.ToInt32(r["TeamID"]);
            Id = m_teamid;
            m_numofkits = Convert.ToInt32(r["Numkits"]);
			m_KitEnrtries = new Kitentry[10];
			// Entries are read by position from column 2, eight columns each, so entry 3 uses
			// columns 26 to 33. Every row needs at least 82 columns whatever Numkits says, and
			// Color.FromArgb throws if a component is outside 0 to 255.
			int o = 2;
			for (int count = 0; count < 10; count++)
			{
				m_KitEnrtries[count] = new Kitentry(Convert.ToInt32(r[o + 0]), Convert.ToInt32(r[o + 1]),
					Color.FromArgb(Convert.ToInt32(r[o + 2]), Convert.ToInt32(r[o + 3]), Convert.ToInt32(r[o + 4])),
					Color.FromArgb(Convert.ToInt32(r[o + 5]), Convert.ToInt32(r[o + 6]), Convert.ToInt32(r[o + 7])));
				m_KitEnrtries[count].getDefName(m_teamid);
				o += 8;
            }
        }
    }
}
