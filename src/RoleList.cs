/*
 * Holds formation roles, each a Role whose Id is an ERole value. erolelist makes one Role per
 * ERole member. RoleList reads every row of the TacticsFormation table as a Role and can be
 * filtered down to the roles of one tactic. Row order is kept without sorting, because TacticList
 * cuts the filtered list into fixed blocks of eleven.
 */
using System;
using System.Data;

namespace PesLib
{
    /// <summary>
    /// A list of roles for formations
    /// </summary>
    /// 
    public class erolelist : IdArrayList
    {
        public erolelist()
            : base(typeof(Role))
        {
            // Enum.GetValues returns the members sorted by their underlying value, so the list
            // follows that order. Each Role gets only an Id, with all other fields left at zero.
            foreach (ERole role in Enum.GetValues(typeof(ERole)))
            {
                Role r = new Role(role);
                Add(r);
            }
        }
    }
	/// <summary>
	/// Summary for RoleList.
	/// </summary>
	/// 
	public class RoleList : IdArrayList
	{
        
		public RoleList() : base (typeof(Role))
		{
		}

        /// <summary>
        /// Adds references to the matching Role objects in rl's order rather than new objects, so
        /// editing a role through the filtered list changes it in rl too.
        /// </summary>
        public RoleList(Int32 id , RoleList rl)
            : base(typeof(Role))
        {
            foreach(Role r in rl){
                if (r.TacticID == id)
                    this.Add(r);
            }
        
        }

        public RoleList(DataSet PesDataset): base(typeof(Role))
        {
            DataTable t = PesDataset.Tables["TacticsFormation"];
            Load(t);

        }

        /// <summary>
        /// Rows are added in table order with no SortId; TacticList relies on this order to put
        /// each role into a lineup slot.
        /// </summary>
        private void Load(DataTable formationsTable)
        {
            Clear();

            // Formations	    	        	
            for (int i=0;i<formationsTable.Rows.Count;i++)
            {
                DataRow r = formationsTable.Rows[i];                
                Role f = new Role(r);
                Add (f);
            } // for
        }

	}

	/// <summary>
	/// role
	/// </summary>
	public class Role: IdObject
	{
		private int m_TacticID;
        private ERole m_PositionRole; //identify the role, but using only ERole.
        private int m_XPosition;
        private int m_YPosition;
        private int m_PlayerIndex;
        private int m_FormationIndex;


        /// <summary>
        /// Reads and writes the Id; setting it leaves PositionRole unchanged, so the two may differ
        /// after an edit.
        /// </summary>
        public ERole RoleId
        {
            get
            {
                return (ERole)Id;
            }
            set
            {
                Id = (int)value;
            }
        }
		public int TacticID {get{return m_TacticID;} set{m_TacticID = value;}}
        public ERole PositionRole { get { return m_PositionRole; } set { m_PositionRole = value; } }
        public int XPosition { get { return m_XPosition; } set { m_XPosition = value; } }
        public int YPosition { get { return m_YPosition; } set { m_YPosition = value; } }
        public int PlayerIndex { get { return m_PlayerIndex; } set { m_PlayerIndex = value; } }
        public int FormationIndex { get { return m_FormationIndex; } set { m_FormationIndex = value; } }

        public Role(ERole eRole): base((int)eRole)
        {
        }

        public Role(Int32 roleId) : base (roleId)
		{
        }

        /// <summary>
        /// The Id is taken from PositionRole, so roles from different formations share Ids and an
        /// Id does not single out a row.
        /// </summary>
        public Role(DataRow r)
            : base(Convert.ToInt32(r["PositionRole"]))
		{
			Load(r);
		}


        public void Load(DataRow r)
        {
            m_TacticID = Convert.ToInt32(r["TacticID"]);
            m_FormationIndex = Convert.ToInt32(r["FormationIndex"]);
            m_PositionRole = (ERole)Convert.ToInt32(r["PositionRole"]);

            m_XPosition = Convert.ToInt32(r["XPosition"]);
            m_YPosition = Convert.ToInt32(r["YPosition"]);
            m_PlayerIndex = Convert.ToInt32(r["PlayerIndex"]);
         }

        /// <summary>
        /// Labels come from RoleId, that is the Id, not PositionRole; an ERole value not listed
        /// here yields an empty string.
        /// </summary>
        public override string ToString()
        {
            switch (this.RoleId)
            {
                case ERole.Goalkeeper: return "Goalkeeper";
                case ERole.Right_Back: return "Right Back";
                case ERole.Central_Back: return "Central Back";
                case ERole.Left_Back: return "Left Back";
                case ERole.Defensive_Midfielder: return "Defensive Midfielder";
                case ERole.Right_Midfielder: return "Right Midfielder";
                case ERole.Central_Midfielder: return "Central Midfielder";
                case ERole.Left_Midfielder: return "Left Midfielder";
                case ERole.Attacking_Midfielder: return "Advanced Midfielder";
                case ERole.Central_Forward: return "Central Forward";
                case ERole.Left_Wing_Forward: return "Left Wing Forward";
                case ERole.Right_Wing_Forwards: return "Right Wing Forward";
                case ERole.Supporting_Striker: return "Supporting Striker";
                default: return(String.Empty);
            }

        }
    }
}
