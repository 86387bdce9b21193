/*
 * Stores, for one zone or group, a series per simulation step for each internal gain: radiative
 * and convective heat, split into total, occupancy and process parts, plus occupancy and process
 * humidity. The constructor sizes every series to Cadenceur.Duree_Simul. Transfert_Data then fills
 * the series from a typology scaled by a ratio. The accessors return the entry at the current
 * Cadenceur.T_Simul step, so Transfert_Data must run before the simulation reads them, and until
 * then they return 0.
 */
using System;

namespace COMETH.Moteur.Ein.Apport_Interne {
    /// <summary>
    /// classe représentant les apport internes d'une zone thermique ou d'un groupe
    /// </summary>
    internal class COMETH_Apport_Interne : COMETH_Objet, I_COMETH_Apport_Interne {

        #region ATTRIBTUS

        //Flux interne radiatif
        private Double[] m_Phi_Int_Rad;

        //Flux interne convectif
        private Double[] m_Phi_Int_Conv;

        //Flux interne radiatif occupation
        private Double[] m_Phi_Int_Rad_Occ;

        //Flux interne convectif occupation
        private Double[] m_Phi_Int_Conv_Occ;

        //Flux interne humidité occupation
        private Double[] m_Omega_Int_Occ;

        //Flux interne radiatif procédé
        private Double[] m_Phi_Int_Rad_Proc;

        //Flux interne convectif procédé
        private Double[] m_Phi_Int_Conv_Proc;

        //Flux interne humidité procédé
        private Double[] m_Omega_Int_Proc;

        //Flux de chaleur dû à l'éclairage (W).
        private Double[] m_Phi_Int_Elec;

        //Flux de chaleur apportée par des apareils à gaz non raccordé (W).
        private Double[] m_Phi_Int_Gaz;

        #endregion

        #region CONSTRUCTEUR

        /// <summary>
        /// constructeur
        /// </summary>
        /// <param name="aApport_Interne"></param>
        public COMETH_Apport_Interne(ICOMETH_Apport_Interne aApport_Interne) {
            // Every series gets this same length, so one step index used by Transfert_Data and by
            // the accessors is valid for all of them at once.
            Int32 _taille_tableau = this.Cadenceur.Duree_Simul.Valeur;

            m_Phi_Int_Rad = new Double[_taille_tableau];

            m_Phi_Int_Conv = new Double[_taille_tableau];

            m_Phi_Int_Rad_Occ = new Double[_taille_tableau];

            m_Phi_Int_Conv_Occ = new Double[_taille_tableau];

            m_Omega_Int_Occ = new Double[_taille_tableau];

            m_Phi_Int_Rad_Proc = new Double[_taille_tableau];

            m_Phi_Int_Conv_Proc = new Double[_taille_tableau];

            m_Omega_Int_Proc = new Double[_taille_tableau];

            m_Phi_Int_Elec = new Double[_taille_tableau];
            m_Phi_Int_Gaz = new Double[_taille_tableau];

        }

        #endregion

        #region ACCESSEURS

        /// <summary>
        /// Reads the current step from the shared Cadenceur, so the value follows the simulation as
        /// it advances without any call on this object. A T_Simul outside 0 to Duree_Simul - 1
        /// throws IndexOutOfRangeException.
        /// </summary>
        public Double Phi_Int_Rad {
            get { return this.m_Phi_Int_Rad[this.Cadenceur.T_Simul.Valeur]; }
        }

        public Double Phi_Int_Conv {
            get { return this.m_Phi_Int_Conv[this.Cadenceur.T_Simul.Valeur]; }
        }

        public Double Phi_Int_Rad_Occ {
            get { return this.m_Phi_Int_Rad_Occ[this.Cadenceur.T_Simul.Valeur]; }
        }

        public Double Phi_Int_Conv_Occ {
            get { return this.m_Phi_Int_Conv_Occ[this.Cadenceur.T_Simul.Valeur]; }
        }

        /// <summary>
        /// Humidity counterpart of the occupancy heat gains, filled from ApportHumiditeOccZone with
        /// the same ratio.
        /// </summary>
        public Double Omega_Int_Occ {
            get { return this.m_Omega_Int_Occ[this.Cadenceur.T_Simul.Valeur]; }
        }

        public Double Phi_Int_Rad_Proc {
            get { return this.m_Phi_Int_Rad_Proc[this.Cadenceur.T_Simul.Valeur]; }
        }

        public Double Phi_Int_Conv_Proc {
            get { return this.m_Phi_Int_Conv_Proc[this.Cadenceur.T_Simul.Valeur]; }
        }

        public Double Omega_Int_Proc {
            get { return this.m_Omega_Int_Proc[this.Cadenceur.T_Simul.Valeur]; }
        }

        #endregion

        #region METHODES

        /// <summary>
        /// Overwrites the eight gain series step by step with the typology's zone series multiplied
        /// by aRatgr. For example, 400 W convective times a ratio of 0.25 gives 100 W at that step.
        /// Each typology series is read up to index Duree_Simul - 1, so it must be at least that
        /// long, and a ratio of 0 clears the gains.
        /// </summary>
        internal void Transfert_Data(Typologie.Typologie_Base aTypologie, Double aRatgr) {
            Int32 _taille_vect = this.Cadenceur.Duree_Simul.Valeur;
            for (Int32 _idx = 0; _idx < _taille_vect; _idx++) {
                this.m_Phi_Int_Conv[_idx] = aTypologie.ApportChaleurConvZone[_idx] * aRatgr;
                this.m_Phi_Int_Rad[_idx] = aTypologie.ApportChaleurRadZone[_idx] * aRatgr;

                this.m_Phi_Int_Conv_Occ[_idx] = aTypologie.ApportChaleurConvOccZone[_idx] * aRatgr;
                this.m_Phi_Int_Rad_Occ[_idx] = aTypologie.ApportChaleurRadOccZone[_idx] * aRatgr;
                this.m_Omega_Int_Occ[_idx] = aTypologie.ApportHumiditeOccZone[_idx] * aRatgr;

                this.m_Phi_Int_Conv_Proc[_idx] = aTypologie.ApportChaleurConvProcZone[_idx] * aRatgr;
                this.m_Phi_Int_Rad_Proc[_idx] = aTypologie.ApportChaleurRadProcZone[_idx] * aRatgr;
                this.m_Omega_Int_Proc[_idx] = aTypologie.ApportHumiditeProcZone[_idx] * aRatgr;
            }
        }

        #endregion
    }
}
