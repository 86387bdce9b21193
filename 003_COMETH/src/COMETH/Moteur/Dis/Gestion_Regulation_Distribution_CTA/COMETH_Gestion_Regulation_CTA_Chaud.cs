/*
 * Chooses how the hot side of an air-handling unit computes its hourly heating need and its supply
 * temperature. The constructor copies the settings and then binds the supply-temperature delegate
 * to one of three methods, based on the Gest_2nd_Ch mode. Each hour,
 * Start_Horaire_Gestion_Regulation takes m_Q from the mechanical ventilation according to its
 * type. Indicateur_Fonctionnement then turns m_Q into the on/off flag m_Delta_Fonc. The modulating
 * supply-temperature method reads that flag.
 */
using COMETH.Moteur.Dis.Distribution_CTA.Gestion_Regulation_CTA;
using RE2020.Extensions;
using RE2020.Extensions.Distribution_Groupe;
using RE2020.Extensions.Distribution_Groupe_Chaud;
using RE2020.Extensions.Enums;

namespace COMETH.Moteur.Dis.Gestion_Regulation_Distribution_CTA
{


    internal class COMETH_Gestion_Regulation_CTA_Chaud : COMETH_Gestion_Regulation_CTA, IMoteur_Gestion_Regulation_Groupe_Chaud, IMoteur_Gestion_Regulation_Groupe, OCOMETH_Gestion_Regulation_CTA
    {
        #region Attributs
        private RT_Gest_2nd_Ch m_Gest_2nd_Ch;
        /// <summary>
        /// Set as 0/1 values from the input. They act as multipliers that switch the antigel, HR
        /// and pre-heating terms into m_Q.
        /// </summary>
        private int m_Is_Antigel = 0;
        private int m_Is_ChaudHR = 0;
        private int m_Is_Prechaud = 0;
        private double m_Theta_Ext_Reg_Sup, m_Theta_Dep_2nd_Ch_Min;



        #endregion


        #region constructeur

        public COMETH_Gestion_Regulation_CTA_Chaud(ICOMETH_Gestion_Regulation_CTA_Chaud aGestion_Regulation_CTA_Chaud) : base(aGestion_Regulation_CTA_Chaud)
        {
            // Copy must run before the mode test below, because it sets m_Gest_2nd_Ch.
            Copy(aGestion_Regulation_CTA_Chaud);

            // If no mode matches, the delegate is left unchanged here.
            if (m_Gest_2nd_Ch == RT_Gest_2nd_Ch.Temperature_Depart_Constante)
                Calcul_Temperature_Depart = Calcul_T_Depart_Temperature_Depart_Constante;
            if (m_Gest_2nd_Ch == RT_Gest_2nd_Ch.Temperature_Retour_Constante)
                Calcul_Temperature_Depart = Calcul_T_Depart_Temperature_Retour_Constante;
            if (m_Gest_2nd_Ch == RT_Gest_2nd_Ch.Reglage_Temperature_Unique)
                Calcul_Temperature_Depart = Calcul_T_Depart_Modulations_En_Fonction_Temperature_Exterieure;
          
        }

        #endregion

        #region interface


        public RT_Gest_2nd_Ch Gest_2nd_Ch { get { return m_Gest_2nd_Ch; } set { m_Gest_2nd_Ch = value; } }
        public double Theta_Ext_Reg_Sup { get { return m_Theta_Ext_Reg_Sup; } set { m_Theta_Ext_Reg_Sup = value; } }
        public double Theta_Dep_2nd_Ch_Min { get { return m_Theta_Dep_2nd_Ch_Min; } set { m_Theta_Dep_2nd_Ch_Min = value; } }
        public int Aut_CTA
        {
            get
            {
                return m_ventilation_mecanique.Aut_Ch;
            }
        }

        /// <summary>
        /// Returns the same value as Aut_CTA.
        /// </summary>
        public int Aut_Ch_Eff { get { return m_ventilation_mecanique.Aut_Ch; } }

        #endregion

        #region méthode publique
        public void Copy(ICOMETH_Gestion_Regulation_CTA_Chaud aGestion_Regulation_CTA_Chaud)
        {
            m_Gest_2nd_Ch        = aGestion_Regulation_CTA_Chaud.Gest_2nd_Ch;
            m_Theta_Ext_Reg_Sup        = aGestion_Regulation_CTA_Chaud.Theta_Ext_Reg_Sup;
            m_Theta_Dep_2nd_Ch_Min = aGestion_Regulation_CTA_Chaud.Theta_Dep_2nd_Ch_Min;
            m_Is_Antigel = aGestion_Regulation_CTA_Chaud.Is_Antigel;
            m_Is_ChaudHR = aGestion_Regulation_CTA_Chaud.Is_ChaudHR;
            m_Is_Prechaud = aGestion_Regulation_CTA_Chaud.Is_Prechaud;
        }
        #endregion

        #region Méthode Interne

        public override void Start_Horaire_Gestion_Regulation()
        {
            if (((Ven.Ventilation_Mecanique.COMETH_Ventilation_Mecanique_Lorvolia)Ventilation_Mecanique).Type_Ventilation_Mecanique == RT_Type_Ven_Meca.Heat_Recovery
                || ((Ven.Ventilation_Mecanique.COMETH_Ventilation_Mecanique_Lorvolia)Ventilation_Mecanique).Type_Ventilation_Mecanique == RT_Type_Ven_Meca.Dual_Flow
                || Ventilation_Mecanique is RE2020.Extensions.IMoteur_Ventilation_Mecanique_Extension)
            {
                // Each term counts only when its flag is 1. With antigel and pre-heating set and
                // HR cleared, m_Q = W_ag + Q_prechaud.
                m_Q = m_Is_Antigel * ((Ven.Ventilation_Mecanique.COMETH_Ventilation_Mecanique_Lorvolia)Ventilation_Mecanique).W_ag + m_Is_ChaudHR * ((Ven.Ventilation_Mecanique.COMETH_Ventilation_Mecanique_Lorvolia)Ventilation_Mecanique).Q_HR + m_Is_Prechaud * ((Ven.Ventilation_Mecanique.COMETH_Ventilation_Mecanique_Lorvolia)Ventilation_Mecanique).Q_prechaud;
            }

            else if (((Ven.Ventilation_Mecanique.COMETH_Ventilation_Mecanique_Lorvolia)Ventilation_Mecanique).Type_Ventilation_Mecanique == RT_Type_Ven_Meca.Simple_Flow_Controlled
            || ((Ven.Ventilation_Mecanique.COMETH_Ventilation_Mecanique_Lorvolia)Ventilation_Mecanique).Type_Ventilation_Mecanique == RT_Type_Ven_Meca.Simple_Flow_Uncontrolled)
                m_Q = m_Is_Antigel * ((Ven.Ventilation_Mecanique.COMETH_Ventilation_Mecanique_Lorvolia)Ventilation_Mecanique).W_ag + m_Is_Prechaud * ((Ven.Ventilation_Mecanique.COMETH_Ventilation_Mecanique_Lorvolia)Ventilation_Mecanique).Q_chaud_recalc;
            else m_Q = Ventilation_Mecanique.Q_Chaud;
        }



        public override void Indicateur_Fonctionnement()
        {
            // A positive heating need marks the unit as running.
            if (m_Q > 0) m_Delta_Fonc = 1;
            else m_Delta_Fonc = 0;
        }




        #endregion



        #region Calcul_Temperature_Depart


        private void Calcul_T_Depart_Modulations_En_Fonction_Temperature_Exterieure()
        {

            // When the unit is off, the previous supply temperature is left as it is.
            if (m_Delta_Fonc == 1)
            {
                // The three tests are checked in order, and the last one to match sets the value.
                // Above the upper outdoor limit, the supply is the room mean plus the emitter
                // offset, but never below the set minimum.
                if (Climat.Theta_ext.Valeur >= m_Theta_Ext_Reg_Sup)
                    m_Theta_Depart_2nd = System.Math.Max(m_ventilation_mecanique.T_air_int_moy + m_Delta_Theta_Em, m_Theta_Dep_2nd_Ch_Min);
                // At or below the base outdoor temperature, the design supply temperature is used.
                if (Climat.Theta_ext.Valeur <= Climat.Temp_Base.Valeur)
                    m_Theta_Depart_2nd = m_Theta_Dep_Dim;
                // Between the two limits, the value moves linearly from the design value to the
                // minimum. With base −7, limit 15, design 60, minimum 30 and 4 °C outside: the
                // fraction is 11/22 = 0.5, giving 60 − 30 × 0.5 = 45. The result is then floored
                // by room mean plus offset.
                if (Climat.Theta_ext.Valeur > Climat.Temp_Base.Valeur && Climat.Theta_ext.Valeur < m_Theta_Ext_Reg_Sup)
                    m_Theta_Depart_2nd = System.Math.Max(m_ventilation_mecanique.T_air_int_moy + m_Delta_Theta_Em
                                , m_Theta_Dep_Dim + (m_Theta_Dep_2nd_Ch_Min - m_Theta_Dep_Dim) * (Climat.Theta_ext.Valeur - Climat.Temp_Base.Valeur) / (m_Theta_Ext_Reg_Sup - Climat.Temp_Base.Valeur));
            }
        }

        #endregion

    }
}
