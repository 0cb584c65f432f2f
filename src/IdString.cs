/*
 * Pairs an IdObject id with a string; ToString returns that string, which is null until it is set.
 */
using System;

namespace PesLib
{
    public class IdString : IdObject 
    {
        public string String
        {
            get { return m_String; }
            set { m_String = value; }
        }
        private string m_String = null;

        public IdString(int id) : base(id)
        {
        }

        public IdString(int id, string value) : base(id)
        {
            m_String = value;
        }

        public override string ToString()
        {
            return m_String;
        }
    }
}
