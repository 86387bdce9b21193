/*
 * Models a primary loop that carries heating or cooling between groups. It holds the loop's
 * section lengths, mean loss coefficients and pump power, works out losses and auxiliary
 * electricity at each step, and records them every simulated hour. A derived class supplies the
 * regulation object that produces temperatures, flow, modulation factors and the downstream
 * demand. That class's Init binds m_Calcul_Reseau, so Init must run before Run. Run then resets
 * internal state, solves the network through that delegate, and computes losses, auxiliaries and
 * total need through m_Calcul_Energies_Pertes, which the constructor points at the with-network or
 * without-network path according to the loop type.
 */
using COMETH.Data.Sortie.Dis.Data_Distribution;
using RE2020.Extensions;
using Enums = RE2020.Extensions.Enums;
using RE2020.Extensions.EspaceTampon;
using RE2020.Extensions.Distribution_Intergroupe;
using RE2020.Extensions.Distribution_Intergroupe_Chaud;
using RE2020.Extensions.Enums;
using System;
using System.Collections.Generic;
using COMETH.Data.Entree.Dis.Data_Distribution_Intergroupe;
using COMETH.Moteur.Dis.Gestion_Regulation_Distribution_Intergroupe;

namespace COMETH.Moteur.Dis.Distribution_Intergroupe
{
    abstract class COMETH_Distribution_Intergroupe : COMETH_Objet, IMoteur_Distribution_Intergroupe, IMoteur_Element_Systeme_Connecte_Espace_Tampon
    {
        // DELEGATES
        public DCalcul_Energies_Pertes m_Calcul_Energies_Pertes;
        /// <summary>
        /// Not assigned in this class: derived Init points it at the regulation object's fictitious
        /// or hydraulic network calculation, and Run calls it before any loss is computed.
        /// </summary>
        public DCalcul_Reseau m_Calcul_Reseau;

        // PROPERTIES
        protected List<int> m_List_Gr = new List<int>();
        public List<int> List_Gr { get => m_List_Gr; set => m_List_Gr = value; }
        private int m_Id_Et;
        public int Id_Et { get => m_Id_Et; set => m_Id_Et = value; }
        /// <summary>
        /// Loss on the Hvc section, set only by derived Calcul_Pertes and read when hourly results
        /// are recorded.
        /// </summary>
        protected double m_Phi_Pertes_Hvc;
        protected double m_Lvc_Prim;
        public double Lvc_Prim { get => m_Lvc_Prim; set => m_Lvc_Prim = value; }
        protected double m_Lhvc_Prim;
        public double Lhvc_Prim { get => m_Lhvc_Prim; set => m_Lhvc_Prim = value; }
        protected double m_Theta_moy;
        public double Theta_moy { get => m_Theta_moy; }
        protected double m_Theta_ret;
        public double Theta_ret { get => m_Theta_ret; }
        protected double m_Theta_dep;
        public double Theta_dep { get => m_Theta_dep; }
        protected double m_Theta_Vc;
        protected double m_Theta_Hvc;
        /// <summary>
        /// Weight between the outdoor temperature and the fixed 20 °C in the Hvc section
        /// temperature. Both constructors leave it at 1, so that temperature equals the outdoor one
        /// unless B2nd is set.
        /// </summary>
        protected double m_Bprim;
        public double B2nd { get => m_Bprim; set => m_Bprim = value; }
        protected Enums.RT_Type_2nd m_Type_Prim;
        public Enums.RT_Type_2nd Type_Prim { get => m_Type_Prim; set => m_Type_Prim = value; }
        protected E_Fonction_Prim m_Fonction_Prim;
        public E_Fonction_Prim Fonction_Prim { get => m_Fonction_Prim; set => m_Fonction_Prim = value; }
        protected double m_Pcirc_Prim;
        public double Pcirc_Prim { get => m_Pcirc_Prim; set => m_Pcirc_Prim = value; }
        protected double m_Umoyen_Vc_Prim;
        public double Umoyen_Vc_Prim { get => m_Umoyen_Vc_Prim; set => m_Umoyen_Vc_Prim = value; }
        protected double m_Umoyen_Hvc_Prim;
        public double Umoyen_Hvc_Prim { get => m_Umoyen_Hvc_Prim; set => m_Umoyen_Hvc_Prim = value; }
        protected double m_qv;
        public double qv { get => m_qv; }
        protected double m_Phi_Sys_Prim;
        public double Phi_Sys_Prim { get => m_Phi_Sys_Prim; }
        protected double m_Waux;
        public double Waux { get => m_Waux; }
        private double m_Pcirc_Vc;
        public double Pcirc_Vc { get => m_Pcirc_Vc; set => m_Pcirc_Vc = value; }
        protected double m_Phi_Aux_Vc;
        public double Phi_Aux_Vc { get => m_Phi_Aux_Vc; }
        protected double m_Phi_Pertes_Vc;
        public double Phi_Pertes_Vc { get => m_Phi_Pertes_Vc; }

        protected COMETH.Data.Sortie.Dis.Data_Distribution.COMETH_Data_Sortie_Distribution_Intergroupe m_Data_Sortie_Distribution_Intergroupe;
        public COMETH.Data.Sortie.Dis.Data_Distribution.COMETH_Data_Sortie_Distribution_Intergroupe Data_Sortie_Distribution_Intergroupe { get => m_Data_Sortie_Distribution_Intergroupe; set => m_Data_Sortie_Distribution_Intergroupe = value; }

        protected Dictionary<int, double> m_Phi_pertes_vc_prim = new Dictionary<int, double>(0);
        protected Dictionary<int, double> m_Phi_circ_prim_amb = new Dictionary<int, double>(0);
        protected Dictionary<int, double> m_Waux_prim = new Dictionary<int, double>(0);

        /// <summary>
        /// Builds the loop from input data. Copy runs first so the loop type is known before the
        /// loss path is chosen; any type other than RESEAU_FICTIF takes the with-network path.
        /// </summary>
        protected COMETH_Distribution_Intergroupe(ICOMETH_Distribution_Intergroupe aDist_Primaire, COMETH.Data.Sortie.Dis.Data_Distribution.COMETH_Data_Sortie_Distribution_Intergroupe aData_Sortie_Distribution_Intergroupe)
        {
            Copy(aDist_Primaire);
            if (m_Type_Prim == Enums.RT_Type_2nd.RESEAU_FICTIF)
            {
                m_Calcul_Energies_Pertes = Calcul_Energies_Pertes_Sans_Reseau;
            }
            else
            {
                m_Calcul_Energies_Pertes = Calcul_Energies_Pertes_Avec_Reseau;
            }
            m_Bprim = 1;
            // From here on this instance writes its outputs at the end of every simulated hour,
            // using whatever the last Run produced.
            Cadenceur.OnEndHour += Injecte_Data_Sortie;
            m_Data_Sortie_Distribution_Intergroupe = aData_Sortie_Distribution_Intergroupe;
        }
        /// <summary>
        /// Builds a loop with zero lengths, coefficients and pump power, so its with-network losses
        /// and auxiliaries come out as zero. Only RESEAU_FICTIF and RESEAU_COMPLET select a loss
        /// path here.
        /// </summary>
        protected COMETH_Distribution_Intergroupe(Enums.RT_Type_2nd aType_Reseau_Distribution, COMETH.Data.Sortie.Dis.Data_Distribution.COMETH_Data_Sortie_Distribution_Intergroupe aData_Sortie_Distribution_Intergroupe, Int32 anId)
        {
            if (aType_Reseau_Distribution == Enums.RT_Type_2nd.RESEAU_FICTIF)
            {
                m_Type_Prim = Enums.RT_Type_2nd.RESEAU_FICTIF;
                m_Calcul_Energies_Pertes = Calcul_Energies_Pertes_Sans_Reseau;
            }
            else if (aType_Reseau_Distribution == Enums.RT_Type_2nd.RESEAU_COMPLET)
            {
                m_Type_Prim = Enums.RT_Type_2nd.RESEAU_COMPLET;
                m_Calcul_Energies_Pertes = Calcul_Energies_Pertes_Avec_Reseau;
            }
            m_Lvc_Prim = 0;
            m_Lhvc_Prim = 0;
            m_Pcirc_Prim = 0;
            m_Umoyen_Vc_Prim = 0;
            m_Umoyen_Hvc_Prim = 0;
            m_Bprim = 0;
            m_Pcirc_Vc = 0;
            Index = anId;
            m_Bprim = 1;
            Cadenceur.OnEndHour += Injecte_Data_Sortie;
            m_Data_Sortie_Distribution_Intergroupe = aData_Sortie_Distribution_Intergroupe;
        }

        /// <summary>
        /// Order matters: Calcul_Pertes reads the departure and return temperatures and the flow
        /// that the network calculation has just produced in the regulation object.
        /// </summary>
        public void Run()
        {
            Init_Variables_Internes();
            m_Calcul_Reseau();
            m_Calcul_Energies_Pertes();
        }

        internal virtual void Init_Variables_Internes() { }

        public virtual void Init()
        {
        }

        /// <summary>
        /// Copies the input description field by field, including Index, which the collection uses
        /// to look up this loop's broadcast lists.
        /// </summary>
        void Copy(ICOMETH_Distribution_Intergroupe aDist_Primaire)
        {
            m_Fonction_Prim = aDist_Primaire.Fonction_Prim;
            m_Type_Prim = aDist_Primaire.Type_Prim;
            m_Lvc_Prim = aDist_Primaire.Lvc_Prim;
            m_Lhvc_Prim = aDist_Primaire.Lhvc_Prim;
            m_Pcirc_Prim = aDist_Primaire.Pcirc_Prim;
            m_Umoyen_Vc_Prim = aDist_Primaire.Umoyen_Vc_Prim;
            m_Umoyen_Hvc_Prim = aDist_Primaire.Umoyen_Hvc_Prim;
            m_Id_Et = aDist_Primaire.Id_Et;
            m_Pcirc_Vc = aDist_Primaire.Pcirc_Vc;
            Index = aDist_Primaire.Index;
        }

        /// <summary>
        /// Vc auxiliary energy scales with m_Waux, so derived overrides set m_Waux before calling
        /// this.
        /// </summary>
        protected virtual void Calcul_Consommation_Auxiliaire()
        {
            m_Phi_Aux_Vc = m_Waux * m_Pcirc_Vc;
        }
        protected virtual void Calcul_Energies_Pertes_Avec_Reseau()
        {
            Calcul_Pertes();
            Calcul_Consommation_Auxiliaire();
            Calcul_Besoin_Energie();
        }
        protected abstract void Calcul_Pertes();
        protected abstract void Calcul_Besoin_Energie();

        /// <summary>
        /// Fictitious network: the Vc loss, the Vc auxiliary energy and the pump electricity are
        /// all set to zero.
        /// </summary>
        protected virtual void Calcul_Energies_Pertes_Sans_Reseau()
        {
            m_Phi_Aux_Vc = 0;
            m_Phi_Pertes_Vc = 0;
            m_Waux = 0;
        }

        /// <summary>
        /// Stores this hour's losses and pump electricity at the slot of the current simulation
        /// tick; derived handlers call this first, then add temperatures.
        /// </summary>
        protected virtual void Injecte_Data_Sortie(object sender, EventArgs e)
        {
            Int32 lTick = Cadenceur.T_Simul.Valeur;
            m_Data_Sortie_Distribution_Intergroupe.O_Phi_Pertes_Vc[lTick] = m_Phi_Pertes_Vc;
            m_Data_Sortie_Distribution_Intergroupe.O_Phi_Pertes_Hvc[lTick] = m_Phi_Pertes_Hvc;
            m_Data_Sortie_Distribution_Intergroupe.O_Waux[lTick] = m_Waux;
        }
    }
}
