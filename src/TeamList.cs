using System;
using System.Data;
using System.Drawing;


namespace PesLib
{
    /// <summary>
    /// A list of teams kept sorted by ID after loading, so SearchId can look teams up by TeamID.
    /// </summary>
    public class TeamList:IdArrayList
    {
        public TeamList(Type teamType)
            : base(teamType)
        {

        }

        public TeamList() : base(typeof(Team))
        {
        }

        // Constructor
        public TeamList (DataSet PesDataset) : base (typeof (Team))
        {

            Load(PesDataset);
        }

        public void Load(DataSet PesDataset)
        {
            // Load the team data first
            DataTable recTeams = PesDataset.Tables["Teams"];
            // Teams must be loaded before colours, because colour rows are matched to teams
            // through SearchId.
            Load(recTeams);



            // Now the teamcolors
            DataTable recTeamColors = PesDataset.Tables["TeamColor"];
            // Fill in all colors
            for (int i = 0; i < recTeamColors.Rows.Count; ++i)
            {

                DataRow r = recTeamColors.Rows[i];
                // Colour rows for unknown teams are skipped.
                Team t = (Team)SearchId(Convert.ToInt32(r["TeamID"]));
                if (t == null)
                    continue;

                int i_Red = Convert.ToInt32(r["Color1_R"]);
                int i_Green = Convert.ToInt32(r["Color1_G"]);
                int i_Blue = Convert.ToInt32(r["Color1_B"]);
                // Color.FromArgb throws if any channel is outside 0 to 255. Alpha is always fully
                // opaque.
                t.TeamColor1 = Color.FromArgb(255, i_Red, i_Green, i_Blue);

                int i_Red2 = Convert.ToInt32(r["Color2_R"]);
                int i_Green2 = Convert.ToInt32(r["Color2_G"]);
                int i_Blue2 = Convert.ToInt32(r["Color2_B"]);
                t.TeamColor2 = Color.FromArgb(255, i_Red2, i_Green2, i_Blue2);
            }
        }


        private void Load(DataTable t)
        {

            // Construct the teams
            Team[] teams = new Team[t.Rows.Count];

            // delete first
            this.Clear();
            for (int i = 0; i < t.Rows.Count; i++)
            {
                teams[i] = new Team(t.Rows[i]);
            }
            AddRange(teams);
            // The sort runs after all teams are added, so searches during construction are not
            // affected.
            SortId();
        }

        // Links the feed and parent teams.
        public void LinkFeedPArTeams()
        {

            // Teams must all be loaded before this runs, because each link is looked up in this
            // same list.
            foreach (Team t in this)
            {
                t.linkfeedparent(this);
            }
        }

        //link the derbys
        public void lingderbys(DataSet PesDataset)
        {
            DataTable recderbys = PesDataset.Tables["Derby"];
            fillderbys(recderbys);
        }
        // Links the teams to their country.
        public void LinkCountry(CountryList countryList)
        {

            foreach (Team t in this)
            {

                t.LinkCountry(countryList);
            }
        }


        // Links the players to their teams.
        public void FillFromTeamPlayerLinks(DataSet pesdataset)
        {
            DataTable playerassigntable = pesdataset.Tables["PlayerAssignment"];

            FillFromTeamPlayerLinks(playerassigntable);
        }

        // Sets up the links between base libraries - scouting each team to
        // hunt down their derby and link them up
        public void fillderbys(DataTable t)
        {

            // If there is no team list, skip out
            if (PesEnviroment.Teams == null)
                return;

            // Link all the derbys
            for (int i = 0; i < t.Rows.Count; ++i)
            {
                DataRow r = t.Rows[i];
                int iHomeTeam = Convert.ToInt32(r["HomeTeamID"]);
                Team home = (Team)SearchId(iHomeTeam);
                int iAwayTeam = Convert.ToInt32(r["AwayTeamID"]);
                Team away = (Team)SearchId(iAwayTeam);

                // Do some error checks
                if (home == null || away == null)
                    continue;

                // Fill in the next free derby for each, but do it in
                // a way that picks whatever slot is open first.  Fill the
                // terms in in both directions.
                if (away.derby1 == null)
                    away.derby1 = home;
                else if (away.derby2 == null)
                    away.derby2 = home;
                else
                    away.derby3 = home;

                if (home.derby1 == null)
                    home.derby1 = away;
                else if (home.derby2 == null)
                    home.derby2 = away;
                else
                    home.derby3 = away;
            }
        }

        // Sets up the links between base libraries - scouting each team/player
        // table row to find which players are with which teams.
        public void FillFromTeamPlayerLinks(DataTable t)
        {
            // If there is no player list, skip out
            if (PesEnviroment.Players == null)
                return;

            // Crosslink every player to his team
            for (Int32 i = 0; i < t.Rows.Count; ++i)
            {
                // Look for the team this player is attached to
                DataRow r = t.Rows[i];
                Int32 id = Convert.ToInt32(r["TeamID"]);

                Team newteam = (Team)SearchId(id);
                // Bail out if we couldn't associate a team with this ID number.
                if (newteam == null)
                    continue;

                // Look for the player who links to this team
                Int32 id2 = Convert.ToInt32(r["PlayerID"]);
                

                // A team entry is skipped when its team or player ID is unknown, and the method
                // moves on to the next row.
                Player newplayer = (Player)PesEnviroment.Players.SearchId(id2);

                // Bail out if we couldn't associate a player with this
                if (newplayer == null)
                    continue;

                // Let the player know his team
                newplayer.PlayFor(newteam);

                // Now link up the team to the player
                TeamPlayer teamPlayer = new TeamPlayer(r, newplayer, newteam);

                // Link over the special duties
                if (teamPlayer.Captain)
                    newteam.PlayerCaptain = newplayer;
                if (teamPlayer.LeftCornerTaker)
                    newteam.PlayerLeftCorner = newplayer;
                if (teamPlayer.RightCornerTaker)
                    newteam.PlayerRightCorner = newplayer;
                if (teamPlayer.LongFKTaker)
                    newteam.PlayerLongKick = newplayer;
                if (teamPlayer.ShortFKTaker)
                    newteam.PlayerFreeKick = newplayer;
                if (teamPlayer.PKTaker)
                    newteam.PlayerPenalty = newplayer;

                // Finally, put the player into the team.
                newteam.Roster.Add(teamPlayer);
            }
        }
        //Connect teams to tacticslist.
        public void assinftactics(TacticList tacticslist)
        {
            // A null list skips every team. Without this check, assingtactics would throw.
            if ( tacticslist == null)
                return ;
           

            foreach (Team t in this)
            {

                
                t.assingtactics (tacticslist);
            }

        }


        // Returns a filtered TeamList, containing only the teams filtered for
        // the competition or country specified.
        public override IdArrayList Filter(IdObject filter)
        {
            TeamList  retList=new TeamList ();

            // A null filter, or a filter that is neither a Competition nor a Country, returns this
            // list itself rather than a copy.
            if (filter ==null )
                return this;

            // Matching is by the exact runtime type name, so a subclass of Competition or Country
            // falls through to the unfiltered list.
            if (filter.GetType().Name == "Competition")
            {
                Competition filterLeague = (Competition)filter;

                for (Int32 i = 0; i < Count; ++i)
                {
                    Team curTeam = (Team)this[i];
                    if (!curTeam.playinincomps.Contains(filterLeague))
                        continue;

                    // Winner!
                    retList.Add(curTeam);
                }

                return retList;
            }
            if (filter.GetType().Name == "Country")
            {
                Country filterCountry = (Country)filter;

                for (Int32 i = 0; i < Count; ++i)
                {
                    Team curTeam = (Team)this[i];
                    // Compares references, so the filter must be the same Country object the teams
                    // were linked to.
                    if (curTeam.Country != filterCountry)
                        continue;

                    // Winner!
                    retList.Add(curTeam);
                }

                return retList;
            }
            return this;

        }

        /// <summary>
        /// Returns the first team in ID order whose country matches and that is a club when club is
        /// true, a national team when it is false. No match returns null.
        /// </summary>
        public Team SearchTeamByCountr(Country country, Boolean club)
        {
            foreach (Team t in this)
            {
                if (t.Country == country && t.IsNationalTeam != club)
                {
                    return t;
                }
            }
            return null;
        }


    }


}
