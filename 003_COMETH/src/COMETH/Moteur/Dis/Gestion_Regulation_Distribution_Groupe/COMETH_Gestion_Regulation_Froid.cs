/*
 * Cooling specialisation of group regulation. It copies the management mode from input and points
 * Calcul_Temperature_Depart at the inherited constant-departure or constant-return method. It
 * marks the circuit running only while emitter power is negative, and reads cooling authorisation
 * from Croisement_Emetteur_Rc.
 */
using System;
using RE2020.Extensions.Distribution_Groupe;
using RE2020.Extensions.Distribution_Groupe_Froid;
using RE2020.Extensions.Enums;
using COMETH.Data.Entree.Dis.Data_Gestion_Distribution_Groupe;
using System.ComponentModel.Composition;
using RE2020.Extensions;
using COMETH.Moteur.Dis.Distribution_Groupe.Gestion_Regulation_Groupe;

namespace COMETH.Moteur.Dis.Gestion_Regulation_Distribution_Groupe
{
    class COMETH_Gestion_Regulation_Groupe_Froid : COMETH_Gestion_Regulation_Groupe,
                                                    IMoteur_Gestion_Regulation_Groupe_Froid
    {

        #region Delegates
        #endregion

        #region Delegate declarations (référence vers une fonction)
        #endregion

        #region Attributes
        private RT_Gest_2nd_Fr m_Gest_2nd_Fr;
        #endregion

        #region Constructeurs
        public COMETH_Gestion_Regulation_Groupe_Froid(ICOMETH_Gestion_Regulation_Groupe_Froid aCOMETH_Gestion_Regulation_Froid) : base(aCOMETH_Gestion_Regulation_Froid)
        {
            // Runs before the checks below because they read m_Gest_2nd_Fr.
            Copy(aCOMETH_Gestion_Regulation_Froid);

            // Any other mode leaves Calcul_Temperature_Depart as the base constructor left it.
            if (m_Gest_2nd_Fr == RT_Gest_2nd_Fr.Temperature_depart_constante) Calcul_Temperature_Depart = Calcul_T_Depart_Temperature_Depart_Constante;
            else if (m_Gest_2nd_Fr == RT_Gest_2nd_Fr.Temperature_retour_constante) Calcul_Temperature_Depart = Calcul_T_Depart_Temperature_Retour_Constante;
        }
        #endregion

        #region Property
        public RT_Gest_2nd_Fr Gest_2nd_Fr { get => m_Gest_2nd_Fr; set => m_Gest_2nd_Fr = value; }
        public bool Aut { get => m_Groupe.Croisement_Emetteur_Rc.Aut_Fr_Eff; }
        #endregion

        #region Methods

        public void Copy(ICOMETH_Gestion_Regulation_Groupe_Froid aGestion_Regulation_Froid)
        {
            m_Gest_2nd_Fr = aGestion_Regulation_Froid.Gest_2nd_Fr;
        }
        public override void Indicateur_Fonctionnement()
        {
            // Cooling demand is negative Psys; zero or positive stops the circuit.
            if (m_Emetteur.Psys < 0) m_Delta_Fonc = 1;
            else m_Delta_Fonc = 0;

        }
        #endregion

    }
}
