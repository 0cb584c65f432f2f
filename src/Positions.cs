/*
 * Sorts a player's position ratings into two role lists: a rating of 2 puts the role in the
 * preferred list, 1 in the secondary list, and any other value leaves it out. A GK rating of 2
 * makes the player a goalkeeper only and skips every outfield check. The constructor fills both
 * lists once, and the public fields expose them afterwards.
 */
using System.Collections.Generic;

namespace PesLib
{
    public class positions
    {
        /// <summary>
        /// Roles appear in the order the constructor checks them, from Left_Back through
        /// Supporting_Striker.
        /// </summary>
        public List<ERole> m_preferredpositions;

        public List<ERole> m_secondarypositions;


        /// <summary>
        /// The constructor mixes these properties with direct field access; both reach the same
        /// list object.
        /// </summary>
        private List<ERole> preferredpositions
        {
            get {return m_preferredpositions; }
            set {m_preferredpositions = value; }
        }
        private List<ERole> secondarypositions
        {
            get { return m_secondarypositions; }
            set { m_secondarypositions = value; }
        }

        public positions(Player player)
        {
            // Both lists must exist before any Add, or the first Add throws a
            // NullReferenceException.
            preferredpositions  =new   List<ERole>();
            secondarypositions = new   List<ERole>();


            // Example: with GK 2 and LB 2, preferred is [Goalkeeper] and secondary stays empty.
            // With GK 1, the else branch runs, and Goalkeeper is added to neither list.
            if (player.GK == 2)
            { m_preferredpositions.Add(ERole.Goalkeeper); }
            else
            {
                // The if/else-if puts each role in at most one list. Example: LB 1 and CB 2 give
                // secondary [Left_Back] and preferred [Central_Back].
                if (player.LB == 1) secondarypositions.Add(ERole.Left_Back);
                else if (player.LB == 2) m_preferredpositions.Add(ERole.Left_Back);

                if (player.RB == 1) secondarypositions.Add(ERole.Right_Back);
                else if (player.RB == 2) m_preferredpositions.Add(ERole.Right_Back);


                if (player.CB == 1) secondarypositions.Add(ERole.Central_Back);
                else if (player.CB == 2) m_preferredpositions.Add(ERole.Central_Back);

                if (player.DMF == 1) secondarypositions.Add(ERole.Defensive_Midfielder);
                else if (player.DMF == 2) m_preferredpositions.Add(ERole.Defensive_Midfielder);

                if (player.LMF == 1) secondarypositions.Add(ERole.Left_Midfielder);
                else if (player.LMF == 2) m_preferredpositions.Add(ERole.Left_Midfielder);

                if (player.RMF == 1) secondarypositions.Add(ERole.Right_Midfielder);
                else if (player.RMF == 2) m_preferredpositions.Add(ERole.Right_Midfielder);

                if (player.CMF == 1) secondarypositions.Add(ERole.Central_Midfielder);
                else if (player.CMF == 2) m_preferredpositions.Add(ERole.Central_Midfielder);

                if (player.AMF == 1) secondarypositions.Add(ERole.Attacking_Midfielder);
                else if (player.AMF == 2) m_preferredpositions.Add(ERole.Attacking_Midfielder);

                if (player.LWF == 1) secondarypositions.Add(ERole.Left_Wing_Forward);
                else if (player.LWF == 2) m_preferredpositions.Add(ERole.Left_Wing_Forward);

                if (player.RWF == 1) secondarypositions.Add(ERole.Right_Wing_Forwards);
                else if (player.RWF == 2) m_preferredpositions.Add(ERole.Right_Wing_Forwards);

                if (player.CF == 1) secondarypositions.Add(ERole.Central_Forward);
                else if (player.CF == 2) m_preferredpositions.Add(ERole.Central_Forward);

                if (player.SS == 1) secondarypositions.Add(ERole.Supporting_Striker);
                else if (player.SS == 2) m_preferredpositions.Add(ERole.Supporting_Striker);

            }

        }

    }
}
