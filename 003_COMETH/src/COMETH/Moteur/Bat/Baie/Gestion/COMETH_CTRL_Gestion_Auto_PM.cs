/*
 * Shared base for automatic mobile-protection control. It keeps the settings copied in by the
 * concrete classes, exposes the resulting closure ratio and slat angle, and offers helpers that
 * turn season, occupancy, daylight and sunshine into row and column indexes of the control
 * matrices. A concrete class assigns Calcul_Position_Protection_Mobile_Mode and implements
 * Calcul_Rprot1_Auto, and the public entry point only forwards to that delegate. Within a step,
 * Calcul_Jour must run before getColoneAuto, because the column depends on the day flag it leaves
 * in m_Is_Jour_GPM.
 */
using COMETH.Moteur.Bat.Baie.Gestion.Auto;
using Math_GARTARA;
using Math_GARTARA.Hysteresis;
using RE2020.Extensions;
using RE2020.Extensions.Enums;
using System.ComponentModel.Composition;

namespace COMETH.Moteur.Bat.Baie.Gestion
{
    /// <summary>
    /// Classe de la gestion automatique des protections mobiles factorisee
    /// </summary>
    internal abstract class COMETH_CTRL_Gestion_Auto_PM : COMETH_Objet, ICOMETH_CTRL_Gestion_Auto_PM
    {
        protected delegate void D_Calcul_Position_Protection_Mobile(double aEtp, E_Saison aSaisonGroupe, double aTemp_op_h_1, double aTemp_op_h_2);

        protected double[] m_Ind_occ;
        protected int m_Id_Ori;
        protected bool m_Is_ProtExt;

        protected double m_Topj_1_max;

        protected bool m_Is_Jour_GPM;

        protected E_Type_Horl m_Type_Horl;
        /// <summary>
        /// Row 0 holds the start hour and row 1 the end hour of the control period, with one column
        /// per season group as given by getColonneHorl.
        /// </summary>
        protected double[,] m_M_Horl_Jour;

        
        protected double m_Eclim_Auto, m_Temp_op_limh_Auto, m_Temp_op_limb_Auto, m_Vvent_lim_Auto;


        private double m_Rprot1_Auto;
        protected double m_Alpha_SV_Auto;

        protected D_Calcul_Position_Protection_Mobile Calcul_Position_Protection_Mobile_Mode;

        protected abstract void Calcul_Rprot1_Auto(double aEtp, E_Saison aSaisonGroupe, double aTemp_op_h_1, double aTemp_op_h_2);

        public double Rprot1_Auto_b
        {
            get { return m_Rprot1_Auto; }
            set { m_Rprot1_Auto = value; }
        }
        public double Alpha_SV_Auto
        {
            get { return m_Alpha_SV_Auto; }
            set { m_Alpha_SV_Auto = value; }
        }

        protected COMETH_CTRL_Gestion_Auto_PM(bool a_Is_ProtExt, double[] a_Ind_occ, int a_Id_Ori)
        {
            m_Ind_occ = a_Ind_occ;
            m_Id_Ori = a_Id_Ori;
            m_Is_ProtExt = a_Is_ProtExt;
        }

        /// <summary>
        /// calcul de la position de la protection mobile pour un systeme auto
        /// </summary>
        public void Calcul_Position_Protection_Mobile(int aSaisonGroupe,
            double aVVent_c,
            double aEtp,
            double aIsr,
            double aGamma,
            double aTemp_op_h_1,
            double aTemp_op_h_2,
            bool aIs_Conf_adapt,
            int aIocc_Zone)
        {
            // The season arrives as an int and is cast back to E_Saison. The call throws if the
            // concrete class has not assigned the mode delegate.
            Calcul_Position_Protection_Mobile_Mode(aEtp, (E_Saison)aSaisonGroupe, aTemp_op_h_1, aTemp_op_h_2);
        }

        /// <summary>
        /// Summer maps to column 0, mid-season and mixed to 1, winter to 2, and any other value to
        /// -1, which callers use directly as an index.
        /// </summary>
        protected int getColonneHorl(E_Saison aSaisonGroupe)
        {
            if (aSaisonGroupe == E_Saison.Ete)
                return 0;
            else if (aSaisonGroupe == E_Saison.Mi_Saison || aSaisonGroupe == E_Saison.Mixte)
                return 1;
            else if (aSaisonGroupe == E_Saison.Hiver)
                return 2;
            return -1;
        }

        /// <summary>
        /// The day flag persists between calls, so a schedule type matching none of the three
        /// branches leaves the previous value. For specific hours the test is start &lt; hour &lt;=
        /// end on the hour of day. With start 8 and end 18, legal hour 32 gives 8 and counts as
        /// night, while 42 gives 18 and counts as day.
        /// </summary>
        protected bool Calcul_Jour(double aEtp, E_Saison aSaisonGroupe)
        {
            int lColonne = 0;
            if (m_Type_Horl == E_Type_Horl.Jour_complet)
                m_Is_Jour_GPM = true;
            if (m_Type_Horl == E_Type_Horl.Jour_avec_nuit)
            {
                if (aEtp != 0)
                    m_Is_Jour_GPM = true;
                else
                    m_Is_Jour_GPM = false;
            }
            if (m_Type_Horl == E_Type_Horl.Horaires_specifiques)
            {
                lColonne = getColonneHorl(aSaisonGroupe);
                if (m_M_Horl_Jour[0, lColonne] < Cadenceur.Heure_Legal.Valeur % 24 && Cadenceur.Heure_Legal.Valeur % 24 <= m_M_Horl_Jour[1, lColonne])
                    m_Is_Jour_GPM = true;
                else
                    m_Is_Jour_GPM = false;
            }
            return m_Is_Jour_GPM;
        }
        protected int getLineAuto(E_Saison aSaisonGroupe)
        {
            // Occupied steps (indicator exactly 1) use rows 0 to 2 and all other steps use rows 3
            // to 5. Each block is ordered summer, then mid-season or mixed, then winter.
            if (m_Ind_occ[Cadenceur.T_Simul.Valeur] == 1)
            {
                if (aSaisonGroupe == E_Saison.Ete)
                    return 0;
                if (aSaisonGroupe == E_Saison.Mi_Saison || aSaisonGroupe == E_Saison.Mixte)
                    return 1;
                if (aSaisonGroupe == E_Saison.Hiver)
                    return 2;
            }
            else
            {
                if (aSaisonGroupe == E_Saison.Ete)
                    return 3;
                if (aSaisonGroupe == E_Saison.Mi_Saison || aSaisonGroupe == E_Saison.Mixte)
                    return 4;
                if (aSaisonGroupe == E_Saison.Hiver)
                    return 5;
            }
            return -1;
        }
        /// <summary>
        /// Returns even columns so that a caller can also read the next one: 0 in the day period
        /// with sunshine below Eclim, 2 at or above it, and 4 outside the day period.
        /// </summary>
        protected int getColoneAuto(double aEtp)
        {
            if (m_Is_Jour_GPM)
            {
                if (aEtp < m_Eclim_Auto)
                {
                    return 0;
                }
                else
                {
                    return 2;
                }
            }
            else
            {
                return 4;
            }
        }
    }
}
