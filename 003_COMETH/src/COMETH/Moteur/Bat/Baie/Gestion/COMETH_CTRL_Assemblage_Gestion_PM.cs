/*
 * Combines the outputs of a manual controller and an optional automatic controller into closure
 * ratios and a slat angle for one bay. The constructor fixes the protection type, the control
 * types and the occupancy series, and picks which share-at-100% formula to use. Each call to
 * Calcul_Ratio_Fermeture asks the automatic controller (only when Is_Auto is set) and then the
 * manual one, and copies their results into private fields. It then derives Rprot1_b, Rprot2_b,
 * Part_PM1_100_Pourcent and Alplha_SV in that order, because the later steps read what the earlier
 * ones wrote.
 */
using COMETH;
using COMETH.Extensions.Enums.Bat;
using RE2020.Extensions;
using RE2020.Extensions.Enums;


namespace COMETH.Moteur.Bat.Baie.Gestion
{
    internal class COMETH_CTRL_Assemblage_Gestion_PM : COMETH_Objet
    {
        /// <summary>
        /// Points at one of the two Calcul_Part_PM1_100Pourcent_* methods, chosen once in the
        /// constructor from the protection type.
        /// </summary>
        delegate void Calcul_Part_PM1_100Pourcent();
        private Calcul_Part_PM1_100Pourcent calcul_Part_PM1_100Pourcent;

        private E_Saison m_SaisonGroupe;
        private E_Type_PM m_Type_PM;
        private E_Type_GPM_SE_V m_Type_GPM_SE_V;
        private E_Type_GPM_SV m_Type_GPM_SV;
        private bool m_Is_PM2;

        private double m_Part_GPM_manu;
        private double m_Rprot1_manu_b;
        private double m_alpha_manu;
        private double m_Rprot2_manu_b;
        private double m_Rprot1_auto_b;
        private double m_alpha_sys_auto;

        /// <summary>
        /// Occupancy indicator per simulation step, indexed by Cadenceur.T_Simul and cast to int
        /// before it reaches the automatic controller.
        /// </summary>
        private double[] m_Ind_Occ;

        public E_Saison SaisonGroupe
        {
            get { return m_SaisonGroupe; }
            set { m_SaisonGroupe = value; }
        }

        public bool Is_PM2
        {
            get { return m_Is_PM2; }
            set { m_Is_PM2 = value; }
        }

        public E_Type_PM Type_PM
        {
            get { return m_Type_PM; }
            set { m_Type_PM = value; }
        }

        public ICOMETH_CTRL_Gestion_Auto_PM COMETH_CTRL_Gestion_Auto
        {
            get { return m_COMETH_CTRL_Gestion_Auto; }
            set { m_COMETH_CTRL_Gestion_Auto = value; }
        }

        public ICOMETH_CTRL_Gestion_Manu_PM COMETH_CTRL_Gestion_Manu
        {
            get { return m_COMETH_CTRL_Gestion_Manu; }
            set { m_COMETH_CTRL_Gestion_Manu = value; }
        }

        public bool Is_Auto
        {
            get { return m_Is_Auto; }
            set { m_Is_Auto = value; }
        }
        /// <summary>
        /// Both controllers start null and must be assigned through their properties. The manual
        /// one is used on every Calcul_Ratio_Fermeture call, the automatic one only when Is_Auto is
        /// true.
        /// </summary>
        private ICOMETH_CTRL_Gestion_Auto_PM m_COMETH_CTRL_Gestion_Auto = null;
        private ICOMETH_CTRL_Gestion_Manu_PM m_COMETH_CTRL_Gestion_Manu = null;
        private bool m_Is_Auto = false;

        public double Rprot1_b
        {
            get { return m_Rprot1_b; }
            set { m_Rprot1_b = value; }
        }
        public double Rprot2_b
        {
            get { return m_Rprot2_b; }
            set { m_Rprot2_b = value; }
        }
        public double Part_PM1_100_Pourcent
        {
            get { return m_Part_PM1_100_Pourcent; }
            set { m_Part_PM1_100_Pourcent = value; }
        }

        public double Alplha_SV
        {
            get { return m_Alpha_SV; }
            set { m_Alpha_SV = value; }
        }
        private double m_Rprot1_b;
        private double m_Rprot2_b;
        private double m_Part_PM1_100_Pourcent;
        private double m_Alpha_SV;

        public COMETH_CTRL_Assemblage_Gestion_PM(E_Type_PM a_Type_PM, E_Type_GPM_SE_V a_Type_GPM_SE_V, E_Type_GPM_SV a_Type_GPM_SV, bool a_Is_PM2, double[] a_Ind_occ)
        {
            m_Type_PM = a_Type_PM;
            m_Type_GPM_SV = a_Type_GPM_SV;
            m_Type_GPM_SE_V = a_Type_GPM_SE_V;
            m_Is_PM2 = a_Is_PM2;
            m_Ind_Occ = a_Ind_occ;

            // Only Store_Venitien gets the venetian formula. Every other protection type gets the
            // store/volet formula, which itself only acts for Store_Ext and Store_Int.
            if (m_Type_PM == E_Type_PM.Store_Venitien)
                calcul_Part_PM1_100Pourcent = Calcul_Part_PM1_100Pourcent_store_venitien;
            else
                calcul_Part_PM1_100Pourcent = Calcul_Part_PM1_100Pourcent_Store_Volet;
        }

        public void Calcul_Ratio_Fermeture(COMETH_Baie aBaie)
        {
            //Calcul du ratio pour automatique
            if (m_Is_Auto)
            {
                        // The automatic controller receives the season as an int, the current wind
                        // speed, the bay's solar inputs, the corrected height for the bay's
                        // orientation, both operative temperatures and the occupancy at the
                        // current step.
                        m_COMETH_CTRL_Gestion_Auto.Calcul_Position_Protection_Mobile(
                            (int)m_SaisonGroupe,
                            Climat.Vent.Valeur,
                            aBaie.m_Etp,
                            aBaie.m_Isr,
                            EnvironnementProcheDuProjet.Hs_Cor_Baie[aBaie.Id_Ori],
                            aBaie.m_Temp_op_h_1,
                            aBaie.m_Temp_op_h_2,
                            Climat.Is_Conf_Adapt,
                            (int)m_Ind_Occ[Cadenceur.T_Simul.Valeur]
                            );

                // When Is_Auto is false these two fields are not refreshed and keep their last
                // values, which are 0 before the first automatic call.
                m_alpha_sys_auto = m_COMETH_CTRL_Gestion_Auto.Alpha_SV_Auto;
                m_Rprot1_auto_b = m_COMETH_CTRL_Gestion_Auto.Rprot1_Auto_b;
            }

            //Calcul du ratio pour manu
            m_COMETH_CTRL_Gestion_Manu.Calcul_Position_Protection_Mobile(aBaie.m_Etp, m_SaisonGroupe, aBaie.m_Temp_op_h_1);
            m_Part_GPM_manu = m_COMETH_CTRL_Gestion_Manu.Part_GPM_manu;
            m_Rprot1_manu_b = m_COMETH_CTRL_Gestion_Manu.Rprot1_manu_b;
            m_alpha_manu = m_COMETH_CTRL_Gestion_Manu.Alpha_manu;
            m_Rprot2_manu_b = m_COMETH_CTRL_Gestion_Manu.Rprot2_manu_b;

            // Rprot1 must be computed before the share-at-100% step, which copies m_Rprot1_b for
            // Manu, Auto_simp and BuildingConfManu control.
            Calcul_Ratio_Fermeture_Rprot1();
            Calcul_Ratio_Fermeture_Rprot2();

            calcul_Part_PM1_100Pourcent();

            Calcul_Inclinaison_Lames_Store_Venitien();
        }


        /// <summary>
        /// Blends manual and automatic closure by the manual share. Example: share 0.3, manual
        /// ratio 1 and automatic ratio 0 give 0.3*1 + 0.7*0 = 0.3. Vitrage_Seul always yields 0.
        /// </summary>
        public void Calcul_Ratio_Fermeture_Rprot1()
        {
            m_Rprot1_b = 0;
            if (m_Type_PM != E_Type_PM.Vitrage_Seul)
            {
                m_Rprot1_b = m_Part_GPM_manu * m_Rprot1_manu_b + (1 - m_Part_GPM_manu) * m_Rprot1_auto_b;
            }
        }

        /// <summary>
        /// The second protection only gets the manual part that the first one leaves open. Example:
        /// share 0.3, manual Rprot1 0.5 and manual Rprot2 1 give 0.3*0.5*1 = 0.15. Without a second
        /// protection the result is 0.
        /// </summary>
        public void Calcul_Ratio_Fermeture_Rprot2()
        {
            m_Rprot2_b = 0;
            if (Is_PM2)
            {
                m_Rprot2_b = m_Part_GPM_manu * (1 - m_Rprot1_manu_b) * m_Rprot2_manu_b;
            }
        }

        public void Calcul_Part_PM1_100Pourcent_Store_Volet()
        {
            // For types other than Store_Ext and Store_Int the method returns before the reset, so
            // the field keeps whatever value it held.
            if (!((m_Type_PM == E_Type_PM.Store_Ext) || (m_Type_PM == E_Type_PM.Store_Int)))
                return;
            m_Part_PM1_100_Pourcent = 0;
            if (m_Type_GPM_SE_V == E_Type_GPM_SE_V.Manu || m_Type_GPM_SE_V == E_Type_GPM_SE_V.Auto_simp)
            {
                m_Part_PM1_100_Pourcent = m_Rprot1_b;
            }
            else if (m_Type_GPM_SE_V == E_Type_GPM_SE_V.Auto_comp)
            {
                // The automatic part counts as fully closed only when its ratio is exactly 1.
                // Example: manual share 0.4 and manual ratio 0.5 give 0.2 + 0.6 = 0.8 when the
                // automatic ratio is 1, and 0.2 otherwise. Any other control type leaves 0.
                if (m_Rprot1_auto_b == 1)
                {
                    m_Part_PM1_100_Pourcent = m_Part_GPM_manu * m_Rprot1_manu_b + (1 - m_Part_GPM_manu);
                }
                else
                {
                    m_Part_PM1_100_Pourcent = m_Part_GPM_manu * m_Rprot1_manu_b;
                }
            }
        }

        public void Calcul_Part_PM1_100Pourcent_store_venitien()
        {
            m_Part_PM1_100_Pourcent = 0;
            // Unlike the store/volet variant, the reset happens first. Any manual slat angle other
            // than exactly 90 therefore leaves a share of 0.
            if(m_alpha_manu == 90)
            {
                if (!(m_Type_PM == E_Type_PM.Store_Venitien))
                    return;
                if (m_Type_GPM_SV == E_Type_GPM_SV.BuildingConfManu)
                {
                    m_Part_PM1_100_Pourcent = m_Rprot1_b;
                }
                else if(m_Type_GPM_SV == E_Type_GPM_SV.Auto || m_Type_GPM_SV == E_Type_GPM_SV.Manu)
                {
                    if (m_Rprot1_auto_b == 1)
                    {
                        m_Part_PM1_100_Pourcent = m_Part_GPM_manu * m_Rprot1_manu_b + (1 - m_Part_GPM_manu);
                    }
                    else
                    {
                        m_Part_PM1_100_Pourcent = m_Part_GPM_manu * m_Rprot1_manu_b;
                    }
                }
            }
        }

        public void Calcul_Inclinaison_Lames_Store_Venitien()
        {
            if (!(m_Type_PM == E_Type_PM.Store_Venitien))
                return;
            // Auto and Manu control take the manual slat angle, and BuildingConfManu takes the
            // automatic one. Any other control type keeps the previous Alplha_SV.
            if (m_Type_GPM_SV == E_Type_GPM_SV.Auto || m_Type_GPM_SV == E_Type_GPM_SV.Manu)
            {
                m_Alpha_SV = m_alpha_manu;
            }
            else if(m_Type_GPM_SV ==E_Type_GPM_SV.BuildingConfManu)
            {
                m_Alpha_SV = m_alpha_sys_auto;
            }
        }
    }

}
