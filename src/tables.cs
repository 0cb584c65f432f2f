/*
 * Turns one flat binary database file into a DataTable whose columns follow a fixed record layout.
 * createtable must run first to make dt, then one add...rows method describes each column as a
 * field and hands them all to addrows. A second add method on the same table would add column
 * names that already exist, which DataTable rejects with an exception. Each field is a closure
 * over an offset that, given where a record starts, reads through number, through the temporary
 * BinaryReader, or by copying bytes out of m_data.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;

namespace PesLib
{
    /// <summary>
    /// Reads one database file into the DataTable dt. The file holds records of one size back to
    /// back from its start, so it has length / record size records. Numbers are little-endian and
    /// unsigned; a packed field is cut out of the little-endian 32-bit word at its offset, shifted
    /// right and masked with a bitmask; text is fixed-width, zero-terminated UTF-8. Each line of an
    /// add...rows method names one column with its offset in the record and its width or bits.
    /// </summary>
    public class tables
    {
        /// <summary>
        /// Null until createtable runs; the add...rows methods then fill its columns and rows.
        /// </summary>
        public DataTable dt;
        private byte[] m_data;
        private int m_recordsize;
        /// <summary>
        /// Set only while addrows runs, so text fields can read through it; after that it still
        /// holds the disposed reader.
        /// </summary>
        private BinaryReader m_reader;

        /// <summary>
        /// The array is kept by reference, so rows reflect its contents when addrows runs. The
        /// record size must be positive for addrows to advance and should match the layout of the
        /// add method used.
        /// </summary>
        public tables(byte[] data, int recordsize)
        {
            m_data = data;
            m_recordsize = recordsize;
        }

        public void createtable(string name)
        {
            dt = new DataTable(name);
        }

        /// <summary>
        /// One column: its name, its type, and how it is read from the record starting at a given
        /// position of the file.
        /// </summary>
        private class field
        {
            public string name;
            public Type type;
            /// <summary>
            /// Takes the byte position where a record starts and returns this column's value for
            /// that record.
            /// </summary>
            public Func<int, object> read;

            public field(string name, Type type, Func<int, object> read)
            {
                this.name = name;
                this.type = type;
                this.read = read;
            }
        }

        // A number of width bytes (1, 2 or 4).
        private field num(string name, int offset, int width)
        {
            // The offset is captured, so one field reads its column from every record at record +
            // offset.
            return new field(name, typeof(long), record => number(record + offset, width));
        }

        // A packed number of the 32-bit word at offset.
        private field bits(string name, int offset, int shift, bitmask mask)
        {
            // The shift drops the fields packed below this one; for example, Player's Age uses
            // shift 15 because Height and Weight sit at shifts 0 and 8 of the same word. The whole
            // 32-bit word is read, so offset + 4 must lie inside the file.
            return new field(name, typeof(long), record => (number(record + offset, 4) >> shift) & (long)mask);
        }

        // A one-bit flag of the 32-bit word at offset.
        private field flag(string name, int offset, int shift)
        {
            field packed = bits(name, offset, shift, bitmask.bit1);
            // The packed value is read as a number, and any nonzero result becomes true; the inner
            // field is used only for its reader.
            return new field(name, typeof(bool), record => (long)packed.read(record) != 0);
        }

        private field text(string name, int offset, int width)
        {
            // Reads through m_reader, so this field only works while addrows has the reader open.
            return new field(name, typeof(string), record => Tools.ReadCString(m_reader, width, record + offset, Encoding.UTF8));
        }

        // Raw bytes, kept as they are.
        private field raw(string name, int offset, int width)
        {
            return new field(name, typeof(byte[]), record =>
            {
                // A fresh array for each row, so rows share no buffer with m_data or with each
                // other.
                byte[] bytes = new byte[width];
                Array.Copy(m_data, record + offset, bytes, 0, width);
                return bytes;
            });
        }

        private long number(int position, int width)
        {
            long value = 0;
            // Builds the value from the highest byte down, so the first byte lands lowest: bytes
            // 34 12 at width 2 give 0x1234. Each byte widens to a nonnegative value, so results
            // are unsigned, and widths up to 4 fit in a long. A position past the end of m_data
            // throws IndexOutOfRangeException.
            for (int i = width - 1; i >= 0; i--)
                value = (value << 8) | m_data[position + i];
            return value;
        }

        /// <summary>
        /// Adds the columns in the order given, then one row for each whole record.
        /// </summary>
        private void addrows(params field[] fields)
        {
            // Columns are added in argument order, which is not always file order (see
            // Competition); code that reads columns by index depends on this order.
            foreach (field f in fields)
                dt.Columns.Add(f.name, f.type);
            // The reader wraps the same array for the text fields and is disposed once every row
            // is read.
            using (m_reader = new BinaryReader(new MemoryStream(m_data)))
            {
                // Only whole records become rows. With 192-byte records, a 1000-byte file gives
                // rows at 0, 192, 384, 576 and 768, and its last 40 bytes are ignored. An empty
                // file gives a table with columns and no rows.
                for (int record = 0; record + m_recordsize <= m_data.Length; record += m_recordsize)
                {
                    DataRow r = dt.NewRow();
                    foreach (field f in fields)
                        r[f.name] = f.read(record);
                    dt.Rows.Add(r);
                }
            }
        }

        // Ball, 140 bytes.
        public void addballrows()
        {
            // The name fills the rest of the record: 6 + 134 = 140.
            addrows(num("BallID", 0, 4),
                    num("Index", 4, 2),
                    text("Ballname", 6, 134));
        }

        // BallCondition, 8 bytes.
        public void addballconditionrows()
        {
            // conditionarray keeps bytes 4 to 7 as a byte array rather than as a number.
            addrows(num("conditionID", 0, 2),
                    num("conditionOrder", 2, 2),
                    raw("conditionarray", 4, 4));
        }

        // Boots, 304 bytes.
        public void addBootsrows()
        {
            // The three texts run back to back: 8 + 96 = 104, 104 + 96 = 200, 200 + 104 = 304.
            addrows(num("bootid", 0, 4),
                    num("bootorder", 4, 4),
                    text("Color", 8, 96),
                    text("Material", 104, 96),
                    text("Name", 200, 104));
        }

        // BootsList, 8 bytes.
        public void addBootsListrows()
        {
            addrows(num("PlayerID", 0, 4),
                    num("BootID", 4, 4));
        }

        // Glove, 204 bytes.
        public void addGlovesrows()
        {
            addrows(num("gloveid", 0, 4),
                    num("gloveorder", 4, 4),
                    text("Color", 8, 96),
                    text("Name", 104, 100));
        }

        // GloveList, 8 bytes.
        public void addGlovesListrows()
        {
            addrows(num("PlayerID", 0, 4),
                    num("gloveID", 4, 4));
        }

        // Coach, 108 bytes.
        public void addManagerEntryRows()
        {
            addrows(num("CoachID", 0, 4),
                    text("Name", 4, 104));
        }

        // Competition, 32 bytes.
        public void addcompetitionrows()
        {
            // Columns are listed out of file order: Zone at byte 8 comes before ParentID at 4.
            // TeamType and Licensed, at 9 and 10, come last, after the name that runs from 11 to
            // 32.
            addrows(num("ID", 0, 4),
                    num("Zone", 8, 1),
                    num("ParentID", 4, 4),
                    text("CompetitionName", 11, 21),
                    num("TeamType", 9, 1),
                    num("Licensed", 10, 1));
        }

        // CompetitionEntry, 12 bytes.
        public void addcompetitionEntryrows()
        {
            // Only the first 8 of the record's 12 bytes are read.
            addrows(num("TeamID", 0, 4),
                    num("CompetitionID", 4, 4));
        }

        // CompetitionRegulation, 148 bytes.
        public void addcompetitionRegulationrows()
        {
            // The name starts at 24, after the numbers in bytes 0 to 23, and ends at the record
            // end: 24 + 124 = 148. The two packed columns share the word at 16, the second
            // starting at shift 11. 3rdPlace at byte 13 is listed last.
            addrows(num("RegulationID", 0, 4),
                    num("TournamentID", 4, 4),
                    num("TournamentType", 8, 1),
                    text("Name", 24, 124),
                    num("Division1ID", 9, 1),
                    num("Division2ID", 10, 1),
                    num("TotalTeams", 11, 1),
                    num("TeamsbyGroup", 12, 1),
                    bits("Unkown1_11bits", 16, 0, bitmask.bit11),
                    bits("Unkown2_8bits", 16, 11, bitmask.bit8),
                    num("unkown3_32bits", 20, 4),
                    num("3rdPlace", 13, 1));
        }

        // CompetitionKind, 88 bytes.
        public void addcompetitonkindrows()
        {
            addrows(num("ID", 0, 4),
                    text("Name", 4, 84));
        }

        // Country, 1348 bytes.
        public void addcountryrows()
        {
            // Fifteen names of 88 bytes each and one 16-byte abbreviation fill bytes 12 to 1348
            // (12 + 15 × 88 + 16); the abbreviation at 804 to 820 breaks the 88-byte step.
            addrows(num("CountryID", 0, 4),
                    num("EntryID", 4, 4),
                    num("DominantRace", 8, 1),
                    num("SpokenLanguage", 9, 1),
                    num("Confederation", 10, 1),
                    num("Region", 11, 1),
                    text("JapaneseName", 12, 88),
                    text("SpanishName", 100, 88),
                    text("GreekName", 188, 88),
                    text("EnglishName", 276, 88),
                    text("LatamName", 364, 88),
                    text("FrenchName", 452, 88),
                    text("TurkishName", 540, 88),
                    text("PortugueseName", 628, 88),
                    text("GermanName", 716, 88),
                    text("LicensedAbbreviatedName", 804, 16),
                    text("BrazilianName", 820, 88),
                    text("DutchName", 908, 88),
                    text("SwedishName", 996, 88),
                    text("ItalianName", 1084, 88),
                    text("RussianName", 1172, 88),
                    text("EnglishUSName", 1260, 88));
        }

        // Derby, 12 bytes.
        public void addDerbyRows()
        {
            // Only the first 8 of the record's 12 bytes are read.
            addrows(num("HomeTeamID", 0, 4),
                    num("AwayTeamID", 4, 4));
        }

        // Player, 192 bytes. The numbers are what Player.Load adds to each field's starting value.
        public void AddPlayerRows()
        {
            // The word at 12 is filled end to end, with shifts 0, 8, 15, 21, 24, 28 and 30, so
            // each field's room is the gap to the next shift and WeakFootUsage takes the top two
            // bits. The 13 position columns sit two bits apart from shift 0 to 24 of the word at
            // 36. The flags take all 32 bits of the word at 44 and the low eight of the word at
            // 48. JapaneseName is kept as raw bytes, not text.
            addrows(num("PlayerID", 0, 4),
                    num("YouthClubID", 4, 4),
                    num("Nationality1", 8, 2),
                    num("Nationality2", 10, 2),
                    bits("Height", 12, 0, bitmask.bit8),
                    bits("Weight", 12, 8, bitmask.bit7),
                    bits("Age", 12, 15, bitmask.bit6),
                    bits("Form", 12, 21, bitmask.bit3),
                    bits("RegisteredPosition", 12, 24, bitmask.bit4),
                    bits("InjuryResistance", 12, 28, bitmask.bit2),
                    bits("WeakFootUsage", 12, 30, bitmask.bit2),
                    bits("AttackingProwess", 16, 0, bitmask.bit6),
                    bits("BallControl", 16, 6, bitmask.bit6),
                    bits("Dribbling", 16, 12, bitmask.bit6),
                    bits("LowPass", 16, 18, bitmask.bit6),
                    bits("LoftedPass", 16, 24, bitmask.bit6),
                    bits("Finishing", 20, 0, bitmask.bit6),
                    bits("PlaceKicking", 20, 6, bitmask.bit6),
                    bits("Swerve", 20, 12, bitmask.bit6),
                    bits("Header", 20, 18, bitmask.bit6),
                    bits("DefensiveProwess", 20, 24, bitmask.bit6),
                    bits("BallWinning", 24, 0, bitmask.bit6),
                    bits("KickingPower", 24, 6, bitmask.bit6),
                    bits("Speed", 24, 12, bitmask.bit6),
                    bits("ExplosivePower", 24, 18, bitmask.bit6),
                    bits("BodyControl", 24, 24, bitmask.bit6),
                    bits("PhysicalContact", 28, 0, bitmask.bit6),
                    bits("Jump", 28, 6, bitmask.bit6),
                    bits("Stamina", 28, 12, bitmask.bit6),
                    bits("Goalkeeping", 28, 18, bitmask.bit6),
                    bits("Catching", 28, 24, bitmask.bit6),
                    bits("Clearing", 32, 0, bitmask.bit6),
                    bits("Reflexes", 32, 6, bitmask.bit6),
                    bits("Coverage", 32, 12, bitmask.bit6),
                    bits("WeakFootAccuracy", 32, 18, bitmask.bit2),
                    bits("PlayingAttitude", 32, 20, bitmask.bit3),
                    bits("Star_layerIndicator_Reputation_Popularity", 32, 23, bitmask.bit3),
                    bits("Hunching_Dribbling", 32, 26, bitmask.bit2),
                    bits("Hunching_Running", 32, 28, bitmask.bit2),
                    bits("GK", 36, 0, bitmask.bit2),
                    bits("CB", 36, 2, bitmask.bit2),
                    bits("LB", 36, 4, bitmask.bit2),
                    bits("RB", 36, 6, bitmask.bit2),
                    bits("DMF", 36, 8, bitmask.bit2),
                    bits("CMF", 36, 10, bitmask.bit2),
                    bits("LMF", 36, 12, bitmask.bit2),
                    bits("RMF", 36, 14, bitmask.bit2),
                    bits("AMF", 36, 16, bitmask.bit2),
                    bits("LWF", 36, 18, bitmask.bit2),
                    bits("RWF", 36, 20, bitmask.bit2),
                    bits("SS", 36, 22, bitmask.bit2),
                    bits("CF", 36, 24, bitmask.bit2),
                    bits("PlayingStyle", 36, 26, bitmask.bit5),
                    bits("GoalCelebration", 40, 0, bitmask.bit8),
                    bits("PenaltyKickMotion", 40, 8, bitmask.bit4),
                    bits("FreeKickMotion", 40, 12, bitmask.bit4),
                    bits("CornerKickMotion", 40, 16, bitmask.bit4),
                    bits("DribblingMotion", 40, 20, bitmask.bit4),
                    bits("ArmMovement_Dribbling", 40, 24, bitmask.bit4),
                    bits("ArmMovement_Running", 40, 28, bitmask.bit4),
                    flag("EarlyCross", 44, 0),
                    flag("Sombrero", 44, 1),
                    flag("PinpointCrossing", 44, 2),
                    flag("WeightedPass", 44, 3),
                    flag("FlipFlap", 44, 4),
                    flag("FightingSpirit", 44, 5),
                    flag("LowLoftedPass", 44, 6),
                    flag("Trickster", 44, 7),
                    flag("LowPuntTrajectory", 44, 8),
                    flag("Malicia", 44, 9),
                    flag("Captaincy", 44, 10),
                    flag("OutsideCurler", 44, 11),
                    flag("Heading", 44, 12),
                    flag("MarseilleTurn", 44, 13),
                    flag("Legend", 44, 14),
                    flag("ManMarking", 44, 15),
                    flag("unknown", 44, 16),
                    flag("HeelTrick", 44, 17),
                    flag("OneTouchPass", 44, 18),
                    flag("LongRanger", 44, 19),
                    flag("Imaginary_ClassicPlayer", 44, 20),
                    flag("StrongerHand", 44, 21),
                    flag("IncisiveRun", 44, 22),
                    flag("FirstTimeShot", 44, 23),
                    flag("KnuckleShot", 44, 24),
                    flag("StrongerFoot", 44, 25),
                    flag("AcrobaticFinishing", 44, 26),
                    flag("Rabona", 44, 27),
                    flag("SuperSub", 44, 28),
                    flag("TrackBack", 44, 29),
                    flag("ScissorsFeint", 44, 30),
                    flag("LongThrow", 44, 31),
                    flag("GKLongThrow", 48, 0),
                    flag("ScotchMove", 48, 1),
                    flag("SpeedingBullet", 48, 2),
                    flag("LongRangeDrive", 48, 3),
                    flag("CutBehindTurn", 48, 4),
                    flag("LongBallExpert", 48, 5),
                    flag("AcrobaticClearance", 48, 6),
                    flag("MazingRun", 48, 7),
                    raw("JapaneseName", 52, 46),
                    text("ShirtName", 98, 46),
                    text("PlayerName", 144, 48));
        }

        // PlayerAssignment, 16 bytes.
        public void AddPLayerAssinmentRows()
        {
            // The word at 12 holds the shirt number in its low byte and the order number in the
            // next, then six one-bit roles at shifts 16 to 21.
            addrows(num("EntryID", 0, 4),
                    num("TeamID", 4, 4),
                    num("PlayerID", 8, 4),
                    bits("ShirtNUmber", 12, 0, bitmask.bit8),
                    bits("OrderNumber", 12, 8, bitmask.bit8),
                    bits("RightCornerTaker", 12, 16, bitmask.bit1),
                    bits("ShortFKTaker", 12, 17, bitmask.bit1),
                    bits("LeftCornerTaker", 12, 18, bitmask.bit1),
                    bits("LongFKTaker", 12, 19, bitmask.bit1),
                    bits("PKTaker", 12, 20, bitmask.bit1),
                    bits("Captain", 12, 21, bitmask.bit1));
        }

        // Team, 1400 bytes, made as the table "Teams".
        public void addteamrows()
        {
            // Names are 84 bytes each from 28 on, with two 14-byte abbreviations at 868 and 1302
            // breaking the step; the last name ends at 1316 + 84 = 1400. StadiumID and
            // TeamSortNumber are 2 bytes each, at 16 and 18.
            addrows(num("ManagerID", 0, 4),
                    num("FeederTeamID", 4, 4),
                    num("TeamID", 8, 4),
                    num("ParentTeamID", 12, 4),
                    num("StadiumID", 16, 2),
                    num("TeamSortNumber", 18, 2),
                    num("CountryID", 20, 4),
                    bits("NonPlayableLeague", 24, 0, bitmask.bit1),
                    bits("unknown", 24, 1, bitmask.bit3),
                    bits("AnthemStandingStyle", 24, 4, bitmask.bit2),
                    bits("AnthemPlayersSinging", 24, 6, bitmask.bit2),
                    bits("AnthemStandingAngle", 24, 8, bitmask.bit4),
                    bits("HasAnthem", 24, 12, bitmask.bit1),
                    bits("HasLicensedCoach_1", 24, 13, bitmask.bit1),
                    bits("HasLicensedCoach_2", 24, 14, bitmask.bit1),
                    bits("IsFakeTeam_hasfakenamedplayers", 24, 15, bitmask.bit1),
                    bits("IsNationalTeam", 24, 16, bitmask.bit1),
                    bits("IsLicensedTeam", 24, 17, bitmask.bit1),
                    bits("HasLicensedPlayers", 24, 18, bitmask.bit1),
                    text("JapaneseName", 28, 84),
                    text("SpanishName", 112, 84),
                    text("GreekName", 196, 84),
                    text("EnglishName", 280, 84),
                    text("LatamName", 364, 84),
                    text("FrenchName", 448, 84),
                    text("TurkishName", 532, 84),
                    text("PortugueseName", 616, 84),
                    text("DatabaseName", 700, 84),
                    text("GermanName", 784, 84),
                    text("LicensedAbbreviatedName_forLicensedteamsandNationalTeams", 868, 14),
                    text("BrazilianName", 882, 84),
                    text("DutchName", 966, 84),
                    text("SwedishName", 1050, 84),
                    text("ItalianName", 1134, 84),
                    text("RussianName", 1218, 84),
                    text("FakeAbbreviatedName", 1302, 14),
                    text("EnglishUSName", 1316, 84));
        }

        // TeamColor, 16 bytes.
        public void addteamColorrows()
        {
            // Only bytes 0 to 9 are read: the Id and two RGB colors of one byte per channel.
            addrows(num("TeamID", 0, 4),
                    num("Color1_R", 4, 1),
                    num("Color1_G", 5, 1),
                    num("Color1_B", 6, 1),
                    num("Color2_R", 7, 1),
                    num("Color2_G", 8, 1),
                    num("Color2_B", 9, 1));
        }

        // Tactics, 12 bytes.
        public void addTacticsEntryrows()
        {
            // All thirteen packed columns come from the one word at byte 8.
            addrows(num("TeamID", 0, 4),
                    num("TacticID", 4, 4),
                    bits("Compactness", 8, 0, bitmask.bit4),
                    bits("SupportRange", 8, 4, bitmask.bit4),
                    bits("DefensiveLIne", 8, 8, bitmask.bit4),
                    bits("Attacking", 8, 12, bitmask.bit2),
                    bits("Defending", 8, 14, bitmask.bit2),
                    bits("Positioning", 8, 16, bitmask.bit2),
                    bits("StrategyType", 8, 18, bitmask.bit3),
                    bits("AttackingStyles", 8, 21, bitmask.bit1),
                    bits("Pressure", 8, 22, bitmask.bit1),
                    bits("Containment", 8, 23, bitmask.bit1),
                    bits("AttackingArea", 8, 24, bitmask.bit2),
                    bits("DefensiveStyle", 8, 26, bitmask.bit2),
                    bits("BuildUpStyle", 8, 28, bitmask.bit2));
        }

        // TacticsFormation, 12 bytes; the rows keep file order.
        public void addTacticsFormationEntryrows()
        {
            // Each row is one position of a formation: a tactic Id, then five one-byte values;
            // bytes 9 to 11 are not read.
            addrows(num("TacticID", 0, 4),
                    num("FormationIndex", 4, 1),
                    num("PositionRole", 5, 1),
                    num("XPosition", 6, 1),
                    num("YPosition", 7, 1),
                    num("PlayerIndex", 8, 1));
        }

        // Stadium, 272 bytes.
        public void addStadiumEntryrows()
        {
            // The name fills the rest of the record: 4 + 268 = 272.
            addrows(num("StadiumID", 0, 4),
                    text("Name", 4, 268));
        }

        // UniColor, 85 bytes: TeamID, Numkits, then 10 kit entries of 8 one-byte columns, which
        // Kit.Load reads by position (columns 2 to 81).
        public void addUniColorEntryrows()
        {
            // The list lets the 80 kit columns be made in a loop before all 82 fields go to
            // addrows.
            List<field> fields = new List<field>();
            fields.Add(num("TeamID", 0, 4));
            fields.Add(num("Numkits", 4, 1));
            for (int kit = 0; kit < 10; kit++)
            {
                // Kit k starts at byte 5 + 8k: kit 0 at 5, kit 9 at 77 through 84, the record's
                // last byte. Its columns are 2 + 8k to 9 + 8k, so Kit3_Color1_R is read from byte
                // 31 into column 28.
                int o = 5 + kit * 8;
                fields.Add(num("Kit" + kit + "_KitType", o + 0, 1));
                fields.Add(num("Kit" + kit + "_IconType", o + 1, 1));
                fields.Add(num("Kit" + kit + "_Color1_R", o + 2, 1));
                fields.Add(num("Kit" + kit + "_Color1_G", o + 3, 1));
                fields.Add(num("Kit" + kit + "_Color1_B", o + 4, 1));
                fields.Add(num("Kit" + kit + "_Color2_R", o + 5, 1));
                fields.Add(num("Kit" + kit + "_Color2_G", o + 6, 1));
                fields.Add(num("Kit" + kit + "_Color2_B", o + 7, 1));
            }
            addrows(fields.ToArray());
        }
    }
}
