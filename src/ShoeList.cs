/*
 * Loads the Boots table into a list of Shoes keyed by bootid and maps an id to its thumbnail path.
 * Load builds one Shoes per row, adds them together and then calls SortId; each Shoes reads its
 * row in its constructor.
 */
using System;
using System.Data;

namespace PesLib
{
    public class ShoesList : IdArrayList
    {
        public ShoesList(DataSet PesDataset)
            : base(typeof(Shoes))
        {
            DataTable memberTable = PesDataset.Tables["Boots"];
            Load(memberTable);
        }
        public void Load(DataTable table)
        {
            // Clear at the start makes a repeated Load replace the list's contents.
            Clear();

            // create rows
            Shoes[] shoes = new Shoes[table.Rows.Count];
            for (int i = 0; i < table.Rows.Count; i++)
                shoes[i] = new Shoes(table.Rows[i]);

            AddRange(shoes);
            SortId();
        }
    }
    ///<summary>
    ///Shoes
    /// </summary>
    /// 
    public class Shoes : IdObject
    {
        private uint m_bootsorder;
        private string m_Color; //this is in the db but useless in game
        private string m_Material; //this is in the db but useless in game
        private string m_Name; //this is in the db but useless in game

        public uint bootsorder { get { return m_bootsorder; } set { m_bootsorder = value; } }
        public string Color { get { return m_Color; } set { m_Color = value; } }
        public string Material { get { return m_Material; } set { m_Material = value; } }
        public string Name { get { return m_Name; } set { m_Name = value; } }

        public Shoes(DataRow r)
            : base(Convert.ToInt32(r["bootid"]))
        {
            // Convert.ToUInt32 throws for a negative bootorder, and any missing column makes the
            // row indexer throw.
            m_bootsorder = Convert.ToUInt32(r["bootorder"]);
            m_Color = r["Color"].ToString();
            m_Material = r["Material"].ToString();
            m_Name = r["Name"].ToString();
        }

        public string GetPreview()
        {
            return GetPreview(this.Id);
        }

        /// <summary>
        /// Pads the id to at least four digits, one more than the glove path: id 12 gives
        /// common/render/thumbnail/spike/k0012_t.dds and id 12345 gives k12345_t.dds.
        /// </summary>
        private static string GetPreview(int val)
        {

            return @"common/render/thumbnail/spike/k" + val.ToString("D4") + @"_t.dds";
        }

        public override string ToString()
        {
            return m_Name;
        }
    }
}
