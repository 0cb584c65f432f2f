using System;
using System.Data;
using System.Drawing;
using System.Collections.Generic;

namespace PesLib
{
    public class Team : IdObject 
    {
        /// <summary>
        /// Starts as an empty list, so Filter by competition finds no match for a team until its
        /// competitions are filled in.
        /// </summary>
        private TeamList m_playinincomps = new TeamList();

        
        private int         m_formationid;

        private UInt32      m_ManagerID;
        /// <summary>
        /// Filled only by linkfeedparent. It stays null until then, and also when FeederTeamID
        /// names no loaded team.
        /// </summary>
        private Team        m_FeederTeam;
        private Int32       m_FeederTeamID;

        // Column "TeamID" - ID of the team.
        private Int32       m_TeamID;

        // Pointer to a team structure.  This is which team a B team is
        // affiliated with.
        private Team        m_ParentTeam;

        // Column "ParentTeamID" - ID of this team's parent team
        private Int32       m_ParentTeamID;

        // These three are all links back to other teams.  They are not
        // guaranteed to be filled, nor in any particular order.
        private Team        m_derby1;
        /// <summary>
        /// Filled by TeamList.fillderbys in the order derby rows arrive. A fourth derby for the
        /// same team overwrites derby3.
        /// </summary>
        private Team        m_derby2;
        private Team        m_derby3;

        // The competition this team belongs to.
        private Competition m_League;

        // Column "StadiumID" - home stadium of the team.
        private UInt32      m_StadiumID;

        // Column "TeamSortNumber" - Order of display in searches.
        private UInt32      m_TeamSortNumber;

        // Column "CountryID" - ID of the team's country.
        private Int32       m_CountryID;

        // Column "NonPlayableLeague" - if non-zero, this structure is a dummy
        // placeholder of non-existing teams, like "none" or "waiting for input
        // team"
        private UInt32      m_NonPlayableLeague;

        // Column "unknown".
        private UInt32      m_unknown;

        // Column "AnthemStandingStyle".
        private UInt32      m_AnthemStandingStyle;

        // Column "AnthemPlayersSinging".
        private UInt32      m_AnthemPlayersSinging;

        // Column "AnthemStandingAngle".
        private UInt32      m_AnthemStandingAngle;

        // Column "HasAnthem" - if true, the team has an anthem.
        private Boolean     m_HasAnthem;

        // Column "HasLicensedCoach_1"
        private Boolean     m_HasLicensedCoach_1;
        // Column "HasLicensedCoach_2"
        private Boolean     m_HasLicensedCoach_2;

        // Column "IsFakeTeam_hasfakenamedplayers"
        private Boolean     m_IsFakeTeam_hasfakenamedplayers;

        // Column "IsNationalTeam" - If non-zero, this team's crests are
        // looked up by LicensedAbbreviatedName_forLicensedteamsandNationalTeams.
        private Boolean     m_IsNationalTeam;

        // Column "IsLicensedTeam"
        private Boolean     m_IsLicensedTeam;

        // Column "HasLicensedPlayers"
        private Boolean     m_HasLicensedPlayers;

        // Column "JapaneseName" - The Japanese name for this team.
        private String      m_JapaneseName;

        // Column "SpanishName" - The Spanish name for this team.
        private String      m_SpanishName;

        // Column "GreekName" - The Greek name for this team.
        private String      m_GreekName;

        // Column "EnglishName" - The English name for this team.
        private String      m_EnglishName;

        // Column "LatamName" - The Latin American name for this team.
        private String      m_LatamName;

        // Column "FrenchName" - The French name for this team.
        private String      m_FrenchName;

        // Column "TurkishName" - The Turkish name for this team.
        private String      m_TurkishName;

        // Column "PortugueseName" - The Portuguese name for this team.
        private String      m_PortugueseName;

        // Column "DatabaseName" - The database name for this team.
        private String      m_DatabaseName;

        // Column "GermanName" - The German name for this team.
        private String      m_GermanName;

        // Column "LicensedAbbreviatedName_forLicensedteamsandNationalTeams" -
        // The abbreviation used by licensed and national teams.
        private String      m_LicensedAbbreviatedName_forLicensedteamsandNationalTeams;

        // Column "BrazilianName" - The Brazilian name for this team.
        private String      m_BrazilianName;

        // Column "DutchName" - The Dutch name for this team.
        private String      m_DutchName;

        // Column "SwedishName" - The Swedish name for this team.
        private String      m_SwedishName;

        // Column "ItalianName" - The Italian name for this team.
        private String      m_ItalianName;

        // Column "RussianName" - The Russian name for this team.
        private String      m_RussianName;

        // Column "FakeAbbreviatedName" - The unlicensed abbreviation
        // used by fake teams.
        private String      m_FakeAbbreviatedName;

        // Column "EnglishUSName" - The English-USA name for this
        // team.
        private String      m_EnglishUSName;

        // The next fields are the players with special duties.  These
        // are filled from the PlayerAssignment table.
        public Player       PlayerCaptain;
        public Player       PlayerPenalty;
        public Player       PlayerFreeKick;
        public Player       PlayerLongKick;
        public Player       PlayerLeftCorner;
        public Player       PlayerRightCorner;

        // This is the list of all players assigned to this team.  The first 11
        // in the list are the players; any others are bench players.
        private Roster      m_Roster = new Roster (32);

        // This is the formation used by the team.
        private Tactic      m_Formation = null;

        // Pointer to the team's country structure.
        private Country     m_Country;

        // Pointers to the team's tactic structures.
        private Tactic       m_tactic_0;
        private Tactic       m_tactic_1;
        private Tactic       m_tactic_2;

        // This is the team's primary color.
        private Color       m_TeamColor1;

        // This is the team's secondary color.
        private Color       m_TeamColor2;

        // This is the list of kits assigned to this team.
        private Kit         m_kits;

        // The competitions this team plays in.
        public TeamList playinincomps
        {
            get { return m_playinincomps; }
            set { m_playinincomps = value; }
        }

        public int formationid
        {
            get { return m_formationid; }
            set { m_formationid =value; }


                }

        // Returns the team's manager ID
        public UInt32 ManagerID
        {
            get {return m_ManagerID; }
            set {m_ManagerID=value; }
        }
        // Returns the team's feeder team
        public Team FeederTeam
        {
            get { return m_FeederTeam; }
            set { m_FeederTeam=value; }
        }
        // Returns the ID of the team's feeder team
        public int FeederTeamID
        {
            get { return m_FeederTeamID; }
            set { m_FeederTeamID=value; }
        }
        public Int32 TeamID
        {
            get { return m_TeamID; }
            set { m_TeamID=value;}
        }

        // Returns the team's parent team
        public Team ParentTeam
        {
            get { return m_ParentTeam; }
            set { m_ParentTeam=value; }
        }

        public Int32 ParentTeamID
        {
            get { return m_ParentTeamID; }
            set { m_ParentTeamID=value; }
        }

        // Returns the first derby link
        public Team derby1
        {
            get { return m_derby1; }
            set { m_derby1=value; }
        }

        // Returns the second derby link
        public Team derby2
        {
            get { return m_derby2; }
            set{ m_derby2=value;  }
        }

        // Returns the third derby link
        public Team derby3
        {
            get { return m_derby3; }
            set { m_derby3=value; }
        }

        // Returns the team's league
        public Competition League
        {
            get {return m_League; }
            set {m_League=value; }
        }

        // Returns the team's home stadium.
        public UInt32 StadiumID
        {
            get { return m_StadiumID; }
            set { m_StadiumID=value; }
        }

        // Returns the team's order when displaying searches.
        public UInt32 TeamSortNumber
        {
            get { return m_TeamSortNumber; }
            set { m_TeamSortNumber=value; }
        }

        // Returns the ID of the team's home country.
        public Int32 CountryID
        {
            get { return m_CountryID; }
            set { m_CountryID=value; }
        }

        // Returns the team's "Non playable league" ID.  This is non-zero for
        // stub teams that aren't real, like "none" or "Select A Team", and
        // zero for real teams.
        public UInt32 NonPlayableLeague
        {
            get { return m_NonPlayableLeague; }
            set { m_NonPlayableLeague=value; }
        }

        // Returns the "unknown" column.
        public UInt32 unknown
        {
            get { return m_unknown; }
            set { m_unknown=value; }
        }

        // Returns the "AnthemStandingStyle" column.
        public UInt32 AnthemStandingStyle
        {
            get { return m_AnthemStandingStyle; }
            set { m_AnthemStandingStyle=value; }
        }

        // Returns the "AnthemPlayersSinging" column.
        public UInt32 AnthemPlayersSinging
        {
            get { return m_AnthemPlayersSinging; }
            set { m_AnthemPlayersSinging=value; }
        }

        // Returns the "AnthemStandingAngle" column.
        public UInt32 AnthemStandingAngle
        {
            get { return m_AnthemStandingAngle; }
            set { m_AnthemStandingAngle=value; }
        }

        // Returns TRUE if the team has an anthem play for it.
        public Boolean HasAnthem
        {
            get { return m_HasAnthem; }
            set { m_HasAnthem=value; }
        }

        // Returns TRUE if the team has a licensed coach
        public Boolean HasLicensedCoach_1
        {
            get { return m_HasLicensedCoach_1; }
            set { m_HasLicensedCoach_1=value; }
        }

        // Returns TRUE if the team has a licensed coach
        public Boolean HasLicensedCoach_2
        {
            get { return m_HasLicensedCoach_2; }
            set { m_HasLicensedCoach_2=value; }
        }

        // Returns TRUE if the team has fake named players
        public Boolean IsFakeTeam_hasfakenamedplayers
        {
            get { return m_IsFakeTeam_hasfakenamedplayers; }
            set { m_IsFakeTeam_hasfakenamedplayers=value; }
        }

        // Returns TRUE if the team is a national team
        public Boolean IsNationalTeam
        {
            get { return m_IsNationalTeam; }
            set { m_IsNationalTeam=value; }
        }

        // Returns TRUE if the team is licensed
        public Boolean IsLicensedTeam
        {
            get { return m_IsLicensedTeam; }
            set { m_IsLicensedTeam=value; }
        }

        // Returns TRUE if the team has licensed players
        public Boolean HasLicensedPlayers
        {
            get { return m_HasLicensedPlayers; }
            set { m_HasLicensedPlayers=value; }
        }

        // Returns the team's Japanese name
        public String JapaneseName
        {
            get { return m_JapaneseName; }
            set { m_JapaneseName=value; }
        }

        // Returns the team's Spanish name
        public String SpanishName
        {
            get { return m_SpanishName; }
            set { m_SpanishName=value; }
        }

        // Returns the team's Greek name
        public String GreekName
        {
            get { return m_GreekName; }
            set { m_GreekName=value; }
        }

        // Returns the team's English name
        public String EnglishName
        {
            get { return m_EnglishName; }
            set { m_EnglishName=value; }
        }

        // Returns the team's Latin American name
        public String LatamName
        {
            get { return m_LatamName; }
            set { m_LatamName=value; }
        }

        // Returns the team's French name
        public String FrenchName
        {
            get { return m_FrenchName; }
            set { m_FrenchName=value; }
        }

        // Returns the team's Turkish name
        public String TurkishName
        {
            get { return m_TurkishName; }
            set { m_TurkishName=value; }
        }

        // Returns the team's Portuguese name
        public String PortugueseName
        {
            get { return m_PortugueseName; }
            set { m_PortugueseName=value; }
        }

        // Returns the team's database name
        public String DatabaseName
        {
            get { return m_DatabaseName; }
            set { m_DatabaseName=value; }
        }

        // Returns the team's German name
        public String GermanName
        {
            get { return m_GermanName; }
            set { m_GermanName=value; }
        }

        // Returns the team's abbreviation for licensed and national teams.
        public String LicensedAbbreviatedName_forLicensedteamsandNationalTeams
        {
            get { return m_LicensedAbbreviatedName_forLicensedteamsandNationalTeams; }
            set { m_LicensedAbbreviatedName_forLicensedteamsandNationalTeams=value; }
        }

        // Returns the team's Brazilian name
        public String BrazilianName
        {
            get { return m_BrazilianName; }
            set { m_BrazilianName=value; }
        }

        // Returns the team's Dutch name
        public String DutchName
        {
            get { return m_DutchName; }
            set { m_DutchName=value; }
        }

        // Returns the team's Swedish name
        public String SwedishName
        {
            get { return m_SwedishName; }
            set { m_SwedishName=value; }
        }

        // Returns the team's Italian name
        public String ItalianName
        {
            get { return m_ItalianName; }
            set { m_ItalianName=value; }
        }

        // Returns the team's Russian name
        public String RussianName
        {
            get { return m_RussianName; }
            set { m_RussianName=value; }
        }

        // Returns the team's fake abbreviated name, used for fake teams.
        public String FakeAbbreviatedName
        {
            get { return m_FakeAbbreviatedName; }
            set { m_FakeAbbreviatedName=value; }
        }

        // Returns the team's English-USA (!) name.
        public String EnglishUSName
        {
            get { return m_EnglishUSName; }
            set { m_EnglishUSName=value; }
        }

        // Returns a team's country
        public Country Country
        {
            get
            {
                return m_Country;
            }
            set
            {
                // Assigning the same country again returns early and changes nothing.
                if (value == m_Country)
                    return;

                // Establish the new value
                m_Country = value;
            }
        }

        // Returns the team's personal tactic 0
        public Tactic tactic_0
        {
            get { return m_tactic_0; }
            set { m_tactic_0=value;  }
        }

        // Returns the team's personal tactic 1
        public Tactic tactic_1
        {
            get { return m_tactic_1; }
            set { m_tactic_1=value; }
        }

        // Returns the team's personal tactic 2
        public Tactic tactic_2
        {
            get { return m_tactic_2; }
            set { m_tactic_2=value; }
        }

        // Returns the team's primary color.
        public Color TeamColor1
        {
            get { return m_TeamColor1; }
            set{ m_TeamColor1=value; }
        }

        // Returns the team's secondary color.
        public Color TeamColor2
        {
            get { return m_TeamColor2; }
            set { m_TeamColor2=value; }
        }


        // Returns the team's personal kit list
        public Kit kits
        {
            get { return m_kits; }
            set { m_kits=value; }
        }


        // Class constructor.  Builds a team from a row of the teams table.
        public Team(DataRow recTeams) : base (Convert.ToInt32 (recTeams["TeamID"]))
        {
            // All the actual game work is done in the Load function.
            Load(recTeams);
        }

        // Loads a team from a DataRowCollection row.
        public void Load(DataRow  r)
        {
            // Convert throws on DBNull or an out-of-range value, so every one of these columns
            // must exist and hold a number, or loading the whole team fails.
            m_ManagerID = Convert.ToUInt32(r["ManagerID"]);
            m_FeederTeamID = Convert.ToInt32(r["FeederTeamID"]);

            // Kept equal to the base Id, because the constructor passes the same TeamID column to
            // the base class.
            m_TeamID= Convert.ToInt32(r["TeamID"]);

            m_ParentTeamID=Convert.ToInt32(r["ParentTeamID"]);

            m_StadiumID = Convert.ToUInt32(r["StadiumID"]);
            m_TeamSortNumber=Convert.ToUInt32(r["TeamSortNumber"]);
            m_CountryID = Convert.ToInt32(r["CountryID"]);
            m_NonPlayableLeague=Convert.ToUInt32(r["NonPlayableLeague"]);

            m_unknown=Convert.ToUInt32(r["unknown"]);

            m_AnthemStandingStyle=Convert.ToUInt32(r["AnthemStandingStyle"]);
            m_AnthemPlayersSinging=Convert.ToUInt32(r["AnthemPlayersSinging"]);
            m_AnthemStandingAngle=Convert.ToUInt32(r["AnthemStandingAngle"]);

            // Now we fill in the Boolean values for these next several fields:
            // any non-zero value is true.
            m_HasAnthem = Convert.ToUInt32(r["HasAnthem"]) == 0 ? false : true;
            m_HasLicensedCoach_1=Convert.ToUInt32(r["HasLicensedCoach_1"]) == 0 ? false : true;
            m_HasLicensedCoach_2=Convert.ToUInt32(r["HasLicensedCoach_2"]) == 0 ? false : true;

            m_IsFakeTeam_hasfakenamedplayers = Convert.ToUInt32(r["IsFakeTeam_hasfakenamedplayers"]) == 0 ? false : true;
            m_IsNationalTeam=Convert.ToUInt32(r["IsNationalTeam"]) == 0 ? false : true;
            m_IsLicensedTeam=Convert.ToUInt32(r["IsLicensedTeam"]) == 0 ? false : true;
            m_HasLicensedPlayers=Convert.ToUInt32(r["HasLicensedPlayers"]) == 0 ? false : true;

            // Now the team names.
            m_JapaneseName=r["JapaneseName"].ToString();
            m_SpanishName=r["SpanishName"].ToString();
            m_GreekName=r["GreekName"].ToString();
            m_EnglishName=r["EnglishName"].ToString();
            m_LatamName=r["LatamName"].ToString();
            m_FrenchName=r["FrenchName"].ToString();
            m_TurkishName=r["TurkishName"].ToString();
            m_PortugueseName=r["PortugueseName"].ToString();
            m_DatabaseName=r["DatabaseName"].ToString();
            m_GermanName=r["GermanName"].ToString();
            m_LicensedAbbreviatedName_forLicensedteamsandNationalTeams=r["LicensedAbbreviatedName_forLicensedteamsandNationalTeams"].ToString();
            m_BrazilianName=r["BrazilianName"].ToString();
            m_DutchName=r["DutchName"].ToString();
            m_SwedishName=r["SwedishName"].ToString();
            m_ItalianName=r["ItalianName"].ToString();
            m_RussianName=r["RussianName"].ToString();
            m_FakeAbbreviatedName=r["FakeAbbreviatedName"].ToString();
            m_EnglishUSName=r["EnglishUSName"].ToString();
        }

        // Builds the links that point a team to its feeder team
        // and to its parent team
        public void linkfeedparent(TeamList teamlist)
        {
            // If we weren't passed a TeamList, skip out
            if (teamlist == null)
                return;

            // Link to the feeder teams
            m_FeederTeam = (Team)  teamlist.SearchId(m_FeederTeamID);

            // Link to the parent team
            m_ParentTeam = (Team)  teamlist.SearchId(m_ParentTeamID);
        }

        // Builds the teams' link to the country list.
        public void LinkCountry(CountryList countryList)
        {
            // If we weren't passed a country list, skip out
            if (countryList == null)
                return;

            // Link to the country
            m_Country = (Country)   countryList.SearchId(m_CountryID);
        }



        /// <summary>
        /// Each matching tactic gets its team set, even ones past the third, but only the first
        /// three found, in list order, are kept in tactic_0 to tactic_2. With fewer than three
        /// matches the remaining slots keep their old values and are not cleared.
        /// </summary>
        public void assingtactics(TacticList tacticslist)
        {
            List<Tactic> templist = new List<Tactic>();
            // Link tactics from all structures with a specified ID number.
            foreach (Tactic  t in tacticslist)
            {
                if (t.teamid == this.TeamID)
                {
                    t.team = this;
                    templist.Add(t);
                }
            }
            // Keep up to three of them.
            if (templist.Count > 0)
                m_tactic_0 = templist[0];
            if (templist.Count > 1)
                m_tactic_1 = templist[1];
            if (templist.Count > 2)
                m_tactic_2 = templist[2];
        }

        // Removes a player from a team by looking up his roster entry.
        public void RemoveTeamPlayer(Player player)
        {
            // If the player is not on this roster, nothing is removed and no roles change.
            TeamPlayer teamPlayer = m_Roster.SearchTeamPlayer(player);

            if (teamPlayer != null)
            {
                RemoveTeamPlayer(teamPlayer);
            }

        }

        // Removes a player from a team, and adjusts the bench accordingly.  Note
        // that this takes a TeamPlayer structure, not an actual player, because
        // it supports bench players by player number.
        public void RemoveTeamPlayer (TeamPlayer teamPlayer)
        {
            // Pull this player off the roster.
            m_Roster.Remove(teamPlayer);
            // Done before any re-picking, so the removed player can no longer be found in the
            // roster when roles are reassigned.
            teamPlayer.Player.NotPlayFor(this);

            // If the removed player is a starter, put the first bench player
            // into the starting lineup in his place.
            if (teamPlayer.OrderNumber < 11)
            {
                // Move the first benchwarmer into the starting lineup
                AssignRoleToSubstitute(teamPlayer);

                // Move the roster structure order back to what it should be
                m_Roster.SortRoster();

                // Adjust the bench structures.
                AssignBench(teamPlayer);
            }

            // If the removed player is a benchwarmer, just rebuild the
            // bench.
            else 
            {
                AssignBench(teamPlayer);
            }

            // Reassign the set-piece and special roles that the removed
            // player held.
            if (PlayerCaptain == teamPlayer.Player)
            {
                AssignCaptain();
            }
            if (PlayerFreeKick == teamPlayer.Player)
            {
                AssignFreeKick();
            }
            if (PlayerLongKick == teamPlayer.Player)
            {
                AssignLongFreeKick();
            }
            if (PlayerPenalty == teamPlayer.Player)
            {
                AssignPenalty();
            }
            if (PlayerLeftCorner == teamPlayer.Player)
            {
                AssignLeftCorner();
            }
            if (PlayerRightCorner == teamPlayer.Player)
            {
                AssignRightCorner();
            }
        }

        // Walks the roster slots after the starting 11.
        public void AssignRoleToSubstitute(int ordernumber)
        {


            for (int i = 11; i < m_Roster.Count; ++i)
            {
            }

        }

        // Moves the first bench player into the starting position of the
        // removed player.
        public void AssignRoleToSubstitute(TeamPlayer teamPlayer)
        {
            // Now put the new player into the starting lineup first
            int iOrderNumber = teamPlayer.OrderNumber;

            // Runs after the removed starter has left the roster, so index 10 is the first bench
            // player. Assumes at least 11 entries after removal. With 10 or fewer, this indexer
            // fails because there is no bench player to promote.
            TeamPlayer  emptyStartingPosition = (TeamPlayer)m_Roster[10];

            // The bench player takes over the removed starter's slot number. This only holds the
            // right order once SortRoster runs afterwards.
            emptyStartingPosition.OrderNumber = iOrderNumber;
        }

        // Used when a team player is removed from your team: renumbers the
        // bench players by their place in the roster.
        public void AssignBench (TeamPlayer teamPlayer)
        {
            // Retrieve the position of this teamplayer, and abandon ship
            // if it does not exist.
            int iOrderNumber = teamPlayer.OrderNumber;
            // A removed order number at or past the new roster count returns without renumbering.
            // For example, removing the last bench player, number 17, from an 18-man roster leaves
            // 17 entries, so the bench keeps its numbers.
            if (iOrderNumber >= m_Roster.Count)
                return;

            // Every bench player gets his roster position as order number
            for (int i = 11; i < m_Roster.Count; ++i)
            {
                TeamPlayer newBwarmer = (TeamPlayer)m_Roster[i];

                // Move up to fill the gap.
                newBwarmer.OrderNumber = i;
            }
        }

        // Counts the bench players.
        public void AssignBench()
        {
            // Count the players on the bench.
            Int32 position = 0;
            // Counts entries with order number 11 or above. The count is computed here but nothing
            // else in the method uses it.
            foreach (TeamPlayer hp in m_Roster)
            {
                if (hp.OrderNumber >= 11 )
                     position++;
            }


            for (int i = position; i < 7; i++)
            {
                foreach (TeamPlayer hp in m_Roster)
                {
                }
            }
        }

        // Give the captaincy to a starting player.
        public void AssignCaptain()
        {

            // The loop never breaks, so the last starter in roster order becomes captain. With no
            // starters, the captain field keeps its previous value, even if that player has just
            // been removed.
            foreach (TeamPlayer t in m_Roster)
            {
                // Skip the bench players
                if (t.OrderNumber>=11)
                continue;
                PlayerCaptain = t.Player;
            }
        }
        // Give the penalty duty to a starting player.
        public void AssignPenalty()
        {

            // Like the captain pick, this keeps the last starter found. With no starters, the old
            // penalty taker stays.
            foreach (TeamPlayer t in m_Roster)
            {
                // Skip the bench players
                if (t.OrderNumber >= 11)
                    continue;
                PlayerPenalty = t.Player;
            }
        }




        // Find the best freekick taker.
        public void AssignFreeKick()
        {
            // Starting at -1 lets any rating of 0 or more win. The >= comparison means that on a
            // tie, the later starter in roster order takes the duty.
            Int32 iBestValue = -1;
            TeamPlayer tpBestPlayer = null;
            foreach (TeamPlayer t in m_Roster)
            {
                // Skip the bench players.
                if (t.OrderNumber >= 11)
                    continue;

                // If this player has the highest Free Kick on the team, he
                // gets the title.
                Int32 iPlaceKicking = t.Player.PlaceKicking;
                if (iPlaceKicking >= iBestValue)
                {
                    tpBestPlayer = t;
                    iBestValue = iPlaceKicking;
                }
            }
            // With no starters, the old taker is left in place.
            if (tpBestPlayer != null)
            {
                PlayerFreeKick = tpBestPlayer.Player;
            }
        }



        // Find the best longrange freekick taker.
        public void AssignLongFreeKick()
        {
            // This uses the same PlaceKicking rating and the same tie rule as the short free kick,
            // so both duties usually go to the same player.
            Int32 iBestValue = -1;
            TeamPlayer tpBestPlayer = null;
            foreach (TeamPlayer t in m_Roster)
            {
                // Skip the bench players.
                if (t.OrderNumber >= 11)
                    continue;

                // If this player has the highest Free Kick on the team, he
                // gets the title.
                Int32 iPlaceKicking = t.Player.PlaceKicking;
                if (iPlaceKicking >= iBestValue)
                {
                    tpBestPlayer = t;
                    iBestValue = iPlaceKicking;
                }
            }
            if (tpBestPlayer != null)
            {
                PlayerLongKick = tpBestPlayer.Player;
            }
        }

        // Find the best left corner kick taker.
        public void AssignLeftCorner()
        {
            // Ranked by LoftedPass. A tie goes to the later starter, and with no starters the old
            // taker stays.
            Int32 iBestValue = -1;
            TeamPlayer tpBestPlayer = null;
            foreach (TeamPlayer t in m_Roster)
            {
                // Skip the bench players.
                if (t.OrderNumber >= 11)
                    continue;

                // If this player has the highest Lofted Pass on the team, he
                // gets the title.
                Int32 iLoftedPass = t.Player.LoftedPass;
                if (iLoftedPass >= iBestValue)
                {
                    tpBestPlayer = t;
                    iBestValue = iLoftedPass;
                }
            }
            if (tpBestPlayer != null)
            {
                PlayerLeftCorner = tpBestPlayer.Player;
            }
        }


        // Find the best right corner kick taker.
        public void AssignRightCorner()
        {
            // Same ranking as the left corner, so both corner duties go to the same starter.
            Int32 iBestValue = -1;
            TeamPlayer tpBestPlayer = null;
            foreach (TeamPlayer t in m_Roster)
            {
                // Skip the bench players.
                if (t.OrderNumber >= 11)
                    continue;

                // If this player has the highest Lofted Pass on the team, he
                // gets the title.
                Int32 iLoftedPass = t.Player.LoftedPass;
                if (iLoftedPass >= iBestValue)
                {
                    tpBestPlayer = t;
                    iBestValue = iLoftedPass;
                }
            }
            if (tpBestPlayer != null)
            {
                PlayerRightCorner = tpBestPlayer.Player;
            }
        }

        // Adds a player to the team as a bench player.  Note that we don't
        // dole out roles for player positions.
        public TeamPlayer AddTeamPlayer(Player player)
        {
            TeamPlayer newGuy = new TeamPlayer(player);

            // Attach it to the team
            AddTeamPlayer (newGuy);
            return newGuy;
        }
        /// <summary>
        /// The new player's order number is the roster count, so he goes straight onto the bench as
        /// long as at least 11 players are already listed. No special duties are assigned here.
        /// </summary>
        public void AddTeamPlayer(TeamPlayer teamPlayer)
        {
            // The new player goes to the end of the roster.
            teamPlayer.OrderNumber =  m_Roster.Count ;

            // We also need a free jersey number.
            teamPlayer.m_jerseynumber = m_Roster.GetFreeNumber();

            // Finally, let him know what his team is.
            teamPlayer.Team = this ;

            // Attach it to the team
            m_Roster.Add (teamPlayer);

            // Let the player add himself to the team, too
            teamPlayer.Player.PlayFor(this);
        }

        // Returns the file names of the crests for the team.  National teams
        // get three flag files; other teams get nine emblem files: the plain
        // crests, then the "b" and the "w" variants.
        public String[] getcrests()
        {
            // The team ID is zero-padded to four digits, for example 42 becomes "0042". National
            // teams replace it with their abbreviation.
            String tempstring = this.Id.ToString("D4");

            if (m_IsNationalTeam)
            {
                tempstring = m_LicensedAbbreviatedName_forLicensedteamsandNationalTeams;
                // The national team check comes first, so a team flagged as both national and
                // licensed gets flag files, not emblems.
                return new string[]{       @"common/render/symbol/flag/flag_" + tempstring +@".png",
                                           @"common/render/symbol/flag/flag_" + tempstring +@"_l.png",
                                           @"common/render/symbol/flag/flag_" + tempstring +@"_ll.png"};
            }
            else if (m_IsLicensedTeam)
                return new string[]{       @"common/render/symbol/flag/emblem_" +   tempstring +@"_r.png",
                                            @"common/render/symbol/flag/emblem_" + tempstring +@"_r_l.png",
                                            @"common/render/symbol/flag/emblem_" + tempstring +@"_r_ll.png",
                                            @"common/render/symbol/flag/emblem_" + tempstring +@"_r_b.png",
                                            @"common/render/symbol/flag/emblem_" + tempstring +@"_r_b_l.png",
                                            @"common/render/symbol/flag/emblem_" + tempstring +@"_r_b_ll.png",
                                            @"common/render/symbol/flag/emblem_" + tempstring +@"_r_w.png",
                                            @"common/render/symbol/flag/emblem_" + tempstring +@"_r_w_l.png",
                                            @"common/render/symbol/flag/emblem_" + tempstring +@"_r_w_ll.png"};
            else
                return new string[]{       @"common/render/symbol/flag/emblem_" + tempstring + @"_f.png",
                                            @"common/render/symbol/flag/emblem_" + tempstring + @"_f_l.png",
                                            @"common/render/symbol/flag/emblem_" + tempstring + @"_f_ll.png",
                                            @"common/render/symbol/flag/emblem_" + tempstring + @"_f_b.png",
                                            @"common/render/symbol/flag/emblem_" + tempstring + @"_f_b_l.png",
                                            @"common/render/symbol/flag/emblem_" + tempstring + @"_f_b_ll.png",
                                            @"common/render/symbol/flag/emblem_" + tempstring + @"_f_w.png",
                                            @"common/render/symbol/flag/emblem_" + tempstring + @"_f_w_l.png",
                                            @"common/render/symbol/flag/emblem_" + tempstring + @"_f_w_ll.png"};
        }

        // Returns the list of all players on the team
        public Roster Roster
        {
            get { return m_Roster; }
        }

        // Returns the current formation
        public Tactic Formation
        {
            get { return m_Formation; }
            set 
            { 
                // Setting null clears the formation but leaves formationid at its old value.
                m_Formation = value;
                if (m_Formation != null)
                {
                    m_formationid = m_Formation.Id;
                }
            }
        }

        // Converts a team into a string - just returns the English name.
        public override String ToString()
        {
            // Returns null if the team has no English name set.
            return m_EnglishName;
        }
    }
}
