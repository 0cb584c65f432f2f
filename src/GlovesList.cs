/*
 * Loads the Glove table into a list of Gloves keyed by gloveid and turns an id into the path of
 * its thumbnail. Load builds one Gloves per row, adds them together and then calls SortId.
 */
using System;
using System.Data;

namespace PesLib
{
    public class GlovesList : IdArrayList
    {
        public GlovesList(DataSet PesDataset)
            : base(typeof(Gloves))
        {
            DataTable memberTable = PesDataset.Tables["Glove"];
            Load(memberTable);
        }
        public void Load(DataTable table)
        {
            Clear();

            // create rows
            Gloves[] gloves = new Gloves[table.Rows.Count];
            for (int i = 0; i < table.Rows.Count; i++)
                gloves[i] = new Gloves(table.Rows[i]);

            AddRange(gloves);
            SortId();
        }
    }
    ///<summary>
    ///Goalkeeper Gloves
    /// </summary>
    /// 
    public class Gloves : IdObject
    {
        private uint m_glovesorder;
        private string m_Color; //this is in the db but useless in game
        private string m_Name; //this is in the db but useless in game

        public uint glovesorder { get { return m_glovesorder; } set { m_glovesorder = value; } }
        public string Color { get { return m_Color; } set { m_Color = value; } }
        public string Name { get { return m_Name; } set { m_Name = value; } }

        /// <summary>
        /// The fields are read directly in the constructor, so there is no Load to refresh an
        /// existing object.
        /// </summary>
        public Gloves(DataRow r)
            : base(Convert.ToInt32(r["gloveid"]))
        {
            // Convert.ToUInt32 throws for a negative gloveorder.
            m_glovesorder = Convert.ToUInt32(r["gloveorder"]);
            m_Color = r["Color"].ToString();
            m_Name = r["Name"].ToString();
        }

        public override string ToString()
        {
            return m_Name;
        }
        public string GetPreview()
        {
            return GetPreview(this.Id);

        }

        /// <summary>
        /// Pads the id to at least three digits and uses forward slashes: id 7 gives
        /// common/render/thumbnail/glove/g007_t.dds and id 1234 gives g1234_t.dds.
        /// </summary>
        private static string GetPreview(int val)
        {

            return @"common/render/thumbnail/glove/g" + val.ToString("D3") + @"_t.dds";
        }
    }
}
