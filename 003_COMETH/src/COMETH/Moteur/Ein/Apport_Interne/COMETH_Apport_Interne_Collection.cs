/*
 * Totals the occupancy and process heat and humidity flows at the current simulation step over
 * every member of the collection. Each accessor loops over the members on every read and caches
 * nothing, so the result follows the step held by the shared Cadenceur at the moment of the call.
 * An empty collection yields 0.
 */
using System;

namespace COMETH.Moteur.Ein.Apport_Interne {
    internal class COMETH_Apport_Interne_Collection : COMETH_Collection_Base<I_COMETH_Apport_Interne> {

        #region ATTRIBUTS

        Double m_interne_radiatif = 0;
        Double m_interne_convectif = 0;

        #endregion

        #region CONSTRUCTEUR

        public COMETH_Apport_Interne_Collection() : base() {

        }

        #endregion

        #region ACCESSEUR

        /// <summary>
        /// calcul du flux interne convectif
        /// </summary>
        public Double Flux_interne_convectif_Occ {
            // Each member's Phi_Int_Conv_Occ already returns its value at the current step, so
            // this is a plain sum; for example, members giving 40 W and 60 W total 100 W.
            get {
                Double _flux_interne_convectif = 0;
                foreach (I_COMETH_Apport_Interne _app_interne in this) {
                    _flux_interne_convectif += _app_interne.Phi_Int_Conv_Occ;
                }
                return _flux_interne_convectif;
            }
        }

        /// <summary>
        /// calcul du flux interne radiatif
        /// </summary>
        public Double Flux_interne_radiatif_Occ {
            // Radiative occupancy total, built the same way from Phi_Int_Rad_Occ.
            get {
                Double _flux_interne_radiatif = 0;
                foreach (I_COMETH_Apport_Interne _app_interne in this) {
                    _flux_interne_radiatif += _app_interne.Phi_Int_Rad_Occ;
                }
                return _flux_interne_radiatif;
            }
        }

        /// <summary>
        /// Sums the occupancy humidity flows the same way as the heat totals.
        /// </summary>
        public Double Omega_interne_Occ {
            get {
                Double _omega_interne = 0;
                foreach (I_COMETH_Apport_Interne _app_interne in this) {
                    _omega_interne += _app_interne.Omega_Int_Occ;
                }
                return _omega_interne;
            }
        }

        /// <summary>
        /// calcul du flux interne convectif
        /// </summary>
        public Double Flux_interne_convectif_Proc {
            // Process counterpart of Flux_interne_convectif_Occ, summing Phi_Int_Conv_Proc.
            get {
                Double _flux_interne_convectif = 0;
                foreach (I_COMETH_Apport_Interne _app_interne in this) {
                    _flux_interne_convectif += _app_interne.Phi_Int_Conv_Proc;
                }
                return _flux_interne_convectif;
            }
        }

        /// <summary>
        /// calcul du flux interne radiatif
        /// </summary>
        public Double Flux_interne_radiatif_Proc {
            get {
                Double _flux_interne_radiatif = 0;
                foreach (I_COMETH_Apport_Interne _app_interne in this) {
                    _flux_interne_radiatif += _app_interne.Phi_Int_Rad_Proc;
                }
                return _flux_interne_radiatif;
            }
        }

        /// <summary>
        /// Sums process humidity; like the other totals it is recomputed on each read.
        /// </summary>
        public Double Omega_interne_Proc {
            get {
                Double _omega_interne = 0;
                foreach (I_COMETH_Apport_Interne _app_interne in this) {
                    _omega_interne += _app_interne.Omega_Int_Proc;
                }
                return _omega_interne;
            }
        }

        #endregion
    }
}
