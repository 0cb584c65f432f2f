/*
 * Keeps process-wide static lists built from one shared DataSet, which must be set in pesdataset
 * before LoadLists runs. LoadLists builds each list whose flag is set and then links the lists in
 * a fixed order. Kits go to teams, boots and gloves to players, players into rosters, competitions
 * and leagues to teams, players and teams to countries, and tactics to teams. Most link steps
 * check that both lists exist rather than checking flags, so lists left from an earlier call take
 * part. A list whose flag is clear is left as it was.
 */
using System;
using System.Data;

namespace PesLib
{
    public class PesEnviroment
    {
        private static DataSet m_pesdataset;
        public static DataSet pesdataset
        {
            get { return m_pesdataset; }
            set { m_pesdataset = value; }
        }

        private static erolelist s_eRoleList = null;
        private static RoleList s_RoleList = null;
        private static TacticList m_unused_TacticList = null;
        private static TacticList s_TacticList = null;
        private static KitList s_KitList = null;
        private static CountryList s_CountryList = null;
        private static BallList s_BallList = null;
        private static ShoesList s_ShoesList = null;
        private static GlovesList s_GloveList = null;
        private static CompetitionList s_compsList = null;
        private static LeagueList s_leaguelist = null;
        private static TeamList s_TeamList = null;
        private static FreeAgentList s_FreeAgentList = null;
        private static PlayerList s_PlayerList = null;

        public static erolelist eRoles
        {
            get { return s_eRoleList; }
        }

        public static RoleList Roles
        {
            get { return s_RoleList; }
        }

        public static TacticList unused_TacticList
        {
            get { return m_unused_TacticList; }
        }
        public static TacticList Tactics
        {
            get { return s_TacticList; }
        }

        public static KitList Kits
        {
            get { return s_KitList; }
        }

        public static CountryList Countries
        {
            get { return s_CountryList; }
        }

        public static BallList Balls
        {
            get { return s_BallList; }
        }
        public static ShoesList Shoes
        {
            get { return s_ShoesList; }
        }
        public static GlovesList Gloves
        {
            get { return s_GloveList; }
        }
        public static CompetitionList Comps
        {
            get { return s_compsList; }
        }

        public static LeagueList Leagues
        {
            get { return s_leaguelist; }
        }

        public static TeamList Teams
        {
            get { return s_TeamList; }
        }

        public static FreeAgentList FreeAgents
        {
            get { return s_FreeAgentList; }
        }

        public static PlayerList Players
        {
            get { return s_PlayerList; }
        }

        /// <summary>
        /// Builds the flag set for a full load and passes it on.
        /// </summary>
        public static void LoadLists()
        {
            EPesObjects pesObjects = EPesObjects.PesAdboard;
            pesObjects |= EPesObjects.PesBall;
            pesObjects |= EPesObjects.PesColor;
            pesObjects |= EPesObjects.PesCountry;
            pesObjects |= EPesObjects.PesTactics;
            pesObjects |= EPesObjects.PesGrass;
            pesObjects |= EPesObjects.PesJerseyFont;
            pesObjects |= EPesObjects.PesKit;
            pesObjects |= EPesObjects.PesLeague;
            pesObjects |= EPesObjects.PesNet;
            pesObjects |= EPesObjects.PesPlayer;
            pesObjects |= EPesObjects.PesReferee;
            pesObjects |= EPesObjects.PesRole;
            pesObjects |= EPesObjects.PesShoes;
            pesObjects |= EPesObjects.PesShortsFont;
            pesObjects |= EPesObjects.PesSponsor;
            pesObjects |= EPesObjects.PesStadium;
            pesObjects |= EPesObjects.PesTeam;
            pesObjects |= EPesObjects.PesTournament;
            pesObjects |= EPesObjects.PesReward;
            pesObjects |= EPesObjects.PesMowingPattern;
            pesObjects |= EPesObjects.PesWeather;
            LoadLists(pesObjects);
        }

        public static void LoadLists(EPesObjects pesObjects)
        {
            // Roles come before tactics because TacticList is built from s_RoleList; tactics
            // loaded without PesRole get the role list from an earlier call, or null.
            if ((pesObjects & EPesObjects.PesRole) == EPesObjects.PesRole)
            {
                s_RoleList = new RoleList(pesdataset);
				s_eRoleList = new erolelist();
            }
            if ((pesObjects & EPesObjects.PesTactics) == EPesObjects.PesTactics)
            {
                    s_TacticList = new TacticList(pesdataset, s_RoleList);
            }

            if ((pesObjects & EPesObjects.PesCountry) == EPesObjects.PesCountry)
            {
                s_CountryList = new CountryList(pesdataset);
            }

            // Kits must load before teams, since the team branch calls s_KitList.linkteams.
            if ((pesObjects & EPesObjects.PesKit) == EPesObjects.PesKit)
            {
                s_KitList = new KitList(pesdataset);
            }

            if ((pesObjects & EPesObjects.PesBall) == EPesObjects.PesBall)
            {
                s_BallList = new BallList(pesdataset);
            }

            if ((pesObjects & EPesObjects.PesShoes) == EPesObjects.PesShoes)
            {
                s_ShoesList = new ShoesList(pesdataset);
            }
            // Gloves are built for any non-zero flag set, and the player branch looks glove ids up
            // in this list.
            if ((pesObjects) != 0)
            {
                s_GloveList = new GlovesList(pesdataset);
            }
            if ((pesObjects & EPesObjects.PesTeam) == EPesObjects.PesTeam)
            {
                // LinkFeedPArTeams and lingderbys run on the new team list before kits are linked,
                // and a new FreeAgentList replaces the old one on each team load.
                s_TeamList = new TeamList(pesdataset);
				s_TeamList.LinkFeedPArTeams();
				s_TeamList.lingderbys(pesdataset);
                s_FreeAgentList = new FreeAgentList();
			    s_KitList.linkteams(s_TeamList);
            }
            if ((pesObjects & EPesObjects.PesPlayer) == EPesObjects.PesPlayer)
            {
                // BootsList and GloveList rows map a PlayerID to a shoe or glove id; a row whose
                // player SearchId does not find is skipped.
                s_PlayerList = new PlayerList(pesdataset);
                DataTable PlayerBoots = pesdataset.Tables["BootsList"];
                for (int count = 0; count < PlayerBoots.Rows.Count; count++)
                {
                    DataRow r = PlayerBoots.Rows[count];
                    int playerid = Convert.ToInt32(r["PlayerID"]);
                    Player p = (Player)s_PlayerList.SearchId(playerid);
                    if (p!=null) p.boot = (Shoes)s_ShoesList.SearchId(Convert.ToInt32(r["BootID"]));
                }
                DataTable PlayerGloves = pesdataset.Tables["GloveList"];
                for (int count = 0; count < PlayerGloves.Rows.Count; count++)
                {
                    DataRow r = PlayerGloves.Rows[count];
                    int playerid = Convert.ToInt32(r["PlayerID"]);
                    Player p = (Player)s_PlayerList.SearchId(playerid);
                    if (p != null) p.glove = (Gloves)s_GloveList.SearchId(Convert.ToInt32(r["gloveID"]));
                }
            }

            // Rosters are filled and sorted whenever both teams and players exist, whichever call
            // loaded them.
            if ((s_TeamList != null) && (s_PlayerList != null))
            {
                s_TeamList.FillFromTeamPlayerLinks(pesdataset);
                foreach (Team s in s_TeamList)
                {
                    s.Roster.SortRoster();
                }
            }

            if ((pesObjects & EPesObjects.PesTournament) == EPesObjects.PesTournament)
            {
                s_compsList = new CompetitionList(pesdataset);
            }

            // Regulation data is read first, then LeagueList is built from the competitions, and
            // the league-team links are filled after that.
            if ((s_compsList != null) && (s_TeamList != null))
            {
                s_compsList.FillFromregulation(pesdataset);
                s_leaguelist = new LeagueList(s_compsList);
                s_compsList.FillFromLeagueTeamLinks(pesdataset);
            }
            // now players can be linked to countries
            if ((s_PlayerList != null) && (s_CountryList != null))
            {
                s_PlayerList.LinkCountry(s_CountryList);
            }

            // now that team has player list
            if ((s_TeamList != null) && (s_CountryList != null))
            {
                s_TeamList.LinkCountry(s_CountryList);
            }

            // Tactics are assigned to teams first, and then each tactic is linked back to the team
            // list.
            if ((s_TeamList != null) && (s_TacticList != null))
            {
                s_TeamList.assinftactics(s_TacticList);
                s_TacticList.LinkTeam(s_TeamList);
            }
        }    
    }
}
