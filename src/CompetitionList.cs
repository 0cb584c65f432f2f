/*
 * Builds the competition model from a dataset in stages whose order matters. Load turns each
 * Competition row into a Competition with an empty stage list. FillFromregulation then attaches
 * each CompetitionRegulation row as a stage and sets the type for league stages.
 * FillFromLeagueTeamLinks then joins teams from PesEnviroment.Teams to competitions.
 * Competition.Load never sets the type, so FillFromregulation has to run before
 * FillFromLeagueTeamLinks and before a LeagueList is built, or no competition is seen as a league.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace PesLib
{
	/// <summary>
	/// A list of Competitions
	/// </summary>
	public class CompetitionList : IdArrayList
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public CompetitionList() : base(typeof(Competition))
		{
		}

		/// <summary>
		/// Contructor
		/// </summary>
		/// <param name="PesDataSet">Dataset where the info is stored</param>
		public CompetitionList(DataSet PesDataSet) : base(typeof(Competition))
		{
			Load(PesDataSet);
		}

		/// <summary>
		/// Loads the info thru a Dataset
		/// </summary>
		/// <param name="PesDataSet">Dataset where all the info is stored</param>
		public void Load(DataSet PesDataSet)
		{
			DataTable tournamentTable = PesDataSet.Tables["Competition"];
			Load(tournamentTable);
		}

		/// <summary>
		/// Loads the comptition info thru a dataTable
		/// </summary>
		/// <param name="t">The datatable where all the info is storaged</param>
		public void Load(DataTable t)
		{
			// Rows are added in table order and no SortId call follows, so the list keeps the
			// table's row order.
			Clear();
			for(int i=0;i<t.Rows.Count;i++)
			{
				Competition s = new Competition(t.Rows[i]);
				Add(s);
			}
		}

		public void FillFromLeagueTeamLinks(DataSet PesDataSet)
		{
            // Without a loaded team list nothing is linked; the method returns before reading the
            // CompetitionEntry table.
            if (PesEnviroment.Teams == null)
            {
                return;
            }

			DataTable competitionEntryTable = PesDataSet.Tables["CompetitionEntry"];
			for(int i=0;i<competitionEntryTable.Rows.Count;i++)
			{
				DataRow r = competitionEntryTable.Rows[i];
				int teamId = Convert.ToInt32(r["TeamID"]);
				int competitionId = Convert.ToInt32(r["CompetitionID"]);
				Team team = (Team)PesEnviroment.Teams.SearchId(teamId);
				// Entries whose team or competition id does not resolve are skipped, so a partial
				// table links only the pairs that match.
				if (team == null)
				{
					continue;
				}

				Competition competitions = (Competition)this.SearchId(competitionId);
				if (competitions == null)
				{
					continue;
				}

				// Each entry row adds the team again with no duplicate check, so a repeated row
				// lists the team twice in PlayingTeams and in playinincomps.
				competitions.LinkTeam(team);

				// update link
				if(competitions.competitiontype == ECompetitonType.League || competitions.competitiontype == ECompetitonType.League_2_seasons)
					team.League = competitions;

				
				// A team in several league competitions keeps only the last one processed as its
				// League, while playinincomps collects every competition it enters.
				team.playinincomps.Add (competitions);
			}
		}

        public void FillFromregulation(DataSet PesDataSet)
        {
            DataTable regulationTable = PesDataSet.Tables["CompetitionRegulation"];
            for (int i = 0; i < regulationTable.Rows.Count; i++)
            {
                DataRow r = regulationTable.Rows[i];
                // The owning competition is found through TournamentID, the same column
                // CompetitionRegultaion stores as Parentid; rows with no matching competition are
                // skipped.
                int compId = Convert.ToInt32(r["TournamentID"]);
                
                Competition competitions = (Competition)this.SearchId(compId);
                if (competitions == null)
                {
                    continue;
                }

				// Only league types are copied up. A competition whose stages are all of other
				// types keeps the type it had, which after Load is the enum's default. With
				// several league stages, the last row wins.
				CompetitionRegultaion cr = new CompetitionRegultaion(r);

				//The Competition can be already assigned 
				if(cr.competitiontype == ECompetitonType.League || cr.competitiontype == ECompetitonType.League_2_seasons)
					competitions.competitiontype = cr.competitiontype;

                // Every matched regulation row is appended, so stages ends up in the table's row
                // order.
                competitions.stages.Add(cr);
            }
        }

        /// <summary>
        /// Looks up by id only; it does not check that the competition is a league.
        /// </summary>
        public Competition SearchLeague(int compid)
        {
            return (Competition)this.SearchId(compid);  
        }
	}

	/// <summary>
	/// A Competition
	/// </summary>
	public class Competition : IdObject
	{
        /// <summary>
        /// Load replaces this with a new empty list each time it runs, so reloading a row drops
        /// stages added by FillFromregulation.
        /// </summary>
        private List<CompetitionRegultaion> m_stages;

		private EConfederation m_Zone;                  //where it plays
		private int m_ParentID; 
		private string m_CompetitionName;
		private ETeamType m_TeamType;   //humans, humans & aiteams, aiteams or  national

        /// <summary>
        /// Contants if the compertion uses officlal names
        /// </summary>
        private bool m_Licensed;                 //identidies if the competition is licensed.

        /// <summary>
        /// The stage level type.
        /// </summary>
		private ECompetitonType m_competitiontype;

        public List<CompetitionRegultaion> stages { get { return m_stages; } set { m_stages = value; } }

		public EConfederation Zone {get{return m_Zone;} set{m_Zone = value;}}
		public int ParentID {get{return m_ParentID;} set{m_ParentID = value;}}
		public string CompetitionName {get{return m_CompetitionName;} set{m_CompetitionName = value;}}
		public ETeamType TeamType {get{return m_TeamType;} set{m_TeamType = value;}}
		public bool Licensed {get{return m_Licensed;} set{m_Licensed = value;}}
		public ECompetitonType competitiontype{get{return m_competitiontype;} set{m_competitiontype = value;}}
        public TeamList PlayingTeams{get{return m_PlayingTeams;} set{m_PlayingTeams = value;}}

        /// <summary>
        /// Teams linked to the competition
        /// </summary>
        TeamList m_PlayingTeams = new TeamList();

		public Competition(DataRow r) : base(Convert.ToInt32(r["ID"]))
		{
			Load(r);
		}

		public void Load(DataRow r)
		{
            m_stages = new List<CompetitionRegultaion>();

            // The casts do not check that the stored numbers are defined members of the enums.
            m_Zone = (EConfederation)Convert.ToInt32 (r["Zone"]);
			m_ParentID = Convert.ToInt32 (r["ParentID"]);
			m_CompetitionName = r["CompetitionName"].ToString();
			m_TeamType = (ETeamType)Convert.ToInt32 (r["TeamType"]);
			// Any nonzero value counts as licensed.
			m_Licensed = Convert.ToInt32 (r["Licensed"]) == 0 ? false:true;
		}

		/// <summary>
		/// Link a team
		/// </summary>
		/// <param name="team">the team.</param>
		public void LinkTeam(Team team)
		{
			// A null team is ignored rather than added.
			if (team == null) 
			{ 
				return;
			}
			m_PlayingTeams.Add(team);
		}

		public override string ToString()
		{
			// For example, a competition named Cup with Id 12 shows as Cup [12].
			return m_CompetitionName + " [" + Id.ToString() + "]";
		}

	}

    /// <summary>
    /// Summary for CompetitionRegultaion.
    /// </summary>
    public class CompetitionRegultaion : IdObject
    {
        private ECompetitonType m_competitiontype;
        private int m_Divison1ID;
        private int m_Divison2ID;
        private int m_Parentid;
        private int m_TotalTeams;
        private int m_TeamsinGroup;
        private string m_StageName;  //display name. For example, "Round of 32"

        private int m_Unkown1_11bits;
        private int m_Unkown2_8bits;
        private int m_unkown3_32bits;
        private int m_3rd_place;

        public ECompetitonType competitiontype { get { return m_competitiontype; } set { m_competitiontype = value; } }
        public int Divison1ID { get { return m_Divison1ID; } set { m_Divison1ID = value; } } //stagenumber
        public int Divison2ID { get { return m_Divison2ID; } set { m_Divison2ID = value; } } //stageleg
        public int Parentid { get { return m_Parentid; } set { m_Parentid = value; } } //competition id
        public int TotalTeams { get { return m_TotalTeams; } set { m_TotalTeams = value; } }
        public int TeamsinGroup { get { return m_TeamsinGroup; } set { m_TeamsinGroup = value; } }
        public string StageName { get { return m_StageName; } set { m_StageName = value; } }

        public int Unkown1_11bits { get { return m_Unkown1_11bits; } set { m_Unkown1_11bits = value; } }
        public int Unkown2_8bits { get { return m_Unkown2_8bits; } set { m_Unkown2_8bits = value; } }
        public int unkown3_32bits { get { return m_unkown3_32bits; } set { m_unkown3_32bits = value; } }
        public int _3rd_place { get { return m_3rd_place; } set { m_3rd_place = value; } }

        /// <summary>
        /// The Id comes from RegulationID, so each stage of one competition carries its own Id
        /// while the stages share Parentid.
        /// </summary>
        public CompetitionRegultaion(DataRow r)
            : base(Convert.ToInt32(r["RegulationID"]))
        {
            Load(r);
        }

        public void Load(DataRow r)
        {      
            m_competitiontype = (ECompetitonType)Convert.ToInt32(r["TournamentType"]);
            m_StageName = r["Name"].ToString();
            m_Divison1ID = Convert.ToInt32(r["Division1ID"]);
            m_Divison2ID = Convert.ToInt32(r["Division2ID"]);
            m_TotalTeams = Convert.ToInt32(r["TotalTeams"]);
            m_TeamsinGroup = Convert.ToInt32(r["TeamsbyGroup"]);
            m_Parentid = Convert.ToInt32(r["TournamentID"]);

            m_Unkown1_11bits = Convert.ToInt32(r["Unkown1_11bits"]);
            m_Unkown2_8bits = Convert.ToInt32(r["Unkown2_8bits"]);
            m_unkown3_32bits = Convert.ToInt32(r["unkown3_32bits"]);
            m_3rd_place = Convert.ToInt32(r["3rdPlace"]);
         
        }
        
        public override string ToString()
        {
            // Shows the display name with the regulation id, such as Round of 32 [5].
            return m_StageName + " [" + Id.ToString() + "]";
        }

    }

    /// <summary>
    /// Summary for LeagueList.
    /// </summary>
    public class LeagueList : IdArrayList
    {

        /// <summary>
        /// Keeps only the competitions whose type is League or League_2_seasons at the moment of
        /// construction. The entries are the same Competition objects as in the source list, and
        /// later type changes do not update membership.
        /// </summary>
        public LeagueList(CompetitionList s_compsList) : base(typeof(Competition))
        {

            foreach (Competition comp in s_compsList)
            {
                if (comp.competitiontype == ECompetitonType.League || comp.competitiontype == ECompetitonType.League_2_seasons)
                {
                    Add(comp);
                }
            }
            

        }

    }
}
