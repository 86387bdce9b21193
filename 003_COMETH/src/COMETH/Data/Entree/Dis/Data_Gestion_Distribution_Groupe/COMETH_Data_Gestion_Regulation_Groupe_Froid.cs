/*
 * Cooling group regulation settings: the group regulation base plus one RT_Gest_2nd_Fr choice,
 * which stays at that enum's zero value until set. COMETH_Data_Distribution_Groupe_Froid creates
 * one in its constructor and exposes it under two property types.
 */
using COMETH.Data.Entree.Dis.Data_Distribution_Groupe.Data_Gestion_Regulation_Groupe;
using COMETH.Moteur.Dis.Gestion_Regulation_Distribution_Groupe;
using COMETH.Moteur.Dis.Distribution_Groupe.Gestion_Regulation_Groupe;
using RE2020.Extensions;
using RE2020.Extensions.Enums;

namespace COMETH.Data.Entree.Dis.Data_Gestion_Distribution_Groupe
{
    public class COMETH_Data_Gestion_Regulation_Groupe_Froid : COMETH_Data_Gestion_Regulation_Groupe, ICOMETH_Gestion_Regulation_Groupe_Froid, ICOMETH_Gestion_Regulation_Groupe
    {
        RT_Gest_2nd_Fr m_Gest_2nd_Fr;
        public RT_Gest_2nd_Fr Gest_2nd_Fr
        {
            get { return m_Gest_2nd_Fr; }
            set { m_Gest_2nd_Fr = value; }
        }

    }
}
