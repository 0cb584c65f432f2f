/*
 * Turns a list of named binary database files into one DataSet with a table per recognized file.
 * For each file, getdataset takes the name without directory or extension; for a known name it
 * builds a tables object from the file's bytes and a per-table integer, calls createtable with a
 * table name, calls that table's row-filling method, and adds the resulting dt. Names that match
 * no case are skipped, so the DataSet holds only tables whose files were supplied, in list order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Data;

namespace PesLib
{
    public class createdataset
    {
        /// <summary>
        /// Each item pairs a file name or path (Item1) with that file's full contents (Item2). The
        /// list is kept by reference, so changes made to it before getdataset runs are seen.
        /// </summary>
        private List<Tuple<string, byte[]>> _dbfiles;
        
        public createdataset(List<Tuple<string, byte[]>> dbfiles)
        {
            _dbfiles = dbfiles;
        }
        /// <summary>
        /// Builds a fresh DataSet and new tables objects on every call, reparsing all files; an
        /// empty list gives an empty DataSet.
        /// </summary>
        public DataSet getdataset()
        {
            

            DataSet ds = new DataSet();

            foreach (var dbfile in _dbfiles)
            {
                // Matching is exact and case-sensitive against the bare file name, so
                // "data/Ball.bin" selects the Ball case while "ball.bin" is ignored. Two files
                // with the same bare name both reach the same case.
                switch (Path.GetFileNameWithoutExtension(dbfile.Item1))
                {
                    // Every case repeats the same four steps; only the table name, the integer
                    // given to the tables constructor and the row-filling method differ.
                    case "Ball":
                        tables Ball = new tables(dbfile.Item2, 140);
                        Ball.createtable("Ball");
                        Ball.addballrows();
                        ds.Tables.Add(Ball.dt);
                        break;
                    // BallCondition, BootsList and GloveList all pass 8 to the constructor;
                    // CompetitionEntry, Derby, Tactics and TacticsFormation all pass 12.
                    case "BallCondition":
                        tables BallCondition = new tables(dbfile.Item2, 8);
                        BallCondition.createtable("BallCondition");
                        BallCondition.addballconditionrows();
                        ds.Tables.Add(BallCondition.dt);
                        break;
                    case "Boots":
                        tables boots = new tables(dbfile.Item2, 304);
                        boots.createtable("Boots");
                        boots.addBootsrows();
                        ds.Tables.Add(boots.dt);
                        break;
                    case "BootsList":
                        tables bootsList = new tables(dbfile.Item2, 8);
                        bootsList.createtable("BootsList");
                        bootsList.addBootsListrows();
                        ds.Tables.Add(bootsList.dt);
                        break;
                    case "Glove":
                        tables glove = new tables(dbfile.Item2, 204);
                        glove.createtable("Glove");
                        glove.addGlovesrows();
                        ds.Tables.Add(glove.dt);
                        break;
                    case "GloveList":
                        tables gloveList = new tables(dbfile.Item2, 8);
                        gloveList.createtable("GloveList");
                        gloveList.addGlovesListrows();
                        ds.Tables.Add(gloveList.dt);
                        break;
                    // The Coach file is filled by addManagerEntryRows, whose name does not follow
                    // the file name, so searching for a coach method will not find it.
                    case "Coach":
                        tables Coach = new tables(dbfile.Item2, 108);
                        Coach.createtable("Coach");
                        Coach.addManagerEntryRows();
                        ds.Tables.Add(Coach.dt);
                        break;
                    case "Competition":
                        tables Competition = new tables(dbfile.Item2, 32);
                        Competition.createtable("Competition");
                        Competition.addcompetitionrows();
                        ds.Tables.Add(Competition.dt);
                        break;
                    case "CompetitionEntry":
                        tables CompetitionEntry = new tables(dbfile.Item2, 12);
                        CompetitionEntry.createtable("CompetitionEntry");
                        CompetitionEntry.addcompetitionEntryrows();
                        ds.Tables.Add(CompetitionEntry.dt);
                        break;
                    case "CompetitionRegulation":
                        tables CompetitionRegulation = new tables(dbfile.Item2, 148);
                        CompetitionRegulation.createtable("CompetitionRegulation");
                        CompetitionRegulation.addcompetitionRegulationrows();
                        ds.Tables.Add(CompetitionRegulation.dt);
                        break;
                    case "CompetitionKind":
                        tables CompetitionKind = new tables(dbfile.Item2, 88);
                        CompetitionKind.createtable("CompetitionKind");
                        CompetitionKind.addcompetitonkindrows();
                        ds.Tables.Add(CompetitionKind.dt);
                        break;
                    case "Country":
                        tables Country = new tables(dbfile.Item2, 1348);
                        Country.createtable("Country");
                        Country.addcountryrows();
                        ds.Tables.Add(Country.dt);
                        break;
                    case "Derby":
                        tables Derby = new tables(dbfile.Item2, 12);
                        Derby.createtable("Derby");
                        Derby.addDerbyRows();
                        ds.Tables.Add(Derby.dt);
                        break;
                    case "Player":
                        tables Player = new tables(dbfile.Item2, 192);
                        Player.createtable("Player");
                        Player.AddPlayerRows();
                        ds.Tables.Add(Player.dt);
                        break;
                    case "PlayerAssignment":
                        tables PlayerAssignment = new tables(dbfile.Item2, 16);
                        PlayerAssignment.createtable("PlayerAssignment");
                        PlayerAssignment.AddPLayerAssinmentRows();
                        ds.Tables.Add(PlayerAssignment.dt);
                        break;
                    // This is the one case where the name given to createtable differs from the
                    // file name: the Team file is passed "Teams".
                    case "Team":
                        tables Team = new tables(dbfile.Item2, 1400);
                        Team.createtable("Teams");
                        Team.addteamrows();
                        ds.Tables.Add(Team.dt);
                        break;
                    case "TeamColor":
                        tables TeamColor = new tables(dbfile.Item2, 16);
                        TeamColor.createtable("TeamColor");
                        TeamColor.addteamColorrows();
                        ds.Tables.Add(TeamColor.dt);
                        break;
                    case "Tactics":
                        tables Tactics = new tables(dbfile.Item2, 12);
                        Tactics.createtable("Tactics");
                        Tactics.addTacticsEntryrows();
                        ds.Tables.Add(Tactics.dt);
                        break;
                    case "TacticsFormation":
                        tables TacticsFormation = new tables(dbfile.Item2, 12);
                        TacticsFormation.createtable("TacticsFormation");
                        TacticsFormation.addTacticsFormationEntryrows();
                        ds.Tables.Add(TacticsFormation.dt);
                        break;
                    case "Stadium":
                        tables Stadium = new tables(dbfile.Item2, 272);
                        Stadium.createtable("Stadium");
                        Stadium.addStadiumEntryrows();
                        ds.Tables.Add(Stadium.dt);
                        break;
                    case "UniColor":
                        // UniColor passes 85, the only constructor value in this switch that is
                        // not a multiple of 4.
                        tables UniColor = new tables(dbfile.Item2, 85);
                        UniColor.createtable("UniColor");
                        UniColor.addUniColorEntryrows();
                        ds.Tables.Add(UniColor.dt);
                        break;

                }
            }

            // A table is present only if its file was in the list, so callers looking one up by
            // name must allow for it being absent.
            return ds;
        }
    }
}
