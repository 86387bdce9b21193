/*
 * Drives automatic mobile protection for a bay. It copies limits and tables from a configuration
 * interface, then picks by calculation mode which routine the base class calls each step through
 * Calcul_Position_Protection_Mobile_Mode. In the RT2012, CE2 and sizing modes each step first
 * feeds the hourly operative temperature to its own service, which tracks the previous day's
 * maximum. It then runs Calcul_Jour and finally Calcul_Rprot1_Auto, which reads two table values
 * by season and Etp and passes them through a hysteresis on operative temperature. In the
 * summer-comfort modes the ratio is held at 1.
 */
using Math_GARTARA.Hysteresis;
using RE2020.Extensions;
using RE2020.Extensions.Enums;
using System;
using COMETH.Moteur.Bat.Baie.Gestion.Auto;

namespace COMETH.Moteur.Bat.Baie.Gestion
{
    class COMETH_CTRL_Gestion_Auto_PM_V : COMETH_CTRL_Gestion_Auto_PM
    {
        /// <summary>
        /// Ratio table read by Calcul_Rprot1_Auto: the row comes from getLineAuto (season) and the
        /// column from getColoneAuto (Etp), and both column lC and column lC + 1 are read, so lC
        /// must leave room for the next column.
        /// </summary>
        protected double[,] m_M_Rprot1_Auto;

        /// <summary>
        /// Each controller owns its service, whose running daily maximum carries over between
        /// calls, so it must be called once per simulated hour for this bay.
        /// </summary>
        protected COMETH_CTRL_Gestion_PM_Service m_CTRL_Gestion_PM_Service;
        public COMETH_CTRL_Gestion_Auto_PM_V(ICOMETH_CTRL_Gestion_Auto_PM_V aCOMETH_CTRL_Gestion_Auto_PM_V
                                       , bool a_Is_ProtExt
                                       , double [] aInd_occ
                                       , int aId_Ori)
            : base(a_Is_ProtExt
                   , aInd_occ
                   , aId_Ori)
        {
            Copy(aCOMETH_CTRL_Gestion_Auto_PM_V);
            m_CTRL_Gestion_PM_Service = new COMETH_CTRL_Gestion_PM_Service();
            // An unlisted mode throws NotSupportedException, so a constructed controller always
            // has a routine assigned to the delegate.
            switch (this.Climat.Mode.Valeur)
            {
                //Baie coulissant ou il est possible d'actionner le volet mobile en mode varaible automatique quand il la maison ou qu'il est occupé
                case E_Mode_de_calcul.RT2012:
                case E_Mode_de_calcul.CE2_1:
                case E_Mode_de_calcul.CE2_2: 
                case E_Mode_de_calcul.DIMENSIONNEMENT:
                    Calcul_Position_Protection_Mobile_Mode = Calcul_Position_Protection_Mobile_ThBC;
                    break;
                //Baie coulissant ou il n'est pas possible d'actionner le volet mobile en mode varaible automatique quand il la maison ou qu'il est occupé
                case E_Mode_de_calcul.Th_Ete_Pol1:
                case E_Mode_de_calcul.Th_Ete_Pol2:
                case E_Mode_de_calcul.Th_Ete_Pol3:
                    Calcul_Position_Protection_Mobile_Mode = Calcul_Position_Protection_Mobile_ThE;
                    if (aCOMETH_CTRL_Gestion_Auto_PM_V.Type_GPM_SE_V == E_Type_GPM_SE_V.Volet_Roulant)
                    {
                        // A roller shutter starts at ratio 1 in summer-comfort modes;
                        // Calcul_Position_Protection_Mobile_ThE sets the same value again on every
                        // step.
                        Rprot1_Auto_b = 1;
                    }
                    break;
                default:
                    throw new NotSupportedException("Mode de calcul non supporté");
            }
        }

        private void Copy(ICOMETH_CTRL_Gestion_Auto_PM_V aCOMETH_CTRL_Gestion_Auto_PM_V)
        {
            m_Eclim_Auto = aCOMETH_CTRL_Gestion_Auto_PM_V.Eclim_Auto;
            m_Type_Horl = aCOMETH_CTRL_Gestion_Auto_PM_V.Type_Horl;
            m_M_Horl_Jour = aCOMETH_CTRL_Gestion_Auto_PM_V.M_Horl_Jour;
            m_M_Rprot1_Auto = aCOMETH_CTRL_Gestion_Auto_PM_V.M_Rprot1_Auto;
            m_Temp_op_limb_Auto = aCOMETH_CTRL_Gestion_Auto_PM_V.Temp_Op_Limb;
            m_Temp_op_limh_Auto = aCOMETH_CTRL_Gestion_Auto_PM_V.Temp_Op_Limh;
            m_Vvent_lim_Auto = aCOMETH_CTRL_Gestion_Auto_PM_V.Vvent_Lim_Auto;
        }

        /// <summary>
        /// The low and high operative temperature limits, the two table values and the two
        /// past-hour temperatures go to COMETH_Hysteresis.Run, and its result becomes the ratio. A
        /// new hysteresis object is built on every call.
        /// </summary>
        protected override void Calcul_Rprot1_Auto(double aEtp, E_Saison aSaisonGroupe, double aTemp_op_h_1, double aTemp_op_h_2)
        {
            int lLine = getLineAuto(aSaisonGroupe);
            int lC = getColoneAuto(aEtp);
            Rprot1_Auto_b = new COMETH_Hysteresis().Run(m_Temp_op_limb_Auto, m_Temp_op_limh_Auto, m_M_Rprot1_Auto[lLine, lC + 1], m_M_Rprot1_Auto[lLine, lC], aTemp_op_h_1, aTemp_op_h_2);
        }

        private void Calcul_Position_Protection_Mobile_ThBC(double aEtp, E_Saison aSaisonGroupe, double aTemp_op_h_1, double aTemp_op_h_2)
        {
            // Must run on every step, before the day flag and ratio, so the service's running
            // maximum sees each hourly temperature.
            m_Topj_1_max = m_CTRL_Gestion_PM_Service.Calcul_Temp_Max_Jour_Precedent(aTemp_op_h_1, this.Cadenceur.Heure_Legal.Valeur);

            Calcul_Jour(aEtp, aSaisonGroupe);
            Calcul_Rprot1_Auto(aEtp, aSaisonGroupe, aTemp_op_h_1, aTemp_op_h_2);
        }

        private void Calcul_Position_Protection_Mobile_ThE(double aEtp, E_Saison aSaisonGroupe, double aTemp_op_h_1, double aTemp_op_h_2)
        {
            // Ignores all inputs: in summer-comfort modes the automatic ratio is fixed at 1.
            Rprot1_Auto_b = 1;
        }

        private void Calcul_Rprot1_Auto_Resille()
        {
            Rprot1_Auto_b = 1;
        }
    }
}
