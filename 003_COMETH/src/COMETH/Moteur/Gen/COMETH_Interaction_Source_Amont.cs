/*
 * Exposes a direct cooling distribution object through the generator and cooling-service
 * interfaces, so the rest of the engine can treat it as a cooling generator. The upstream
 * temperature, auxiliary power, rejected heat, nominal cooling power and load ratio hold no state
 * of their own: each getter and setter goes straight to the distribution object given to the
 * constructor. Only Q_Cef_Fr, Source_Amont and Id_Parent_Production_Stockage are stored here.
 */
using System;
using RE2020.Extensions;

namespace COMETH.Moteur.Gen
{
    internal class COMETH_Interaction_Source_Amont : IMoteur_Generateur_Thermodynamique, IMoteur_Generateur, IMoteur_Service_Refroidissement
    {
        /// <summary>
        /// Target of every pass-through property; set once in the constructor and never reassigned,
        /// so a value written through this object is at once visible on the distribution and the
        /// other way round.
        /// </summary>
        private IMoteur_Distribution_Rafraichissement_Direct _dist_raf_direct;

        public int Id_Parent_Production_Stockage { get; set; }

        internal COMETH_Interaction_Source_Amont(IMoteur_Distribution_Rafraichissement_Direct dist_raf_direct)
        {
            _dist_raf_direct = dist_raf_direct;
            // Created here so Q_Cef_Fr is non-null right after construction; nothing in this class
            // fills it.
            Q_Cef_Fr = new RT_Consommations_Energies();
        }

        public IMoteur_Source_Amont Source_Amont { get; set; }

        public double Theta_amont
        {
            get { return _dist_raf_direct.Theta_Amont; }
            set { _dist_raf_direct.Theta_Amont = value; }
        }

        public double Waux_Am
        {
            get { return _dist_raf_direct.Waux_Am; }
            set { _dist_raf_direct.Waux_Am = value; }
        }

        public double Phi_Rejet
        {
            get { return _dist_raf_direct.Phi_Rejet; }
            set { _dist_raf_direct.Phi_Rejet = value; }
        }

        /// <summary>
        /// Nominal cooling power maps to the distribution's Pmax, not to this class's own Pmax
        /// member, which throws.
        /// </summary>
        public double Pn_Gen_Fr
        {
            get { return _dist_raf_direct.Pmax; }
            set { _dist_raf_direct.Pmax = value; }
        }

        public double Taux_Charge
        {
            get { return _dist_raf_direct.Taux_Charge; }
            set { _dist_raf_direct.Taux_Charge = value; }
        }

        public RT_Consommations_Energies Q_Cef_Fr { get; set; }

        /// <summary>
        /// Fixed to cooling whatever the distribution's state.
        /// </summary>
        public RT_Types_Fonctionnements_Generateur Id_Fou_Gen => RT_Types_Fonctionnements_Generateur.Refroidissement;

        // Membres de IMoteur_Generateur / IMoteur_Service_Refroidissement non utilises pour l'interaction :
        // COMETH_Source_Amont traite COMETH_Interaction_Source_Amont a part (cf. tests "is COMETH_Interaction_Source_Amont")
        public ICOMETH_Data_Generateur Data { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        public E_Id_En_Gen Id_En_Gen { get { throw new NotImplementedException(); } }
        public double Phi_vc { get { throw new NotImplementedException(); } }
        public double Pmax { get { throw new NotImplementedException(); } }
        public double Q_cons { get { throw new NotImplementedException(); } }
        public double Q_fou { get { throw new NotImplementedException(); } }
        public double Qprelec { get { throw new NotImplementedException(); } }
        public double Qrest { get { throw new NotImplementedException(); } }
        public double Theta_amb { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        public double Waux_Pro { get { throw new NotImplementedException(); } }
        public int Id_Refroidi { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        public double Run_Fr(double aQreq, double aTheta_aval, double aRat_puiDispo) { throw new NotImplementedException(); }
    }
}
