/*
 * Gives an input object a name and an integer index, with Index reading and writing the m_Id
 * field.
 */
using System;
using System.Xml.Serialization;
using GARTARA_Data;
using RE2020.Extensions;

namespace COMETH.Data
{
    public class COMETH_Data_Input_Base : IObjetBase
    {
        protected int m_Id;
        protected string m_Name;

        public string Name { get { return m_Name; } set { m_Name = value; } }
        public int Index { get { return m_Id; } set { m_Id = value; } }

    }
}
