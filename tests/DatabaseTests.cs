/*
 * Turns byte records into a DataSet with createdataset and checks how the library reads it back.
 * The records come from SampleDatabase, or are built inline with Records. Most tests then call
 * SampleDatabase.Load, which puts the DataSet in the static PesEnviroment.pesdataset and calls
 * LoadLists. Because the lists are static PesEnviroment members, each test that reads them calls
 * Load first instead of relying on what an earlier test left there. The helpers at the top look
 * objects up by id in those lists, or project ids and roster order numbers, to keep the assertions
 * short.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using Xunit;

namespace PesLib.Tests
{
    public class DatabaseTests
    {
        /// <summary>
        /// The cast assumes the id exists in the lists built by SampleDatabase.Load and has the
        /// expected concrete type.
        /// </summary>
        static Player PlayerNo(int id) { return (Player)PesEnviroment.Players.SearchId(id); }
        static Team TeamNo(int id) { return (Team)PesEnviroment.Teams.SearchId(id); }
        static Country CountryNo(int id) { return (Country)PesEnviroment.Countries.SearchId(id); }
        /// <summary>
        /// Takes a non-generic sequence so one projection serves PlayerList, TeamList, competition
        /// lists and filter results; Cast throws if an element is not an IdObject.
        /// </summary>
        static IEnumerable<int> Ids(System.Collections.IEnumerable list) { return list.Cast<IdObject>().Select(o => o.Id); }
        /// <summary>
        /// Yields order numbers in the order the roster enumerates its entries.
        /// </summary>
        static IEnumerable<int> Orders(Team team) { return team.Roster.Cast<TeamPlayer>().Select(t => t.OrderNumber); }

        [Fact]
        public void Getdataset_MakesOneTableForEachDatabaseFile()
        {
            var files = SampleDatabase.Files();
            // SampleDatabase already supplies db/Ball.bin, so this zero-filled db/ball.bin is
            // expected to add no table of its own; the row read below is still the sample ball.
            files.Add(Tuple.Create("db/ball.bin", new byte[140]));
            DataSet ds = new createdataset(files).getdataset();

            Assert.Equal(files.Count - 1, ds.Tables.Count);
            Assert.NotNull(ds.Tables["Teams"]);
            DataTable ball = ds.Tables["Ball"];
            Assert.Equal(new[] { "BallID", "Index", "Ballname" }, ball.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            // Numbers come back as long and text as string: the sample Ball record holds id 7 in 4
            // bytes at offset 0, index 2 in 2 bytes at offset 4, and "Classic" from offset 6.
            Assert.Equal(new object[] { 7L, 2L, "Classic" }, ball.Rows[0].ItemArray);

            DataRow player = ds.Tables["Player"].Rows[0];
            // The packed word at offset 12 holds 82, while Player.Height reports 182 for the same
            // record, so the raw column is 100 below the object's value.
            Assert.Equal(82L, player["Height"]);
            Assert.Equal(45L, player["AttackingProwess"]);
            Assert.Equal((long)ERole.Central_Forward, player["RegisteredPosition"]);
            // Flag columns come back as bool: MazingRun is bit 7 of the word at offset 48, set for
            // player 1, and LongThrow is never written.
            Assert.Equal(true, player["MazingRun"]);
            Assert.Equal(false, player["LongThrow"]);
            Assert.Equal("Zé Carlos", player["PlayerName"]);
            Assert.Equal(46, ((byte[])player["JapaneseName"]).Length);
            DataRow groups = ds.Tables["CompetitionRegulation"].Rows[2];
            // Row 2 is the World Cup group stage, which packs 1500 into the low 11 bits (up to
            // 2047) and 200 into the next 8 bits of the word at offset 16.
            Assert.Equal(new object[] { 1500L, 200L }, new[] { groups["Unkown1_11bits"], groups["Unkown2_8bits"] });
            Assert.Equal(82, ds.Tables["UniColor"].Columns.Count);
        }

        [Fact]
        public void Getdataset_LeavesOutACutRecordAndKeepsTextThatFillsItsWidth()
        {
            // One 140-byte record whose name fills all 134 bytes from offset 6 to the end, with no
            // terminating zero.
            byte[] ball = new Records(140).Add().Num(0, 4, 1).Text(6, new string('x', 134)).Bytes();
            // The 139 extra bytes are one short of a second record.
            var files = new List<Tuple<string, byte[]>> { Tuple.Create("Ball.bin", ball.Concat(new byte[139]).ToArray()) };
            DataTable table = new createdataset(files).getdataset().Tables["Ball"];

            // Only the complete record becomes a row, and its name is read up to the record's end
            // without needing a zero byte.
            Assert.Equal(1, table.Rows.Count);
            Assert.Equal(new string('x', 134), table.Rows[0]["Ballname"]);
        }

        [Fact]
        public void LoadLists_LinksPlayersTeamsTacticsAndCompetitions()
        {
            SampleDatabase.Load();

            Player ze = PlayerNo(1);
            Assert.Equal("Brazil", ze.Country1.ToString());
            Assert.Equal("Speed", ze.boot.Name);
            Assert.Equal("Grip", PlayerNo(2).glove.Name);
            // Player 21's country id is 99, which Country.bin lacks; the test expects the same
            // object as England, the first country record.
            Assert.Same(CountryNo(SampleDatabase.England), PlayerNo(21).Country1);

            Team rovers = TeamNo(SampleDatabase.Rovers), roversB = TeamNo(SampleDatabase.RoversB);
            // PlayerAssignment lists Rovers' links from id 18 down to 1, yet the roster comes out
            // in order numbers 0 to 17 with ids 1 to 18.
            Assert.Equal(Enumerable.Range(0, 18), Orders(rovers));
            Assert.Equal(Enumerable.Range(1, 18), rovers.Roster.Cast<TeamPlayer>().Select(t => t.Player.Id));
            // Bits 20 and 21 of word 12 mark player 4 for captain and penalties; bits 16 to 19
            // mark player 1 for free kicks, long kicks and both corners.
            Assert.Equal(new[] { 4, 4, 1, 1, 1, 1 }, new[] { rovers.PlayerCaptain, rovers.PlayerPenalty, rovers.PlayerFreeKick,
                rovers.PlayerLongKick, rovers.PlayerLeftCorner, rovers.PlayerRightCorner }.Select(p => p.Id));
            Assert.Equal("England", rovers.Country.ToString());
            // TeamColor bytes 4 to 6 hold 200, 10 and 20.
            Assert.Equal(Color.FromArgb(200, 10, 20).ToArgb(), rovers.TeamColor1.ToArgb());
            // The kit record writes 255 at offsets 10, 11 and 12, which the test expects as white.
            Assert.Equal(Color.White.ToArgb(), rovers.kits.KitEnrtries[0].Color2.ToArgb());
            Assert.Same(rovers, rovers.kits.team);
            // The first Derby record names team 999, which Team.bin lacks; the link still resolves
            // to the second record, and both teams point at each other.
            Assert.Same(roversB, rovers.derby1);
            Assert.Same(rovers, roversB.derby1);
            // The Rovers record holds RoversB at offset 4 and the RoversB record holds Rovers at
            // offset 12.
            Assert.Same(roversB, rovers.FeederTeam);
            Assert.Same(rovers, roversB.ParentTeam);

            Tactic tactic = rovers.tactic_0;
            // The Tactics word at offset 8 holds 5 in its low bits and 2 from bit 28.
            Assert.Equal(new[] { 1, 5, 2 }, new[] { tactic.TacticID, tactic.Compactness, tactic.BuildUpStyle });
            Assert.Same(rovers, tactic.team);
            RoleList[] lineups = { tactic.Lineups0, tactic.Lineups1, tactic.Lineups2 };
            // Formation rows for tactics 1 and 2 are interleaved, yet each lineup gets only its
            // own tactic's 11 rows, split by the byte at offset 4 (row / 11).
            Assert.All(lineups, l => Assert.Equal(11, l.Count));
            Assert.All(lineups.SelectMany(l => l.Cast<Role>()), r => Assert.Equal(1, r.TacticID));
            Assert.Equal(new[] { 0, 1, 2 }, lineups.Select(l => ((Role)l[10]).FormationIndex));
            // For tactic 2 the role byte at offset 5 is tactic + 4, so 6, except in each lineup's
            // first row, where it is 0.
            Assert.Equal(ERole.Left_Midfielder, ((Role)roversB.tactic_0.Lineups1[3]).PositionRole);
            // A TacticList built straight from the dataset gives the same role at index 1.
            Assert.Equal(ERole.Left_Midfielder, ((Role)((Tactic)new TacticList(PesEnviroment.pesdataset)[1]).Lineups1[3]).PositionRole);

            Competition league = (Competition)PesEnviroment.Comps.SearchId(50);
            Competition worldCup = (Competition)PesEnviroment.Comps.SearchId(70);
            Assert.Equal(ECompetitonType.League, league.competitiontype);
            Assert.Equal(new[] { "Season" }, league.stages.Select(s => s.StageName));
            // Regulation 500 holds 2 at offset 11, read as TotalTeams.
            Assert.Equal(new[] { 500, 2 }, new[] { league.stages[0].Id, league.stages[0].TotalTeams });
            Assert.Equal(new[] { 700, 701 }, worldCup.stages.Select(s => s.Id));
            // CompetitionEntry enters Rovers and RoversB in competition 50; Rovers' entry in cup
            // 60 does not change its League.
            Assert.Equal(new[] { rovers, roversB }, league.PlayingTeams.Cast<Team>());
            Assert.Same(league, rovers.League);
            // The national team is entered only in the World Cup, so it has no league.
            Assert.Null(TeamNo(SampleDatabase.BrazilTeam).League);
        }

        [Fact]
        public void PlayerList_FindsPlayersByTeamCountryRoleAndFreeAgents()
        {
            SampleDatabase.Load();
            PlayerList players = PesEnviroment.Players;

            // The team filter returns exactly the 18 players assigned to Rovers.
            Assert.Equal(Enumerable.Range(1, 18), Ids(players.Filter(TeamNo(SampleDatabase.Rovers))));
            Assert.Equal(new[] { 1, 22 }, Ids(players.Filter(CountryNo(SampleDatabase.Brazil))));
            // Only player 2 is registered as a goalkeeper; all the others are forwards or
            // midfielders.
            Assert.Equal(new[] { 2 }, Ids(players.Filter(new Role(ERole.Goalkeeper))));
            // Player 22 plays only for a national team, so he counts as a free agent.
            Assert.Equal(new[] { 21, 22 }, Ids(players.Filter(new FreeAgent())));
            Assert.Equal(new[] { 21, 22 }, Ids(players.GetFreeAgent()));
            // A null filter returns the list instance itself, not a copy.
            Assert.Same(players, players.Filter(null));
            // Player 5 is linked to both Rovers and RoversB, while player 1's second link is the
            // national team, which the test expects not to count.
            Assert.True(PlayerNo(5).IsMultiClub());
            Assert.False(PlayerNo(1).IsMultiClub());
        }

        [Fact]
        public void TeamList_FindsTeamsByCompetitionAndCountry()
        {
            SampleDatabase.Load();
            TeamList teams = PesEnviroment.Teams;

            Competition league = PesEnviroment.Comps.SearchLeague(50);
            Assert.Equal("Premier League", league.CompetitionName);
            // Teams of a competition come from CompetitionEntry, in the order they were entered.
            Assert.Equal(new[] { 100, 101 }, Ids(teams.Filter(league)));
            Assert.Equal(new[] { 100, 101 }, Ids(teams.Filter(CountryNo(SampleDatabase.England))));
            // The flag picks between Brazil's two teams: false gives 200, the team with bit 16 of
            // word 24 set, and true gives club 250.
            Assert.Equal(200, teams.SearchTeamByCountr(CountryNo(SampleDatabase.Brazil), false).Id);
            Assert.Equal(250, teams.SearchTeamByCountr(CountryNo(SampleDatabase.Brazil), true).Id);
            Assert.Equal(new[] { league }, PesEnviroment.Leagues.Cast<Competition>());
            // Competitions keep the file order 60, 50, 70 rather than being sorted by id.
            Assert.Equal(new[] { 60, 50, 70 }, Ids(PesEnviroment.Comps));
        }

        [Fact]
        public void Player_RatesEachRoleAndListsPositions()
        {
            SampleDatabase.Load();
            Player ze = PlayerNo(1), keeper = PlayerNo(2);

            // Height is the raw 82 from the record plus 100.
            Assert.Equal(182, ze.Height);
            Assert.Equal(81, ze.overall);
            // x = 88 + 60*15 + 55*19 (ball control) + 53*19 (dribbling) + 45*9 + 40*9 + 63*14 + 55*6
            //   + 57*9 + 59*22 + 51*7 + 50*4 = 7385, then 7385 / 100 + 9 = 82; (75*40 + 82*60 + 50) / 100 = 79.
            Assert.Equal(79, ze.getoverall(ERole.Supporting_Striker));
            // The preferred position comes from the registered position in word 12; the two
            // secondary ones come from the values packed into word 36.
            Assert.Equal(new[] { ERole.Central_Forward }, ze.positions.m_preferredpositions.ToArray());
            Assert.Equal(new[] { ERole.Left_Wing_Forward, ERole.Supporting_Striker }, ze.positions.m_secondarypositions.ToArray());

            Assert.Equal(69, keeper.overall);
            Assert.Equal(new[] { ERole.Goalkeeper }, keeper.positions.m_preferredpositions.ToArray());
            Assert.Empty(keeper.positions.m_secondarypositions);
            // Player 3 has no abilities set, yet is rated 29.
            Assert.Equal(29, PlayerNo(3).overall);
        }

        [Fact]
        public void Team_AddsAndRemovesSquadPlayers()
        {
            SampleDatabase.Load();
            Team rovers = TeamNo(SampleDatabase.Rovers);
            Player newcomer = PlayerNo(21), captain = PlayerNo(4), firstOnBench = PlayerNo(12);

            TeamPlayer added = rovers.AddTeamPlayer(newcomer);
            // The newcomer goes after order 17 and gets shirt 7, the lowest number free, since
            // player 7 wears 25.
            Assert.Equal(new[] { 18, 7 }, new[] { added.OrderNumber, added.jerseynumber });
            Assert.True(newcomer.IsPlayingFor(rovers));

            // Player 4 held order 3; the first bench player (player 12, order 11) takes that slot
            // and later orders move down one, so player 13 goes from 12 to 11.
            rovers.RemoveTeamPlayer(captain);
            Assert.Null(rovers.Roster.SearchTeamPlayer(captain));
            Assert.False(captain.IsPlayingFor(rovers));
            Assert.Equal(3, rovers.Roster.SearchTeamPlayer(firstOnBench).OrderNumber);
            Assert.Equal(11, rovers.Roster.SearchTeamPlayer(PlayerNo(13)).OrderNumber);
            Assert.Equal(Enumerable.Range(0, 18), Orders(rovers));
            // The duties go to the last starter in roster order.
            Assert.Equal(new[] { 11, 11 }, new[] { rovers.PlayerCaptain.Id, rovers.PlayerPenalty.Id });

            rovers.RemoveTeamPlayer(PlayerNo(15));
            // Player 19 is on RoversB, not Rovers, so this removal leaves the roster unchanged: 18
            // entries become 17 only through player 15.
            rovers.RemoveTeamPlayer(PlayerNo(19));
            Assert.Equal(Enumerable.Range(0, 17), Orders(rovers));
            // The newcomer's order goes from 18 to 17 after the captain leaves, then to 16 after
            // player 15.
            Assert.Equal(16, rovers.Roster.SearchTeamPlayer(newcomer).OrderNumber);
            Assert.Equal(11, rovers.PlayerCaptain.Id);
        }

        [Fact]
        public void AssetNames_FollowTheGameFolders()
        {
            SampleDatabase.Load();
            Team rovers = TeamNo(SampleDatabase.Rovers);

            // The national team uses flag names built from the code "BRA" at offset 868.
            Assert.Equal(new[] { "common/render/symbol/flag/flag_BRA.png", "common/render/symbol/flag/flag_BRA_l.png",
                "common/render/symbol/flag/flag_BRA_ll.png" }, TeamNo(SampleDatabase.BrazilTeam).getcrests());
            string[] licensed = rovers.getcrests();
            // Rovers, with bit 17 of word 24 set, gets emblem names that pad its id to four
            // digits.
            Assert.Equal(new[] { "common/render/symbol/flag/emblem_0100_r.png", "common/render/symbol/flag/emblem_0100_r_w_ll.png" },
                new[] { licensed[0], licensed[8] });
            Assert.Equal("common/render/symbol/flag/emblem_0101_f_b.png", TeamNo(SampleDatabase.RoversB).getcrests()[3]);
            Assert.Equal("common/render/symbol/player/player_1.dds", ((TeamPlayer)rovers.Roster[0]).getminiface());
            // The ball name uses backslashes and pads id 7 to three digits, while the boot preview
            // pads 7 to four digits and the glove preview pads 3 to three.
            Assert.Equal(@"common\render\thumbnail\ball\ball_007.dds", ((Ball)PesEnviroment.Balls[0]).BallDdsFileName());
            Assert.Equal("common/render/thumbnail/spike/k0007_t.dds", PlayerNo(1).boot.GetPreview());
            Assert.Equal("common/render/thumbnail/glove/g003_t.dds", PlayerNo(2).glove.GetPreview());
            // Kit entries are 8 bytes apart from offset 5; the third entry's byte at offset 21 is
            // 255, so it has no def name.
            Assert.Equal(new[] { "common/character0/model/character/uniform/team/100/100_Def_Player_1st.bin",
                "common/character0/model/character/uniform/team/100/100_Def_Goalkeeper_1st.bin", null },
                rovers.kits.KitEnrtries.Take(3).Select(k => k.KitDefName));
        }

        [Fact]
        public void BallConditionList_LoadsSortedConditions()
        {
            // Two 8-byte records: a 2-byte id, a 2-byte order and 4 bytes copied as an array, with
            // id 3 written before id 1.
            byte[] conditions = new Records(8).Add().Num(0, 2, 3).Num(2, 2, 1).Num(4, 4, 0x44332211)
                .Add().Num(0, 2, 1).Num(2, 2, 2).Bytes();
            var files = new List<Tuple<string, byte[]>> { Tuple.Create("BallCondition.bin", conditions) };
            BallConditionList list = new BallConditionList(new createdataset(files).getdataset());

            // The list is sorted by id, not kept in file order.
            Assert.Equal(new[] { 1, 3 }, Ids(list));
            BallCondition condition = (BallCondition)list.SearchId(3);
            Assert.Equal(1u, condition.conditionOrder);
            // The little-endian number writes its bytes lowest first, so the array reads 0x11 to
            // 0x44 in order.
            Assert.Equal(new byte[] { 0x11, 0x22, 0x33, 0x44 }, condition.conditionarray);
        }

        [Fact]
        public void KitList_LowersAClashingIdUntilFree()
        {
            // Three records with team ids 5, 5 and 4.
            byte[] unicolor = new Records(85).Add().Num(0, 4, 5).Add().Num(0, 4, 5).Add().Num(0, 4, 4).Bytes();
            var files = new List<Tuple<string, byte[]>> { Tuple.Create("UniColor.bin", unicolor) };
            KitList kits = new KitList(new createdataset(files).getdataset());

            // The first kit takes id 5 and the second clashes and drops to 4; the third, for team
            // 4, then clashes with that and drops to 3.
            Assert.Equal(new[] { 3, 4, 5 }, Ids(kits));
            Assert.Equal(new[] { 4, 5, 5 }, kits.Cast<Kit>().Select(k => k.teamid));
        }
    }
}
