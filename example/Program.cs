/*
 * Runs one of two command-line jobs, chosen by argument count. With one argument it loads every
 * .bin file of a folder into the library's shared dataset and prints teams, rosters and a
 * free-agent count. With two it writes each texture of an archive to a folder as a DDS file. Each
 * job returns 0 when done and 1 on a bad folder or file, and Main passes that back as the exit
 * code.
 */
using System;
using System.Collections.Generic;
using System.IO;
using PesLib;

namespace PesLibExample
{
    /// <summary>
    /// Shows the library's calls. Given a folder of database files, it prints each team with its
    /// roster and then the number of free agents. Given a texture archive and a folder, it writes
    /// each texture there as a DDS file.
    /// </summary>
    class Program
    {
        static int Main(string[] args)
        {
            if (args.Length == 1)
                return ShowDatabase(args[0]);
            if (args.Length == 2)
                return ExportTextures(args[0], args[1]);
            // Any other argument count, zero included, prints the usage line and returns exit code
            // 1.
            Console.WriteLine("usage: Example.exe <database folder> | Example.exe <archive> <output folder>");
            return 1;
        }

        static int ShowDatabase(string folder)
        {
            if (!Directory.Exists(folder))
            {
                Console.WriteLine("No such folder: " + folder);
                return 1;
            }
            var files = new List<Tuple<string, byte[]>>();
            // Only files directly in the folder whose names end in .bin are read, each paired with
            // its path before the whole list goes to createdataset.
            foreach (string path in Directory.GetFiles(folder, "*.bin"))
                files.Add(Tuple.Create(path, File.ReadAllBytes(path)));
            // The built dataset is stored in PesEnviroment before LoadLists runs, and the loop
            // below then walks PesEnviroment.Teams.
            PesEnviroment.pesdataset = new createdataset(files).getdataset();
            PesEnviroment.LoadLists();

            foreach (Team team in PesEnviroment.Teams)
            {
                Console.WriteLine("{0} ({1}, {2})", team, team.Country, team.League);
                foreach (TeamPlayer entry in team.Roster)
                {
                    Player player = entry.Player;
                    // The jersey number is right-aligned in two characters, and the player and
                    // position are left-aligned in 24 and 22; the captain mark comes from
                    // comparing the player with team.PlayerCaptain using ==.
                    Console.WriteLine("  {0,2} {1,-24} {2,-22} {3}{4}", entry.jerseynumber, player, player.RegisteredPosition,
                        player.overall, player == team.PlayerCaptain ? " (captain)" : "");
                }
            }
            Console.WriteLine("Free agents: " + PesEnviroment.Players.GetFreeAgent().Count);
            return 0;
        }

        static int ExportTextures(string archiveFile, string folder)
        {
            byte[] bytes = File.ReadAllBytes(archiveFile);
            if (!new APKBIN().isapkfile(bytes))
            {
                Console.WriteLine("Not a texture archive: " + archiveFile);
                return 1;
            }
            // CreateDirectory also succeeds when the folder already exists.
            Directory.CreateDirectory(folder);
            foreach (apkfile part in new APKBIN(bytes).parts)
            {
                foreach (TEXTURES texture in part.apk.textures.texlist)
                {
                    texture.writefile(Path.Combine(folder, texture.texturename + ".dds"));
                    Console.WriteLine("{0}: {1}x{2} {3}", texture.texturename, texture.Width, texture.Height, texture.pformat);
                }
            }
            return 0;
        }
    }
}
