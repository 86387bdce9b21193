using System;
using System.Collections.Generic;
using RE2020.Extensions;

namespace COMETH.Moteur.Ven.Ventilation_Mecanique
{
    /// <summary>
    /// Base class for ventilation HVAC system
    /// </summary>
    internal abstract class COMETH_System_Ventilation_Mecanique : COMETH_Base_Ventilation_Mecanique
    {
        #region Properties

        public override int Aut_Fr_pro
        {
            get { throw new NotImplementedException(); }
        }

        public override double Theta_op_act
        {
            get { throw new NotImplementedException(); }
        }

        public override double Theta_op_desact
        {
            get { throw new NotImplementedException(); }
        }

        #endregion
        // Pour accéder à l'instance du système dans l'arborescenve system
        protected COMETH_Base_Ventilation_Mecanique m_Systeme;


        /// <summary>
        /// Must be called before any delegating member is used. Until then m_Systeme is null, and
        /// T_air_in_Prev_Comp, T_air_out, W_air_out, Run_System and Calcul_Conso_System throw
        /// NullReferenceException.
        /// </summary>
        public void Set_System(COMETH_Base_Ventilation_Mecanique aSystem)
        {
            m_Systeme = aSystem;
        }

        #region Constructor
        protected COMETH_System_Ventilation_Mecanique(COMETH.Data.Sortie.Ven.Data_Ventilations_Mecaniques.COMETH_Data_Sortie_Ventilation_Mecanique aData_Sortie_Ventilation_Mecanique = null)
            : base(aData_Sortie_Ventilation_Mecanique)
        {
        }
        #endregion

        // implementations

        // Retourne la température d'entrée à utiliser dans le calcultempérature d'entrée humidificateur
        public override double T_air_in_Prev_Comp()
        {
            return m_Systeme.T_air_in_Prev_Comp();
        }

        // Retourne la température d'air soufflé correspondant à l'état courant
        public override double T_air_out()
        {
            return m_Systeme.T_air_out();
        }
		
		// Retourne l'humidité absolue d'air soufflé correspondant à l'état courant
        public override double W_air_out()
        {
            return m_Systeme.W_air_out();
        }

        public override void Run_System()
        {
            m_Systeme.Run_System();

        }

        public override Dictionary<RT_Poste_Conso_Ventil, double> Calcul_Conso_System()
        {
            // On récupère les cosommation liées au système
            Dictionary<RT_Poste_Conso_Ventil, double> dico = m_Systeme.Calcul_Conso_System();

            // Returns the target system's own dictionary instance without copying it, so a caller
            // that edits it changes the system's values.
            return dico;
        }

        public override void Transmet_I_rafnoc_Aux_Ventil_Spec()
        {
            throw new NotImplementedException();
        }

    }
}
