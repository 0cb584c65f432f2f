/*
 * Loads the Country table of a dataset into a list of Country objects keyed by CountryID. The list
 * constructor passes the table to Load, which builds one Country per row, adds them in one batch
 * and calls SortId. Each Country reads its numbers, enum values and sixteen name strings from its
 * row. The national team link is not read from the row and has to be set afterwards through
 * NationalTeam or NationalTeamId.
 */
using System;
using System.Data;

namespace PesLib
{
	/// <summary>
	/// Summary for CountryList.
	/// </summary>
	/// 
	public class CountryList : IdArrayList
	{
        
		public CountryList(Type type) : base(type)
		{
		}


		public CountryList() : base (typeof(Country))
		{
		}

        public CountryList(DataSet PesDataset): base(typeof(Country))
        {
            DataTable t = PesDataset.Tables["Country"];
            Load(t);

        }

        public void Load(DataTable table)
        {
            // Clear runs first, so a second Load replaces the list rather than extending it.
            Clear();

            // create rows
            Country[] country = new Country[table.Rows.Count];
            for(int i=0;i<table.Rows.Count;i++)
                country[i] = new Country(table.Rows[i]);

            AddRange(country);
            SortId();
        }

	}

    /// <summary>
	/// Countries.
	/// </summary>
	public class Country: IdObject
	{
        /// <summary>
        /// The name fields are public while the matching properties below are private, so code
        /// outside Country reads and writes the names through these fields.
        /// </summary>
        public string m_JapaneseName;
        public string m_SpanishName;
        public string m_GreekName;
        public string m_EnglishName;
        public string m_LatamName;
        public string m_FrenchName;
        public string m_TurkishName;
        public string m_PortugueseName;
        public string m_GermanName;
        public string m_LicensedAbbreviatedName;
        public string m_BrazilianName;
        public string m_DutchName;
        public string m_SwedishName;
        public string m_ItalianName;
        public string m_RussianName;
        public string m_EnglishUSName;

        private int m_EntryID;	    	//entryID, ordered by 'Country' name, from localization database
        private int m_SpokenLanguage;	//Spanish in Mexico, English in Australia, etc. references the Commentary table.
        private int m_DominantRace;	    //0 - unknown, 24 - black, 25 - white, all other values incorrect English translations
        private EConfederation m_Confederation;	    //9 - #AFC, 10- #AFF, 11- #CAF, 20=CONCACAF, 12- #CONMEBOL, 13- #OFC, 14- #UEFA
        private ERegion m_Region;	        //16 = #Africa 1, 17 = #GulfArabia, 29 = #EastAsia, 20 = #Africa 2, 22 = #WestIndies, 23 = #SouthAmerica, 18 = #Oceania, 19 = #Europe
        
        /// <summary>
        /// Displays the English name; the other languages are reached through their fields.
        /// </summary>
        public override string ToString()
        {
            return m_EnglishName;
        }


        private string JapaneseName{get{return m_JapaneseName;} set{m_JapaneseName=value;}}
        private string SpanishName{get{return m_SpanishName;} set{m_SpanishName=value;}}
        private string GreekName{get{return m_GreekName;} set{m_GreekName=value;}}
        private string EnglishName{get{return m_EnglishName;} set{m_EnglishName=value;}}
        private string LatamName{get{return m_LatamName;} set{m_LatamName=value;}}
        private string FrenchName{get{return m_FrenchName;} set{m_FrenchName=value;}}
        private string TurkishName{get{return m_TurkishName;} set{m_TurkishName=value;}}
        private string PortugueseName{get{return m_PortugueseName;} set{m_PortugueseName=value;}}
        private string GermanName{get{return m_GermanName;} set{m_GermanName=value;}}
        private string LicensedAbbreviatedName{get {return m_LicensedAbbreviatedName;} set{m_LicensedAbbreviatedName=value;}} //LicensedAbbreviatedName
        private string BrazilianName{get {return m_BrazilianName;} set{m_BrazilianName=value;}} //BrazilianName
        private string DutchName{get {return m_DutchName;} set{m_DutchName=value;}} //DutchName
        private string SwedishName{get {return m_SwedishName;} set{m_SwedishName=value;}} //SwedishName
        private string ItalianName{get {return m_ItalianName;} set{m_ItalianName=value;}} //ItalianName
        private string RussianName{get {return m_RussianName;} set{m_RussianName=value;}} //RussianName
        private string EnglishUSName{get {return m_EnglishUSName;} set{m_EnglishUSName=value;}} //EnglishUS Name


        /// <summary>
        /// Setting the team also records its Id, and setting null records -1, so NationalTeamId
        /// stays in step when changes go through this property.
        /// </summary>
        public Team NationalTeam
        {
            set
            {
                m_NationalTeam = value;

                if (m_NationalTeam != null)
                {
                    m_NationalTeamId = m_NationalTeam.Id;
                }
                else
                {
                    m_NationalTeamId = -1;
                }
            }
            get
            {
                return m_NationalTeam;
            }
        }

        public int NationalTeamId
        {
            get
            {
                return m_NationalTeamId;
            }
            // Writing the id directly neither changes nor looks up NationalTeam, so the two can
            // disagree until the team is set again.
            set
            {
                m_NationalTeamId = value;
            }
        }

        
        	
        public int EntryID {get{return m_EntryID;} set{m_EntryID = value;}}
        public int SpokenLanguage {get{return m_SpokenLanguage;} set{m_SpokenLanguage = value;}}
        public int DominantRace {get{return m_DominantRace;} set{m_DominantRace = value;}}
        public EConfederation Confederation {get{return m_Confederation;} set{m_Confederation = value;}}
        public ERegion Region {get{return m_Region;} set{m_Region = value;}}

        Team m_NationalTeam = null;
        /// <summary>
        /// Starts at 0, not -1, so a country whose team was never assigned reports 0 rather than
        /// the -1 used after assigning null.
        /// </summary>
        int m_NationalTeamId = 0;




        /// <summary>
        /// The Id comes from CountryID; EntryID is a separate value kept in its own field.
        /// </summary>
        public Country(DataRow r) : base (Convert.ToInt32(r["CountryID"]))
		{
			Load(r);
		}

        public void Load(DataRow r)
        {

            // Every column read here must exist in the table, or the DataRow indexer throws
            // ArgumentException.
            m_EntryID = Convert.ToInt32(r["EntryID"]);
            m_DominantRace = Convert.ToInt32(r["DominantRace"]);
            m_SpokenLanguage = Convert.ToInt32(r["SpokenLanguage"]);
            // The enum casts accept any integer from the row without checking it against the
            // defined members.
            m_Confederation = (EConfederation)Convert.ToInt32(r["Confederation"]);
            m_Region = (ERegion)Convert.ToInt32(r["Region"]);

            // A DBNull cell becomes an empty string here, because ToString is called on the cell
            // value instead of casting it.
            m_JapaneseName=r["JapaneseName"].ToString();
            m_SpanishName=r["SpanishName"].ToString();
            m_GreekName=r["GreekName"].ToString();
            m_EnglishName=r["EnglishName"].ToString();
            m_LatamName=r["LatamName"].ToString();
            m_FrenchName=r["FrenchName"].ToString();
            m_TurkishName=r["TurkishName"].ToString();
            m_PortugueseName=r["PortugueseName"].ToString();
            m_GermanName=r["GermanName"].ToString();
            m_LicensedAbbreviatedName=r["LicensedAbbreviatedName"].ToString();
            m_BrazilianName=r["BrazilianName"].ToString();
            m_DutchName=r["DutchName"].ToString();
            m_SwedishName=r["SwedishName"].ToString();
            m_ItalianName=r["ItalianName"].ToString();
            m_RussianName=r["RussianName"].ToString();
            m_EnglishUSName=r["EnglishUSName"].ToString();



        }


    }
}
