/*
 * Holds Kit objects loaded from the UniColor table and links each kit and its team to each other
 * by team id.
 */
using System;
using System.Data;

namespace PesLib
{
    public class KitList : IdArrayList
    {
        public KitList() : base(typeof(Kit))
        {
        }

        public KitList(Type type) : base(type)
        {
        }

        public KitList(DataSet PesDataset) : base(typeof(Kit))
        {
            Load(PesDataset);
        }

        public void Load(DataSet PesDataset)
        {
            DataTable t = PesDataset.Tables["UniColor"];
            Load(t);
            
        }

        public void Load(DataTable t)
        {
            this.Clear();

            for (int count = 0; count < t.Rows.Count; count++)
            {
                Kit s = new Kit(t.Rows[count]);

                bool sort = false;
                // A duplicate id moves down until it is free: with kits 5 and 4 present, a new kit
                // 5 becomes 3. linkteams still goes by teamid, which this does not change.
                while (SearchId(s) != null)
                {
                    s.Id = s.Id - 1;
                    sort = true;
                }
                this.Add(s);
                if (sort)
                {
                    this.SortId();
                }
            }
            this.SortId();
        }

        /// <summary>
        /// Teams are found by each kit's teamid, and a kit with no matching team keeps its old team
        /// reference.
        /// </summary>
        public void linkteams(TeamList s_teamlist)
        {
            foreach (Kit k in this)
            {
                int i = k.teamid;

                Team t = (Team)s_teamlist.SearchId(i);
                if (t != null)
                {
                    k.team = t;
                    t.kits = k;
                }
            }
        }
    }
}
