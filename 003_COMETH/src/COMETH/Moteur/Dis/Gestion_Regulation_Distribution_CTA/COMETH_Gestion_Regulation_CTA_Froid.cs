/*
 * Cooling counterpart of the air-handling unit regulation. The constructor copies the Gest_2nd_Fr
 * mode and binds the supply-temperature delegate to the constant-supply or constant-return method.
 * Each hour, m_Q is taken from the mechanical ventilation by unit type: pre-cooling for heat
 * recovery or dual flow, the recalculated cooling value for simple flow, and Q_Froid otherwise.
 * Indicateur_Fonctionnement marks the unit as running when m_Q is negative.
 */
using COMETH.Moteur.Dis.Distribution_CTA.Gestion_Regulation_CTA;
using RE2020.Extensions.Distribution_Groupe;
using RE2020.Extensions.Distribution_Groupe_Froid;
using RE2020.Extensions.Enums;
using RE2020.Extensions;

namespace COMETH.Moteur.Dis.Gestion_Regulation_Distribution_CTA
{
    internal class COMETH_Gestion_Regulation_CTA_Froid : COMETH_Gestion_Regulation_CTA, IMoteur_Gestion_Regulation_Groupe_Froid, IMoteur_Gestion_Regulation_Groupe, OCOMETH_Gestion_Regulation_CTA
    {
        #region Attributs
        private RT_Gest_2nd_Fr m_Gest_2nd_Fr;


        #endregion

        #region constructeur

        public COMETH_Gestion_Regulation_CTA_Froid(ICOMETH_Gestion_Regulation_CTA_Froid aCOMETH_Gestion_Regulation_CTA_Froid) : base(aCOMETH_Gestion_Regulation_CTA_Froid)
        {
            // Copy sets m_Gest_2nd_Fr, which the mode tests below depend on.
            Copy(aCOMETH_Gestion_Regulation_CTA_Froid);

            // Any other mode leaves the delegate unchanged here.
            if (m_Gest_2nd_Fr == RT_Gest_2nd_Fr.Temperature_Depart_Constante)
                Calcul_Temperature_Depart = Calcul_T_Depart_Temperature_Depart_Constante;
            if (m_Gest_2nd_Fr == RT_Gest_2nd_Fr.Temperature_Retour_Constante)
                Calcul_Temperature_Depart = Calcul_T_Depart_Temperature_Retour_Constante;
        }

        #endregion

        #region interface

        public RT_Gest_2nd_Fr Gest_2nd_Fr { get { return m_Gest_2nd_Fr; } set { m_Gest_2nd_Fr = value; } }
        public int Aut_CTA
        {
            get
            {
                return m_ventilation_mecanique.Aut_Fr;
            }
        }
        /// <summary>
        /// True whenever the ventilation's cooling authorisation is nonzero. Aut_CTA returns the
        /// same value as an integer.
        /// </summary>
        public bool Aut
        {
            get
            {
                return m_ventilation_mecanique.Aut_Fr != 0;
            }
        }
       

        #endregion



        #region méthode publique
        public void Copy(ICOMETH_Gestion_Regulation_CTA_Froid aGestion_Regulation_CTA_Froid)
        {
            m_Gest_2nd_Fr = aGestion_Regulation_CTA_Froid.Gest_2nd_Fr;
           
        }
        #endregion

        #region Méthode Interne

       

        public override void Start_Horaire_Gestion_Regulation()
        {
            if (((Ven.Ventilation_Mecanique.COMETH_Ventilation_Mecanique_Lorvolia)Ventilation_Mecanique).Type_Ventilation_Mecanique == RT_Type_Ven_Meca.Heat_Recovery
               || ((Ven.Ventilation_Mecanique.COMETH_Ventilation_Mecanique_Lorvolia)Ventilation_Mecanique).Type_Ventilation_Mecanique == RT_Type_Ven_Meca.Dual_Flow
               || Ventilation_Mecanique is RE2020.Extensions.IMoteur_Ventilation_Mecanique_Extension)
            {
               // Heat-recovery, dual-flow and extension units use the pre-cooling value.
               m_Q = ((Ven.Ventilation_Mecanique.COMETH_Ventilation_Mecanique_Lorvolia)Ventilation_Mecanique).Q_prefroid;
            }

            else if (((Ven.Ventilation_Mecanique.COMETH_Ventilation_Mecanique_Lorvolia)Ventilation_Mecanique).Type_Ventilation_Mecanique == RT_Type_Ven_Meca.Simple_Flow_Controlled
            || ((Ven.Ventilation_Mecanique.COMETH_Ventilation_Mecanique_Lorvolia)Ventilation_Mecanique).Type_Ventilation_Mecanique == RT_Type_Ven_Meca.Simple_Flow_Uncontrolled)
               m_Q =  ((Ven.Ventilation_Mecanique.COMETH_Ventilation_Mecanique_Lorvolia)Ventilation_Mecanique).Q_froid_recalc;
            else m_Q = Ventilation_Mecanique.Q_Froid;
        }
        #endregion


        public override void Indicateur_Fonctionnement()
        {
             // Cooling needs are negative, so a value below zero marks the unit as running, and
             // zero or positive marks it off.
             if (m_Q < 0) m_Delta_Fonc = 1;
            else m_Delta_Fonc = 0;

        }

       
    }
}
