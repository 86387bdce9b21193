/*
 * Base for output data objects: adds a name and an Index backed by m_Id to the engine object, plus
 * a protected shortcut to Cadenceur.Duree_Simul.
 */
using System;
using System.Xml.Serialization;
using GARTARA_Data;
using RE2020.Extensions;

namespace COMETH.Data
{
    public class COMETH_Data_Objet_Base : COMETH.Moteur.COMETH_Objet, IObjetBase
    {
        protected int m_Id;
        protected string m_Name;

        public COMETH_Data_Objet_Base()
        {
        }

        public string Name { get { return m_Name; } set { m_Name = value; } }
        public int Index { get { return m_Id; } set { m_Id = value; } }
        protected ISortieMoteur<int> Duree_Simul => Cadenceur.Duree_Simul;
    }
}
