/*
 * Heating specialisation of group regulation. It copies the management mode and two outdoor and
 * departure temperature limits from input, then points Calcul_Temperature_Depart at the method
 * matching that mode. Indicateur_Fonctionnement marks the circuit running only while the emitter
 * demands positive power. The outdoor-temperature modulation is defined here; the
 * constant-departure and constant-return methods are inherited.
 */
using System;
using System.Linq;
using RE2020.Extensions.Distribution_Groupe;
using RE2020.Extensions.Distribution_Groupe_Chaud;
using RE2020.Extensions.Enums;
using COMETH.Data.Entree.Dis.Data_Gestion_Distribution_Groupe;
using RE2020.Extensions;
using COMETH.Moteur.Dis.Distribution_Groupe.Gestion_Regulation_Groupe;

namespace COMETH.Moteur.Dis.Gestion_Regulation_Distribution_Groupe
{
    class COMETH_Gestion_Regulation_Chaud : COMETH_Gestion_Regulation_Groupe,
    IMoteur_Gestion_Regulation_Groupe_Chaud
    {
        #region Delegates
        #endregion

        #region Delegate declarations (référence vers une fonction)
        #endregion

        #region Attributes

        private RT_Gest_2nd_Ch m_Gest_2nd_Ch;
        private double m_Theta_Ext_Reg_Sup;                 //Température extérieure de mise en place de la régulation
        private double m_Theta_Dep_2nd_Ch_Min;              //Température de départ minimale du deuxième
        #endregion

        #region Constructeurs
        public COMETH_Gestion_Regulation_Chaud(COMETH_Data_Gestion_Regulation_Groupe_Chaud aGestion_Regulation_Chaud)
            : base(aGestion_Regulation_Chaud)
        {
            // Runs before the checks below because they read m_Gest_2nd_Ch.
            Copy(aGestion_Regulation_Chaud);

            // Independent ifs; any other mode leaves Calcul_Temperature_Depart as the base
            // constructor left it.
            if (m_Gest_2nd_Ch == RT_Gest_2nd_Ch.Temperature_depart_constante) Calcul_Temperature_Depart = Calcul_T_Depart_Temperature_Depart_Constante;
            if (m_Gest_2nd_Ch == RT_Gest_2nd_Ch.Temperature_retour_constante) Calcul_Temperature_Depart = Calcul_T_Depart_Temperature_Retour_Constante;
            if (m_Gest_2nd_Ch == RT_Gest_2nd_Ch.Modulations_en_fonction_temperature_exterieure) Calcul_Temperature_Depart = Calcul_T_Depart_Modulations_En_Fonction_Temperature_Exterieure;
        }
        #endregion

        #region Property

        public RT_Gest_2nd_Ch Gest_2nd_Ch { get => m_Gest_2nd_Ch; set => m_Gest_2nd_Ch = value; }
        public double Theta_Ext_Reg_Sup { get => m_Theta_Ext_Reg_Sup; set => m_Theta_Ext_Reg_Sup = value; }
        public double Theta_Dep_2nd_Ch_Min { get => m_Theta_Dep_2nd_Ch_Min; set => m_Theta_Dep_2nd_Ch_Min = value; }
        /// <summary>
        /// The two Aut properties read heating authorisation from different sources: an int on the
        /// group here, a bool from Croisement_Emetteur_Rc below.
        /// </summary>
        public int Aut_Ch_Eff { get => Groupe.Aut_Ch_Eff; }
        public bool Aut { get => m_Groupe.Croisement_Emetteur_Rc.Aut_Ch_Eff; }
        #endregion

        #region Methods

        public void Copy(COMETH_Data_Gestion_Regulation_Groupe_Chaud aGestion_Regulation_Chaud)
        {
            m_Gest_2nd_Ch = aGestion_Regulation_Chaud.Gest_2nd_Ch;
            m_Theta_Ext_Reg_Sup = aGestion_Regulation_Chaud.Theta_Ext_Reg_Sup;
            m_Theta_Dep_2nd_Ch_Min = aGestion_Regulation_Chaud.Theta_Dep_2nd_Ch_Min;
        }
        /// <summary>
        /// Positive Psys means heating demand; zero or negative stops the circuit.
        /// </summary>
        public override void Indicateur_Fonctionnement()
        {
            if (m_Emetteur.Psys > 0) m_Delta_Fonc = 1;
            else m_Delta_Fonc = 0;

        }



        /// <summary>
        /// Piecewise departure law on outdoor temperature; when Delta_Fonc is not 1,
        /// m_Theta_Depart_2nd keeps its previous value.
        /// </summary>
        private void Calcul_T_Depart_Modulations_En_Fonction_Temperature_Exterieure()
        {

            if (m_Delta_Fonc == 1)
            {

                if (Climat.Theta_ext.Valeur >= m_Theta_Ext_Reg_Sup) m_Theta_Depart_2nd = Math.Max(m_Groupe.Temp_air_moy + m_Delta_Theta_Em, m_Theta_Dep_2nd_Ch_Min);
                // At or below base temperature the design departure is used with no floor; if
                // Theta_Ext_Reg_Sup were at or below Temp_Base, this later check would override
                // the one above.
                if (Climat.Theta_ext.Valeur <= Climat.Temp_Base.Valeur) m_Theta_Depart_2nd = Theta_Dep_Dim;
                // Linear between the two points, floored by air temperature plus emitter gap: base
                // -7, upper 18, design 60, minimum 25 at 5.5 outside gives 60 - 35 x 0.5 = 42.5.
                if (Climat.Theta_ext.Valeur > Climat.Temp_Base.Valeur && Climat.Theta_ext.Valeur < m_Theta_Ext_Reg_Sup) m_Theta_Depart_2nd = Math.Max(m_Groupe.Temp_air_moy + m_Delta_Theta_Em, Theta_Dep_Dim + (m_Theta_Dep_2nd_Ch_Min - Theta_Dep_Dim) * (Climat.Theta_ext.Valeur - Climat.Temp_Base.Valeur) / (m_Theta_Ext_Reg_Sup - Climat.Temp_Base.Valeur));
            }

        }
    }


        #endregion

}
