/*
 * Reads the Ball and BallCondition tables of a dataset into lists of objects keyed by id. Each
 * list constructor takes its table from the dataset and hands it to Load, which builds one object
 * per row, adds them in a single batch and then calls SortId. Each object reads its fields from
 * its row in its own Load, which its constructor calls.
 */
using System;
using System.Data;

namespace PesLib
{
	/// <summary>
	/// Summary for BallList.
	/// </summary>
	/// 
	public class BallList : IdArrayList
	{
        
		public BallList(Type type) : base(type)
		{
		}


		public BallList() : base (typeof(Ball))
		{
		}

        public BallList(DataSet PesDataset): base(typeof(Ball))
        {
            DataTable t = PesDataset.Tables["Ball"];
            Load(t);

        }

        public void Load(DataTable table)
        {
            // Clear runs before the rows are built, so calling Load again replaces the earlier
            // contents rather than appending to them.
            Clear();

            // create rows
            Ball[] ball = new Ball[table.Rows.Count];
            for(int i=0;i<table.Rows.Count;i++)
                ball[i] = new Ball(table.Rows[i]);

            AddRange(ball);
            SortId();
        }

	}

	/// <summary>
	/// Footballs.
	/// </summary>
	public class Ball: IdObject
	{
		private uint m_ballorder;       //position of the ball in the list used to calculate the name in the gfx files
		private string m_ballname;      //ball name from db

		public uint ballorder {get{return m_ballorder;} set{m_ballorder = value;}}
		public string ballname {get {return m_ballname;} set {m_ballname = value;}}

        /// <summary>
        /// The Id comes from the BallID column, not from Index; a DBNull BallID makes
        /// Convert.ToInt32 throw before Load runs.
        /// </summary>
        public Ball(DataRow r) : base (Convert.ToInt32(r["BallID"]))
		{
			Load(r);
		}

        public void Load(DataRow r)
        {
            // Convert.ToUInt32 throws for a negative Index, so each row must hold zero or more
            // here.
            m_ballorder=Convert.ToUInt32(r["Index"]);
            m_ballname=r["Ballname"].ToString();
        }

        public string BallDdsFileName()
        {
            return BallDdsFileName(this.Id);
        }

        /// <summary>
        /// Pads the id to at least three digits: id 7 gives
        /// common\render\thumbnail\ball\ball_007.dds and id 1234 gives ball_1234.dds. This path
        /// uses backslashes.
        /// </summary>
        public static string BallDdsFileName(int id)
        {
            return @"common\render\thumbnail\ball\ball_" + id.ToString("D3") + ".dds";
        }

        public override string ToString()
        {
            return m_ballname;
        }


    }


    /// <summary>
    /// Summary for BallConditionList.
    /// </summary>
    public class BallConditionList : IdArrayList
    {

        public BallConditionList(Type type) : base(type)
        {
        }


        public BallConditionList() : base(typeof(BallCondition))
        {
        }

        public BallConditionList(DataSet PesDataset) : base(typeof(BallCondition))
        {
            DataTable t = PesDataset.Tables["BallCondition"];
            Load(t);

        }

        public void Load(DataTable table)
        {
            Clear();

            // create rows
            BallCondition[] ballcondition = new BallCondition[table.Rows.Count];
            for (int i = 0; i < table.Rows.Count; i++)
                ballcondition[i] = new BallCondition(table.Rows[i]);

            AddRange(ballcondition);
            SortId();
        }

    }

    /// <summary>
    /// Ball conditions.
    /// </summary>
    public class BallCondition : IdObject
    {
        private uint m_conditionOrder;
        private byte[] m_conditionarray;

        public uint conditionOrder { get { return m_conditionOrder; } set { m_conditionOrder = value; } }
        public byte[] conditionarray { get { return m_conditionarray; } set { m_conditionarray = value; } }

        public static string GetPath(int ballId)
        {
            return "";
        }

        public BallCondition(DataRow r) : base(Convert.ToInt32(r["conditionID"]))
        {
            Load(r);
        }

        public void Load(DataRow r)
        {
            m_conditionOrder = Convert.ToUInt32(r["conditionOrder"]);
            // The cast needs the cell to hold a byte array, so a DBNull cell throws
            // InvalidCastException. The field keeps the same array reference the row holds, not a
            // copy.
            m_conditionarray = (byte[])r["conditionarray"];
        }
    }

}
