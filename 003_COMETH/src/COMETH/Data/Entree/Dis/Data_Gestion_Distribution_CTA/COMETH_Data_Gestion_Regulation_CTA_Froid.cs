/*
 * Cooling CTA regulation settings: the CTA regulation base plus one RT_Gest_2nd_Fr choice, which
 * keeps that enum's zero value until set.
 */
using COMETH.Moteur.Dis.Gestion_Regulation_Distribution_CTA;
using RE2020.Extensions;
using RE2020.Extensions.Enums;

namespace COMETH.Data.Entree.Dis.Data_Gestion_Distribution_CTA
{
    public class COMETH_Data_Gestion_Regulation_CTA_Froid : COMETH_Data_Gestion_Regulation_CTA, ICOMETH_Gestion_Regulation_CTA_Froid
    {
        RT_Gest_2nd_Fr m_Gest_2nd_Fr;
        public RT_Gest_2nd_Fr Gest_2nd_Fr
        {
            get { return m_Gest_2nd_Fr; }
            set { m_Gest_2nd_Fr = value; }
        }

    }
}
