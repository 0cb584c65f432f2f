using System;
using System.Collections.Generic;
using System.Data;

namespace PesLib
{
    public class FreeAgent : IdObject
    {
        public FreeAgent()
        {}

        public override string ToString()
        {
            return "Free Agents"; 
        }        
    }

    public class FreeAgentList : IdArrayList
    {
        #region constructor
        public FreeAgentList() : base(typeof(FreeAgent))
        {
            // Clear then Add leaves exactly one FreeAgent entry, which stands for all free agents.
            Clear();
            Add(new FreeAgent());            
        }
        #endregion constructor
    }

    public class PlayerList : IdArrayList
    {
        #region constructor
        public PlayerList(Type type) : base(type)
        {
        }

        public PlayerList()
            : base(typeof(Player))
        {
        }

        public PlayerList(DataSet PesDataset) : base(typeof(Player))
		{
            //loads player table to this player list
            DataTable PlayerTable = PesDataset.Tables["Player"];
            // PesDataset must contain a table named "Player". If it does not, the name lookup
            // gives null and Load fails on it.
            Load(PlayerTable);
            
		}
        
        #endregion constructor

        #region method
        public void Load(DataTable table)
        {
            // Any current contents are replaced. Rows are converted in table order and then sorted
            // by id, so the list ends up in id order, not row order.
            Clear();
            Player[] player = new Player[table.Rows.Count];
            //populate the player list
            for (int i = 0; i < table.Rows.Count; i++)
            {
                player[i] = new Player(table.Rows[i]);
            }
            // Add all Player to the array.
            AddRange(player);
            SortId();
        }

        /// <summary>
        /// Returns a new list of the free agents in this list's order. This list is left unchanged.
        /// </summary>
        public PlayerList GetFreeAgent()
        {
            //Create the returned player list
            PlayerList list = new PlayerList();
            //Browse the complete player list
            for (int i = 0; i < Count; i++)
            {
                Player player = (Player)this[i];
                //Check if the player is a free agent or not to add it to list
                if (player.IsFreeAgent())
                {
                    list.Add(player);
                }
            }
            return list;
        }
        

		public void LinkCountry(CountryList countryList)
		{
			//link country of each players
			foreach(Player player in this)
			{
				// Each player does its own lookup against the same countryList.
				player.LinkCountry(countryList);
			}
		}

        //is a id object
        public override IdArrayList Filter(IdObject filter)
        {
            //no filter (team = null...)
            if (filter == null)
                return this;
            else
            {
                //Create the player list to return
                PlayerList list = new PlayerList();
                ///////////////////////////////
                //Filter free agent
                ///////////////////////////////
                if (filter.GetType().Name == "FreeAgent")
                {
                    //Browse the complete player list
                    for (int i = 0; i < Count; i++)
                    {
                        Player player = (Player)this[i];
                        //Check if the player is a free agent or not to add it to list
                        if (player.IsFreeAgent())
                        {
                            // This branch and GetFreeAgent give the same result.
                            list.Add(player);
                        }
                    }
                    return list;
                }
                ///////////////////////////////
                //Filter team
                ///////////////////////////////
                else if (filter.GetType().Name == "Team" || filter.GetType().Name == "CareerTeam")
                {
                    // Filters are matched by exact type name, so CareerTeam is named here on its
                    // own, and the cast needs it to be a Team.
                    Team team = (Team)filter;
                    if (team != null)
                    {
                        //Browse the complete player list
                        for (int i = 0; i < Count; i++)
                        {
                            Player player = (Player)this[i];
                            if (player.IsPlayingFor(team))
                            {
                                list.Add(player);
                            }
                        }
                    }
                    return list;
                }
                ///////////////////////////////
                //Filter Country
                ///////////////////////////////
                else if (filter.GetType().Name == "Country")
                {
                    Country searchCountry = (Country)filter;
                    //Browse the complete player list
                    for (int i = 0; i < Count; i++)
                    {
                        Player player = (Player)this[i];
                        // Only Country1 is compared.
                        if (player.Country1 == searchCountry)
                        {
                            list.Add(player);
                        }
                    }
                    return list;
                }
                ///////////////////////////////
                //Filter Role
                ///////////////////////////////
                else if (filter.GetType().Name == "Role")
                {
                    Role searchRole = (Role)filter;
                    //Browse the complete player list
                    for (int i = 0; i < Count; i++)
                    {
                        Player player = (Player)this[i];
                        // Matches when the registered position's integer value equals the role's
                        // Id, so Role ids must follow the position numbering.
                        if ((int)player.RegisteredPosition == searchRole.Id)
                        {
                            list.Add(player);
                        }
                    }
                    return list;
                }
                else
                {
                    // As with a null filter, an unknown filter type gives back this list itself,
                    // not a new one.
                    return this;
                }
            }
        }
        #endregion
    }
}
