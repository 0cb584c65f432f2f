using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace PesLib.Tests
{
    /// <summary>
    /// Writes database records in the layout tables.cs reads: little-endian numbers, packed fields
    /// in 32-bit words, zero-terminated UTF-8 text.
    /// </summary>
    class Records
    {
        private readonly int size;
        private readonly List<byte[]> records = new List<byte[]>();

        public Records(int size)
        {
            this.size = size;
        }

        public Records Add()
        {
            records.Add(new byte[size]);
            return this;
        }

        public Records Num(int offset, int width, long value)
        {
            for (int i = 0; i < width; i++)
                records.Last()[offset + i] = (byte)(value >> (8 * i));
            return this;
        }

        public Records Bits(int offset, int shift, long value)
        {
            return Num(offset, 4, BitConverter.ToUInt32(records.Last(), offset) | (value << shift));
        }

        public Records Text(int offset, string value)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(value);
            Array.Copy(bytes, 0, records.Last(), offset, bytes.Length);
            return this;
        }

        public byte[] Bytes()
        {
            return records.SelectMany(r => r).ToArray();
        }
    }

    /// <summary>
    /// A small database: four teams (a licensed club, its B team, a national team and a club of its
    /// country), 22 players,
    /// three competitions, two tactics, one kit set, boots, gloves and a ball.
    /// </summary>
    static class SampleDatabase
    {
        public const int Rovers = 100, RoversB = 101, BrazilTeam = 200, BrazilClub = 250, England = 10, Brazil = 20;

        public static void Load()
        {
            PesEnviroment.pesdataset = new createdataset(Files()).getdataset();
            PesEnviroment.LoadLists();
        }

        public static List<Tuple<string, byte[]>> Files()
        {
            var files = new List<Tuple<string, byte[]>>();
            Action<string, Records> add = (name, r) => files.Add(Tuple.Create("db/" + name + ".bin", r.Bytes()));

            add("Country", new Records(1348)
                .Add().Num(0, 4, England).Num(10, 1, 2).Num(11, 1, 2).Text(276, "England")
                .Add().Num(0, 4, Brazil).Num(10, 1, 4).Num(11, 1, 5).Text(276, "Brazil"));

            add("Team", new Records(1400)
                .Add().Num(8, 4, BrazilTeam).Num(20, 4, Brazil).Bits(24, 16, 1).Text(280, "Brazil").Text(868, "BRA")
                .Add().Num(8, 4, Rovers).Num(4, 4, RoversB).Num(20, 4, England).Bits(24, 17, 1).Text(280, "Rovers")
                .Add().Num(8, 4, RoversB).Num(12, 4, Rovers).Num(20, 4, England).Text(280, "Rovers B")
                .Add().Num(8, 4, BrazilClub).Num(20, 4, Brazil).Text(280, "Santos"));
            add("TeamColor", new Records(16).Add().Num(0, 4, Rovers).Num(4, 1, 200).Num(5, 1, 10).Num(6, 1, 20)
                .Num(7, 1, 255).Num(8, 1, 255).Num(9, 1, 255));
            // The first derby names a team that is not in Team.bin.
            add("Derby", new Records(12).Add().Num(0, 4, Rovers).Num(4, 4, 999).Add().Num(0, 4, Rovers).Num(4, 4, RoversB));

            // Player 1: a Brazilian centre forward, 182 cm, who can also play SS and LWF.
            var players = new Records(192)
                .Add().Num(0, 4, 1).Num(8, 2, Brazil).Text(144, "Zé Carlos").Bits(48, 7, 1)
                .Bits(12, 0, 82).Bits(12, 24, (int)ERole.Central_Forward)
                .Bits(16, 0, 45).Bits(16, 6, 40).Bits(16, 12, 38).Bits(16, 18, 30).Bits(16, 24, 25)
                .Bits(20, 0, 48).Bits(20, 6, 35).Bits(20, 12, 20).Bits(20, 18, 35).Bits(20, 24, 5)
                .Bits(24, 0, 5).Bits(24, 6, 40).Bits(24, 12, 42).Bits(24, 18, 44).Bits(24, 24, 37)
                .Bits(28, 0, 36).Bits(28, 6, 30).Bits(28, 12, 35)
                .Bits(36, 24, 2).Bits(36, 22, 1).Bits(36, 18, 1)
            // Player 2: a goalkeeper, also rated 1 at centre back.
                .Add().Num(0, 4, 2).Num(8, 2, England).Text(144, "Keeper")
                .Bits(24, 24, 20).Bits(28, 0, 25).Bits(28, 6, 30).Bits(28, 18, 40).Bits(28, 24, 38)
                .Bits(32, 0, 35).Bits(32, 6, 42).Bits(32, 12, 36).Bits(36, 0, 2).Bits(36, 2, 1);
            // Players 3 to 22: central midfielders at every starting value. Player 21's country is
            // unknown.
            for (int id = 3; id <= 22; id++)
            {
                players.Add().Num(0, 4, id).Num(8, 2, id == 22 ? Brazil : id == 21 ? 99 : England)
                    .Bits(12, 24, (int)ERole.Central_Midfielder).Text(98, id.ToString()).Text(144, "Player " + id);
            }
            add("Player", players);

            // Rovers: players 1 to 18, order numbers 0 to 17, written last first. Shirt numbers are the
            // ids, but player 7 wears 25, so 7 is free. Player 4 (a starter) is captain and penalty
            // taker; player 1 takes the free kicks and corners.
            var links = new Records(16);
            for (int id = 18; id >= 1; id--)
            {
                links.Add().Num(0, 4, id).Num(4, 4, Rovers).Num(8, 4, id).Bits(12, 0, id == 7 ? 25 : id).Bits(12, 8, id - 1);
                if (id == 4) links.Bits(12, 20, 1).Bits(12, 21, 1);
                if (id == 1) links.Bits(12, 16, 1).Bits(12, 17, 1).Bits(12, 18, 1).Bits(12, 19, 1);
            }
            links.Add().Num(4, 4, RoversB).Num(8, 4, 19).Bits(12, 0, 1).Bits(12, 8, 0)
                .Add().Num(4, 4, RoversB).Num(8, 4, 20).Bits(12, 0, 2).Bits(12, 8, 1)
                .Add().Num(4, 4, RoversB).Num(8, 4, 5).Bits(12, 0, 5).Bits(12, 8, 2)
                .Add().Num(4, 4, BrazilTeam).Num(8, 4, 1).Bits(12, 0, 9).Bits(12, 8, 0)
                .Add().Num(4, 4, BrazilTeam).Num(8, 4, 22).Bits(12, 0, 10).Bits(12, 8, 1);
            add("PlayerAssignment", links);

            add("Boots", new Records(304).Add().Num(0, 4, 7).Num(4, 4, 1).Text(8, "Red").Text(200, "Speed"));
            add("BootsList", new Records(8).Add().Num(0, 4, 1).Num(4, 4, 7));
            add("Glove", new Records(204).Add().Num(0, 4, 3).Num(4, 4, 1).Text(104, "Grip"));
            add("GloveList", new Records(8).Add().Num(0, 4, 2).Num(4, 4, 3));
            add("Ball", new Records(140).Add().Num(0, 4, 7).Num(4, 2, 2).Text(6, "Classic"));

            add("Competition", new Records(32)
                .Add().Num(0, 4, 60).Text(11, "Cup")
                .Add().Num(0, 4, 50).Num(8, 1, 2).Num(10, 1, 1).Text(11, "Premier League")
                .Add().Num(0, 4, 70).Num(9, 1, 1).Text(11, "World Cup"));
            add("CompetitionRegulation", new Records(148)
                .Add().Num(0, 4, 500).Num(4, 4, 50).Num(8, 1, (int)ECompetitonType.League).Num(11, 1, 2).Text(24, "Season")
                .Add().Num(0, 4, 600).Num(4, 4, 60).Num(8, 1, (int)ECompetitonType.Knockout).Text(24, "Final")
                .Add().Num(0, 4, 700).Num(4, 4, 70).Num(8, 1, (int)ECompetitonType.Group_stage).Bits(16, 0, 1500).Bits(16, 11, 200).Text(24, "Groups")
                .Add().Num(0, 4, 701).Num(4, 4, 70).Num(8, 1, (int)ECompetitonType.Knockout).Text(24, "Knockout"));
            add("CompetitionEntry", new Records(12)
                .Add().Num(0, 4, Rovers).Num(4, 4, 50).Add().Num(0, 4, RoversB).Num(4, 4, 50)
                .Add().Num(0, 4, Rovers).Num(4, 4, 60).Add().Num(0, 4, BrazilTeam).Num(4, 4, 70));

            // Tactic 1 (Rovers) and tactic 2 (Rovers B), with their 33 formation rows interleaved.
            add("Tactics", new Records(12).Add().Num(0, 4, Rovers).Num(4, 4, 1).Bits(8, 0, 5).Bits(8, 28, 2)
                .Add().Num(0, 4, RoversB).Num(4, 4, 2));
            var formation = new Records(12);
            for (int row = 0; row < 33; row++)
                for (int tactic = 1; tactic <= 2; tactic++)
                    formation.Add().Num(0, 4, tactic).Num(4, 1, row / 11).Num(5, 1, row % 11 == 0 ? 0 : tactic + 4)
                        .Num(6, 1, row).Num(8, 1, row % 11);
            add("TacticsFormation", formation);

            // Rovers' kits: a red and white first kit and a goalkeeper kit; the other eight are unused.
            var kits = new Records(85).Add().Num(0, 4, Rovers).Num(4, 1, 2)
                .Num(5, 1, (int)KitDefName._Def_Player_1st).Num(6, 1, 1).Num(7, 1, 255).Num(10, 1, 255).Num(11, 1, 255).Num(12, 1, 255)
                .Num(13, 1, (int)KitDefName._Def_Goalkeeper_1st);
            for (int kit = 2; kit < 10; kit++)
                kits.Num(5 + 8 * kit, 1, 255);
            add("UniColor", kits);
            add("Stadium", new Records(272).Add().Num(0, 4, 1).Text(4, "Park"));
            return files;
        }
    }
}
