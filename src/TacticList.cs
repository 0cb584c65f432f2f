/*
 * Loads team tactics and attaches their formation lineups. Each Tactics row becomes a Tactic. The
 * TacticsFormation roles with the same TacticID are split, in order, into three lineups of eleven.
 * The role list comes either from the same dataset or from a caller that has already loaded it.
 * LinkTeam, called afterwards, resolves each tactic's team id against a TeamList.
 */
using System;
using System.Data;

namespace PesLib
{
	/// <summary>
	/// Summary for TacticList.
	/// </summary>
    public class TacticList : IdArrayList
	{
        /// <summary>
        /// This is the shared source of roles for every tactic built by Load; the parameterless and
        /// Type constructors leave it null.
        /// </summary>
        public RoleList s_RoleList;


        /// <summary>
        /// Constructor
        /// </summary>
        public TacticList() : base(typeof(Tactic))
		{
		}

        public TacticList(Type type) : base(type)
        {
        }

        /// <summary>
		/// Contructor
		/// </summary>
		/// <param name="pesdataset">Dataset where the info is stored</param>
        public TacticList(DataSet pesdataset): base(typeof(Tactic))
        {
            this.s_RoleList = new RoleList(pesdataset);
            Load(pesdataset);
        }

        /// <summary>
        /// Lets several lists reuse one RoleList instead of reading TacticsFormation again; the
        /// passed list is kept by reference.
        /// </summary>
        public TacticList(DataSet pesdataset, RoleList RoleList) : base(typeof(Tactic))
        {
            this.s_RoleList = RoleList;
            Load(pesdataset);
        }

		public void Load(DataSet PesDataset)
        {
            DataTable t = PesDataset.Tables["Tactics"];
            Load(t);
        }

        void Load(DataTable formationsTable)
        {
            Clear();

            // Formations	    	        	
            for (int i=0;i<formationsTable.Rows.Count;i++)
            {
                DataRow r = formationsTable.Rows[i];                
           
                Tactic f = new Tactic(r);

                
                // Needs s_RoleList to be set; the dataset-only constructor loads it from the same
                // dataset.
                RoleList tmpList = new RoleList(f.TacticID,this.s_RoleList);
                
                // pos walks tmpList from its start: positions 0 to 10 form Lineups0, 11 to 21 form
                // Lineups1 and 22 to 32 form Lineups2. A tactic with fewer than 33 matching roles
                // reads past the end of tmpList, and roles beyond the 33rd are ignored.
                int pos = 0;
                RoleList[] rl = new RoleList[3];
                for (int j = 0; j < 3; j++)
                {
                    RoleList rlist = new RoleList();
                    for (int slot = 0; slot < 11; slot++)
                    {
                        // Each lineup holds the same Role objects as s_RoleList, not copies.
                        rlist.Add(tmpList[pos]);
                        pos++;
                    }
                    rl[j] = rlist;
                }

                f.Lineups0 = rl[0];
                f.Lineups1 = rl[1];
                f.Lineups2 = rl[2];

                

                // Since a Tactic's Id comes from TeamID, the list's ids are team ids, and two
                // tactics for one team share an Id.
                Add (f);
            } // for
        }

		/// <summary>
		/// Links all teams to formations
		/// </summary>
		/// <param name="teamList">the TeamList</param>
		public void LinkTeam(TeamList teamList)
		{
			// Each tactic looks up its own team; a null teamList leaves every team link as it was.
			for (int i=0;i<Count;i++)
			{
				Tactic f = (Tactic)this[i];
				f.LinkTeam(teamList);
			}
		}

    }

	/// <summary>
	/// Tactics.
	/// </summary>
	public class Tactic: IdObject
	{
		private Team m_Team;
		private int m_teamid;
		private int m_TacticID;

        private int m_Compactness;
        private int m_SupportRange;
        private int m_DefensiveLine;
        private int m_Attacking;
        private int m_Defending;
        private int m_Positioning;
        private int m_StrategyType;

       
        private int m_AttackingStyles; 
        private int m_Pressure;
        private int m_Containment;
        private int m_AttackingArea;
        private int m_DefensiveStyle; 
        private int m_BuildUpStyle;

        private RoleList m_Lineups0;
        private RoleList m_Lineups1;
        private RoleList m_Lineups2;

       public Team team { get { return m_Team; } set { m_Team = value; } }
       public int teamid { get { return m_teamid; } set { m_teamid = value; } }
       public int TacticID { get { return m_TacticID; } set { m_TacticID = value; } }
       public int Compactness { get { return m_Compactness; } set { m_Compactness = value; } }
       public int SupportRange { get { return m_SupportRange; } set { m_SupportRange = value; } }
       public int DefensiveLine { get { return m_DefensiveLine; } set { m_DefensiveLine = value; } }
       public int Attcking { get { return m_Attacking; } set { m_Attacking = value; } }
       public int Defending { get { return m_Defending; } set { m_Defending = value; } }
       public int Positioning { get { return m_Positioning; } set { m_Positioning = value; } }
       public int StrategyType { get { return m_StrategyType; } set { m_StrategyType = value; } }


        public int AttackingStyles { get { return m_AttackingStyles; } set { m_AttackingStyles = value; } }
        public int Pressure { get { return m_Pressure; } set { m_Pressure = value; } }
        public int Containment { get { return m_Containment; } set { m_Containment = value; } }
        public int AttackingArea { get { return m_AttackingArea; } set { m_AttackingArea = value; } }
        public int DefensiveStyle { get { return m_DefensiveStyle; } set { m_DefensiveStyle = value; } }
        public int BuildUpStyle { get { return m_BuildUpStyle; } set { m_BuildUpStyle = value; } }

        public RoleList Lineups0 { get { return m_Lineups0; } set { m_Lineups0 = value; } }
        public RoleList Lineups1 { get { return m_Lineups1; } set { m_Lineups1 = value; } }
        public RoleList Lineups2 { get { return m_Lineups2; } set { m_Lineups2 = value; } }

        /// <summary>
        /// The Id is the team id, not TacticID, which is kept separately.
        /// </summary>
        public Tactic(DataRow r) : base (Convert.ToInt32(r["TeamID"]))
		{
			Load(r);
        }

        /// <summary>
        /// Creates a tactic for a team with no lineups and all settings at zero.
        /// </summary>
        public Tactic(int TeamID)
            : base(TeamID)
        {
            this.Id = TeamID;
        }

		public void Load(DataRow r)
		{
			m_teamid = Convert.ToInt32 (r["TeamID"]);
			// TacticID ties this row to its TacticsFormation rows, which TacticList.Load uses to
			// build the lineups.
			m_TacticID = Convert.ToInt32 (r["TacticID"]);
			m_Compactness = Convert.ToInt32 (r["Compactness"]);
			m_SupportRange = Convert.ToInt32 (r["SupportRange"]);
			m_DefensiveLine = Convert.ToInt32 (r["DefensiveLIne"]);
			m_Attacking = Convert.ToInt32 (r["Attacking"]);
			m_Defending = Convert.ToInt32 (r["Defending"]);
			m_Positioning = Convert.ToInt32 (r["Positioning"]);
			m_StrategyType = Convert.ToInt32 (r["StrategyType"]);

            m_AttackingStyles = Convert.ToInt32(r["AttackingStyles"]);
            m_Pressure = Convert.ToInt32(r["Pressure"]);
            m_Containment = Convert.ToInt32(r["Containment"]);
            m_AttackingArea = Convert.ToInt32(r["AttackingArea"]);
            m_DefensiveStyle = Convert.ToInt32(r["DefensiveStyle"]);
            m_BuildUpStyle = Convert.ToInt32(r["BuildUpStyle"]);

		}

		public void LinkTeam(TeamList teamList)
		{
			if (teamList == null) return;
			// The lookup result is stored as returned, so an id with no matching team leaves
			// whatever SearchId gives back for a miss.
			m_Team = (Team)teamList.SearchId(m_teamid);
		}

		public override string ToString()
		{
			// With TacticID 3, a linked team prints its own ToString followed by [3]; with no
			// linked team, the null concatenates as nothing and the result is a leading space
			// followed by [3].
			return m_Team + " [" + m_TacticID.ToString() + "]";
		}
	}

}
