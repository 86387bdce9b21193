/*
 * Automatic control of venetian blinds. The constructor copies the settings from the supplied
 * description, then binds the slat-angle getter and, from the calculation mode, the per-step
 * routine. Regulatory, prescriptive and simulation modes look the ratio up in the matrix each
 * step; the other recognized modes keep the blind fully closed; any other mode throws. Unlike the
 * shutter version, the ratio is read straight from the matrix without hysteresis.
 */
using COMETH.Moteur.Bat.Baie.Gestion.Auto;
using Math_GARTARA.Hysteresis;
using RE2020.Extensions;
using RE2020.Extensions.Enums;
using System;

namespace COMETH.Moteur.Bat.Baie.Gestion
{
    /// <summary>
    /// Classe de la gestion automatique des pm SV
    /// </summary>
    internal class COMETH_CTRL_Gestion_Auto_PM_SV : COMETH_CTRL_Gestion_Auto_PM
    {
        delegate double get_alpha();
        private get_alpha m_Get_Alpha_Sv;

        protected bool m_Is_Alpha_SV_Cor;
        protected double[,] m_M_Rprot1_Auto_SV;
        protected E_Type_GPM_SV m_Type_GPM_SV;
        protected COMETH_CTRL_Gestion_PM_Service m_CTRL_Gestion_PM_Service;

        public COMETH_CTRL_Gestion_Auto_PM_SV(ICOMETH_CTRL_Gestion_Auto_PM_SV aCOMETH_CTRL_Gestion_Auto_PM_SV, bool a_Is_ProtExt, double[] a_Ind_occ, int a_Id_Ori) : base(a_Is_ProtExt, a_Ind_occ, a_Id_Ori)
        {
            // Copy must run first, because the branch below reads the m_Is_Alpha_SV_Cor value that
            // Copy sets.
            Copy(aCOMETH_CTRL_Gestion_Auto_PM_SV);

            m_CTRL_Gestion_PM_Service = new COMETH_CTRL_Gestion_PM_Service();

            if (m_Is_Alpha_SV_Cor)
            {
                m_Get_Alpha_Sv = this.Get_Alpha_SV_corrige;
            }
            else
            {
                m_Get_Alpha_Sv = this.Get_Alpha_Standard;
            }
            // Adaptive comfort overrides the corrected-angle choice and forces the standard
            // getter.
            if (Climat.Is_Conf_Adapt)
            {
                m_Get_Alpha_Sv = this.Get_Alpha_Standard;
            }

            if (Climat.Mode.Valeur == E_Mode_de_calcul.reglementaire || Climat.Mode.Valeur == E_Mode_de_calcul.prescriptif || Climat.Mode.Valeur == E_Mode_de_calcul.Bois_Froid_3CL|| Climat.Mode.Valeur == E_Mode_de_calcul.Simulation)
            {
                Calcul_Position_Protection_Mobile_Mode = Calcul_Position_Protection_Mobile_ThBC;
            }
            else if (Climat.Mode.Valeur == E_Mode_de_calcul.Effet_joule || Climat.Mode.Valeur == E_Mode_de_calcul.Passif || Climat.Mode.Valeur == E_Mode_de_calcul.Confort_Ete)
            {
                Calcul_Position_Protection_Mobile_Mode = Calcul_Position_Protection_Mobile_ThE;
                // For this control type the ratio is also set to 1 at construction, before the
                // first step runs.
                if(m_Type_GPM_SV == E_Type_GPM_SV.BuildingConfTeleRelevage)
                {
                    Rprot1_Auto_b = 1;
                }
            }
            else
            {
                throw new NotSupportedException("Mode de calcul non supporté");
            }
        }
        private void Copy(ICOMETH_CTRL_Gestion_Auto_PM_SV aCOMETH_CTRL_Gestion_Auto_PM_SV)
        {
            m_Eclim_Auto = aCOMETH_CTRL_Gestion_Auto_PM_SV.Eclim_Auto;
            m_Type_Horl = aCOMETH_CTRL_Gestion_Auto_PM_SV.Type_Horl;
            m_M_Horl_Jour = aCOMETH_CTRL_Gestion_Auto_PM_SV.M_Horl_Jour;
            m_M_Rprot1_Auto_SV = aCOMETH_CTRL_Gestion_Auto_PM_SV.M_Rprot1_Auto;
            m_Temp_op_limb_Auto = aCOMETH_CTRL_Gestion_Auto_PM_SV.Temp_Op_Limb;
            m_Temp_op_limh_Auto = aCOMETH_CTRL_Gestion_Auto_PM_SV.Temp_Op_Limh;
            m_Vvent_lim_Auto = aCOMETH_CTRL_Gestion_Auto_PM_SV.Vvent_Lim_Auto;
            m_Is_Alpha_SV_Cor = aCOMETH_CTRL_Gestion_Auto_PM_SV.Is_Alpha_sv_Cor;
            m_Alpha_SV_Auto = aCOMETH_CTRL_Gestion_Auto_PM_SV.Alpha_sv;
        }
        /// <summary>
        /// Order matters here. The previous day's maximum is refreshed from the current temperature
        /// and legal hour, then the day flag is set, and getColoneAuto_SV reads that flag inside
        /// Calcul_Rprot1_Auto.
        /// </summary>
        public void Calcul_Position_Protection_Mobile_ThBC(double aEtp, E_Saison aSaisonGroupe, double aTemp_op_h_1, double aTemp_op_h_2)
        {
            m_Topj_1_max = m_CTRL_Gestion_PM_Service.Calcul_Temp_Max_Jour_Precedent(aTemp_op_h_1, Cadenceur.Heure_Legal.Valeur);
            Calcul_Jour(aEtp, aSaisonGroupe);

            Calcul_Rprot1_Auto(aEtp, aSaisonGroupe, aTemp_op_h_1, aTemp_op_h_2);
        }
        /// <summary>
        /// Keeps the blind fully closed on every step, whatever the inputs.
        /// </summary>
        public void Calcul_Position_Protection_Mobile_ThE(double aEtp, E_Saison aSaisonGroupe, double aTemp_op_h_1, double aTemp_op_h_2)
        {
            Rprot1_Auto_b = 1;
        }
        protected override void Calcul_Rprot1_Auto(double aEtp, E_Saison aSaisonGroupe, double aTemp_op_h_1, double aTemp_op_h_2)
        {
            // High wind retracts only an exterior blind.
            if ((Climat.Vent.Valeur > m_Vvent_lim_Auto) && m_Is_ProtExt)
            {
                Rprot1_Auto_b = 0;
            }
            else
            {
                // Example: an occupied summer step outside the day period gives row 0 and column
                // 2, so the ratio is m_M_Rprot1_Auto_SV[0,2].
                int lLine = getLineAuto(aSaisonGroupe);
                int lColumn = getColoneAuto_SV(aEtp);
                Rprot1_Auto_b =  m_M_Rprot1_Auto_SV[lLine, lColumn];
            }
        }

        /// <summary>
        /// Uses three columns: 0 in the day period with sunshine below Eclim, 1 at or above it, and
        /// 2 outside the day period.
        /// </summary>
        protected int getColoneAuto_SV(double aEtp)
        {
            if (m_Is_Jour_GPM)
            {
                if (aEtp < m_Eclim_Auto)
                {
                    return 0;
                }
                else
                {
                    return 1;
                }
            }
            else
            {
                return 2;
            }
        }
        /// <summary>
        /// The corrected angle is 90 minus the corrected height for this orientation, and it is
        /// also stored in Alpha_SV_Auto. A height of 30 gives 60.
        /// </summary>
        private double Get_Alpha_SV_corrige()
        {
            this.Alpha_SV_Auto = 90 - EnvironnementProcheDuProjet.Hs_Cor_Baie[m_Id_Ori];
            return Alpha_SV_Auto;
        }

        private double Get_Alpha_Standard()
        {
            return Alpha_SV_Auto;
        }

    }

}
