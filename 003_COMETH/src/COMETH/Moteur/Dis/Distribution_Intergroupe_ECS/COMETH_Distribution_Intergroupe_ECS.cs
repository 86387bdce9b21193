/*
 * Models one primary domestic hot water distribution network that sits above a collection of
 * group-level secondary distributions, and works out each hour its heat losses, auxiliary
 * electricity and the heat demand it passes upstream. The constructor copies the input data and
 * creates the empty secondary collection, and Transfert_Data fills that collection. Init then
 * picks the temperature routine and the loss routine for the network type (none, looped or
 * traced), and Run uses them each hour. Run reads the climate, sets the temperatures unless they
 * were set from outside, and then computes losses, auxiliaries and demand from the secondary
 * results. Run's results go into the output arrays at each end of hour.
 */
using RE2020.Extensions.Distribution_Groupe_ECS;
using RE2020.Extensions.Distribution_Intergroupe_ECS;
using RE2020.Extensions.EspaceTampon;
using System;
using System.Collections.Generic;
using COMETH;
using COMETH.Data.Entree.Dis.Data_Distribution_Groupe_ECS;
using COMETH.Data.Entree.Dis.Data_Distribution_Intergroupe_ECS;
using COMETH.Data.Sortie.Dis.Data_Distribution;
using COMETH.Moteur.Dis.Distribution_Groupe_ECS;
using COMETH.Moteur.Projet;
using COMETH.Exceptions;

namespace COMETH.Moteur.Dis.Distribution_Intergroupe_ECS
{
    internal class COMETH_Distribution_Intergroupe_ECS : COMETH_Objet, IMoteur_Distribution_Intergroupe_ECS, IMoteur_Element_Systeme_Connecte_Espace_Tampon
    {

        #region Class members

        #region Pseudo propriétés pour constantes

        /// <summary>
        /// Divides the loop loss power by this times the supply/return temperature drop to give
        /// qv_boucle_e: with losses of 1160.674 and a drop of 5 the flow is 0.2.
        /// </summary>
        double m_Rho_Cp_Eau = 1160.674;

        #endregion

        /// <summary>
        /// Ids of the groups served; Send_Donnnes_Aux_Groupes in the collection looks up both ratio
        /// dictionaries with each id, so every id here must be a key in both.
        /// </summary>
        List<int> m_List_Gr = new List<int>();

        /// <summary>
        /// Per-group share used to split the heated-space loss power between groups.
        /// </summary>
        Dictionary<int, double> m_Rat_Surf_Gr_Ecs = new Dictionary<int, double>();

        /// <summary>
        /// Per-group share used to split the auxiliary electricity W_aux_e between groups.
        /// </summary>
        Dictionary<int, double> m_Rat_Bes_Gr_Ecs = new Dictionary<int, double>();

        Dictionary<int, double> m_Waux_prim = new Dictionary<int, double>(0);

        Dictionary<int, double> m_Waux_prim_e = new Dictionary<int, double>(0);

        /// <summary>
        /// Multiplies W_aux_e to give phi_aux_vc in both the circulator and tracer routines.
        /// </summary>
        double m_Pcirc_vc_e = 0;

        Dictionary<int, double> m_Pertes_ecs = new Dictionary<int, double>(0);

        private double m_l_vc_prim_bcl_e;

        private double m_l_hvc_prim_bcl_e;

        private double m_l_vc_prim_trac_e;

        private double m_l_hvc_prim_trac_e;

        private double m_u_prim_e;

        private double m_b_prim_e;

        /// <summary>
        /// 0 means no loop reheater and 1 means one is present; other values leave W_rechauf_e and
        /// Phi_Sys_Prim_Ecs at their earlier values in the looped routines.
        /// </summary>
        private int m_is_rechauf_prim_e;

        /// <summary>
        /// Chooses the routines in Init: 0 no network, 1 looped, 2 traced; any other value makes
        /// Init throw.
        /// </summary>
        private int m_type_reseau_primaire_e;

        /// <summary>
        /// When 1, the circulator draws power only while id_encl_e is 1; any other value means it
        /// draws power every hour.
        /// </summary>
        private int m_type_gest_circ_prim_e;

        private double m_p_circ_prim_e;

        private int m_Id_Et;

        private double m_Phi_Sys_Prim_Ecs;

        private double m_theta_moy_prim_e;

        private double m_W_aux_e;

        private double m_W_rechauf_e;

        private double m_phi_pertes_vc_prim_e;

        private double m_phi_pertes_hvc_prim_e;

        private int m_fonction_prim;

        /// <summary>
        /// Copied from the secondary collection each hour and used as a multiplier in every loss
        /// formula, so 0 cancels the losses.
        /// </summary>
        private int m_id_encl_e;

        private double m_phi_aux_vc;

        private double m_theta_eau_froide;

        private double m_theta_ext;

        private double m_theta_depart_prim_e;

        private double m_theta_retour_prim_e;

        private double m_l_vc_prim_e;

        private double m_l_hvc_prim_e;

        private double m_c_circ_prim_e;

        private double m_c_trac_prim_e;

        private double m_Adess_e;

        private double m_Sum_Agr_e;

        private COMETH_Data_Sortie_Distribution_Intergroupe m_Data_Sortie_Distribution_Intergroupe;

        /// <summary>
        /// Picked in Init from the network type; it stays null until Init runs, so Run must not be
        /// called first.
        /// </summary>
        private D_Calcul_Energies_Pertes Calcul_Energies_Pertes;

        private D_Calcul_Temperatures Calcul_Temperatures;

        #endregion

        #region Properties

        public ICOMETH_Data_Distribution_Intergroupe_ECS Data { get; set; }

        public IMoteur_Distribution_Groupe_ECS_Collection Dist_Second_ECS_Collection
        {
            get { return m_Dist_Second_ECS_Collection; }
            set { m_Dist_Second_ECS_Collection = value; }
        }

        IMoteur_Distribution_Groupe_ECS_Collection m_Dist_Second_ECS_Collection;

        public double l_vc_prim_bcl_e
        {
            get { return m_l_vc_prim_bcl_e; }
            set { m_l_vc_prim_bcl_e = value; }
        }

        public double l_hvc_prim_bcl_e
        {
            get { return m_l_hvc_prim_bcl_e; }
            set { m_l_hvc_prim_bcl_e = value; }
        }

        public double l_vc_prim_trac_e
        {
            get { return m_l_vc_prim_trac_e; }
            set { m_l_vc_prim_trac_e = value; }
        }

        public double l_hvc_prim_trac_e
        {
            get { return m_l_hvc_prim_trac_e; }
            set { m_l_hvc_prim_trac_e = value; }
        }

        public double u_prim_e
        {
            get { return m_u_prim_e; }
            set { m_u_prim_e = value; }
        }

        /// <summary>
        /// Gives outside access to the coefficient that weights the outdoor side of the
        /// unheated-space losses; the constructor sets it to 1.
        /// </summary>
        public double B2nd
        {
            get { return m_b_prim_e; }
            set { m_b_prim_e = value; }
        }

        public int is_rechauf_prim_e
        {
            get { return m_is_rechauf_prim_e; }
            set { m_is_rechauf_prim_e = value; }
        }

        public int type_reseau_primaire_e
        {
            get { return m_type_reseau_primaire_e; }
            set { m_type_reseau_primaire_e = value; }
        }

        public int type_gest_circ_prim_e
        {
            get { return m_type_gest_circ_prim_e; }
            set { m_type_gest_circ_prim_e = value; }
        }

        public double p_circ_prim_e
        {
            get { return m_p_circ_prim_e; }
            set { m_p_circ_prim_e = value; }
        }

        public int Id_Et
        {
            get { return m_Id_Et; }
            set { m_Id_Et = value; }
        }

        public List<int> List_Gr
        {
            get
            {
                return m_List_Gr;
            }
            set
            {
                m_List_Gr = value;
            }
        }

        public double Phi_Sys_Prim_Ecs
        {
            get { return m_Phi_Sys_Prim_Ecs; }
        }

        public double theta_moy_prim_e
        {
            get { return m_theta_moy_prim_e; }
        }

        public double W_aux_e
        {
            get { return m_W_aux_e; }
        }

        public double W_rechauf_e
        {
            get { return m_W_rechauf_e; }
        }

        public double phi_pertes_vc_prim_e
        {
            get { return m_phi_pertes_vc_prim_e; }
        }

        public double phi_pertes_hvc_prim_e
        {
            get { return m_phi_pertes_hvc_prim_e; }
        }

        public int fonction_prim
        {
            get { return m_fonction_prim; }
        }

        public int id_encl_e
        {
            get { return m_id_encl_e; }
        }

        public Dictionary<int, double> Rat_Bes_Gr_Ecs
        {
            get { return m_Rat_Bes_Gr_Ecs; }
            set { m_Rat_Bes_Gr_Ecs = value; }
        }

        public Dictionary<int, double> Rat_Surf_Gr_Ecs
        {
            get { return m_Rat_Surf_Gr_Ecs; }
            set { m_Rat_Surf_Gr_Ecs = value; }
        }

        public double phi_aux_vc
        {
            get { return m_phi_aux_vc; }
            set { m_phi_aux_vc = value; }
        }

        /// <summary>
        /// Indique si les intergroupes ont été setter depuis le PCAD
        /// </summary>
        public Boolean Has_Been_Set_From_PCAD
        {
            get;
            set;
        }

        public double Theta_depart_prim_e
        {
            get
            {
                return m_theta_depart_prim_e;
            }
            set
            {
                m_theta_depart_prim_e = value;
            }
        }

        public double Theta_retour_prim_e
        {
            get
            {
                return m_theta_retour_prim_e;
            }
            set
            {
                m_theta_retour_prim_e = value;
            }
        }

        /// <summary>
        /// Loop flow computed for the cold water outputs; nonzero only for a looped network.
        /// </summary>
        public double qv_boucle_e
        {
            get;
            set;
        }

        /// <summary>
        /// Loop reheating heat for the cold water outputs: the sum of both loss powers for a looped
        /// network, otherwise 0.
        /// </summary>
        public double Qw_rechauboucle
        {
            get;
            set;
        }

        /// <summary>
        /// Copied each hour from the secondary collection's V_ef_ECS for every network type.
        /// </summary>
        public double V_ef_e
        {
            get;
            set;
        }

        /// <summary>
        /// Total emitter area; the collection's Init adds each group emitter's Agr_em_e to it and
        /// passes it to the secondary collection's Init.
        /// </summary>
        public double Adess_e
        {
            get
            {
                return m_Adess_e;
            }
            set
            {
                m_Adess_e = value;
            }
        }

        public double Sum_Agr_e
        {
            get
            {
                return m_Sum_Agr_e;
            }
            set { m_Sum_Agr_e = value; }
        }

        public COMETH_Data_Sortie_Distribution_Intergroupe Data_Sortie_Distribution_Intergroupe
        {
            get { return m_Data_Sortie_Distribution_Intergroupe; }
            set { m_Data_Sortie_Distribution_Intergroupe = value; }
        }

        #endregion

        #region Class events

        /// <summary>
        /// Constructeur parametrique
        /// </summary>       
        public COMETH_Distribution_Intergroupe_ECS(ICOMETH_Distribution_Intergroupe_ECS aDist_Primaire_ECS, COMETH_Data_Sortie_Distribution_Intergroupe aData_Sortie_Distribution_Intergroupe)
        {
            // Created before Copy so the collection exists even when Transfert_Data is never
            // called.
            m_Dist_Second_ECS_Collection = new COMETH_Distribution_Groupe_ECS_Collection();
            Name = "COMETH_Distribution_Intergroupe_ECS";
            Copy(aDist_Primaire_ECS);
            // A coefficient of 1 reduces the looped unheated-space loss term to theta_moy minus
            // theta_ext.
            m_b_prim_e = 1;
            // The end-of-hour handler is attached only when there is an output container to write
            // into.
            if (aData_Sortie_Distribution_Intergroupe != null)
            {
                Cadenceur.OnEndHour += Injecte_Data_Sortie;
                m_Data_Sortie_Distribution_Intergroupe = aData_Sortie_Distribution_Intergroupe;
            }
        }

        /// <summary>
        /// Wraps each secondary data item in a group engine, adds it to the collection and
        /// registers its output. This needs the output container given to the constructor to be
        /// non-null, because it is dereferenced on every pass.
        /// </summary>
        public void Transfert_Data(ICOMETH_Distribution_Intergroupe_ECS aDist_Primaire_ECS)
        {
            List<ICOMETH_Data_Distribution_Groupe_ECS> l_Data_Dist_Second_ECS_Collection = aDist_Primaire_ECS.Dist_Second_ECS_Collection;

            foreach (var Data_Dist_Second_ECS in l_Data_Dist_Second_ECS_Collection)
            {
                COMETH_Distribution_Groupe_ECS DSecondTemp = new COMETH_Distribution_Groupe_ECS((Data_Dist_Second_ECS as COMETH_Data_Distribution_Groupe_ECS));
                this.m_Dist_Second_ECS_Collection.Add(DSecondTemp);
                m_Data_Sortie_Distribution_Intergroupe.Data_Sortie_Gestion_Regulation_Distribution_Intergroupe.Data_Sortie_Distribution_Collection.Add(DSecondTemp.Data_Sortie_Distribution_Groupe_Ecs);
            }
        }

        #endregion

        #region Class methods

        public void Init()
        {

            # region Init de la fonction et de la méthode de calcul du besoin en eau chaude sanitaire

            // Set to 3 for every network type.
            m_fonction_prim = 3;

            switch (m_type_reseau_primaire_e)
            {
                case 0: // Sans Reseau
                    Calcul_Energies_Pertes = new D_Calcul_Energies_Pertes(Calcul_Energies_Pertes_Sans_Reseau);
                    Calcul_Temperatures = new D_Calcul_Temperatures(Calcul_Temperatures_Distribution_Sans_Reseau);
                    break;

                case 1: // Réseau Boucle
                    Calcul_Energies_Pertes = new D_Calcul_Energies_Pertes(Calcul_Energies_Pertes_Avec_Reseau_Boucle);
                    Calcul_Temperatures = new D_Calcul_Temperatures(Calcul_Temperatures_Distribution_Bouclee);
                    break;

                case 2: // Réseau Tracée
                    Calcul_Energies_Pertes = new D_Calcul_Energies_Pertes(Calcul_Energies_Pertes_Avec_Reseau_Trace);
                    Calcul_Temperatures = new D_Calcul_Temperatures(Calcul_Temperatures_Distribution_Tracee);
                    break;
                default:
                    throw new SimulationException("m_type_reseau_primaire_e (type du reseau de distribution primaire ECS) non valide");
            }

            #endregion

            // Seeds the mean temperature before the first Run so the collection's Init can compute
            // Max_Theta_moy from it.
            m_theta_moy_prim_e = m_Dist_Second_ECS_Collection.Theta_depart_prim_e;
        }

        #region Calculs des températures moyennes

        /// <summary>
        /// With no network there is no return flow, so the return takes the cold water temperature
        /// and the mean equals the supply.
        /// </summary>
        private void Calcul_Temperatures_Distribution_Sans_Reseau()
        {
            m_theta_depart_prim_e = m_Dist_Second_ECS_Collection.Theta_depart_prim_e;
            m_theta_retour_prim_e = m_theta_eau_froide;
            m_theta_moy_prim_e = m_theta_depart_prim_e;
        }

        private void Calcul_Temperatures_Distribution_Bouclee()
        {
            Calcul_Theta_moy_prim_e(m_Dist_Second_ECS_Collection.Theta_depart_prim_e);
        }

        /// <summary>
        /// Public so the supply temperature can also be pushed in from outside. The return is
        /// always set 5 below the supply and the mean is their midpoint: a supply of 60 gives a
        /// return of 55 and a mean of 57.5.
        /// </summary>
        public void Calcul_Theta_moy_prim_e(double aTheta_Depart_Prim_e)
        {
            m_theta_depart_prim_e = aTheta_Depart_Prim_e;
            m_theta_retour_prim_e = m_theta_depart_prim_e - 5;
            m_theta_moy_prim_e = (m_theta_depart_prim_e + m_theta_retour_prim_e) / 2.0;
        }

        #endregion

        #region Calculs pertes thermiques

        /// <summary>
        /// Loop losses use the mean loop temperature and an indoor temperature of 20. Worked
        /// example: with u 0.3, heated length 10, mean 57.5 and id_encl_e 1, the heated-space loss
        /// is 0.3 × 10 × 37.5 = 112.5.
        /// </summary>
        private void Calcul_Pertes_Thermiques_Distribution_Bouclee()
        {
            double theta_int = 20;
            m_l_vc_prim_e = m_l_vc_prim_bcl_e;
            m_l_hvc_prim_e = m_l_hvc_prim_bcl_e;
            m_phi_pertes_vc_prim_e = m_u_prim_e * m_l_vc_prim_e * (m_theta_moy_prim_e - theta_int) * m_id_encl_e;
            // The unheated-space reference temperature is 20 + b × (theta_ext − 20); with b = 1
            // this is just theta_ext.
            m_phi_pertes_hvc_prim_e = m_u_prim_e * m_l_hvc_prim_e * (m_theta_moy_prim_e - (theta_int + (m_b_prim_e * (m_theta_ext - theta_int)))) * m_id_encl_e;
        }

        #endregion

        #region Calculs consommations circulateurs

        /// <summary>
        /// The circulator power counts once per call; W_aux_e then feeds both phi_aux_vc and the
        /// per-group split of auxiliaries.
        /// </summary>
        private void Calcul_Consommation_Electrique_Circulateurs()
        {
            if (m_type_gest_circ_prim_e == 1)
            {
                if (m_id_encl_e == 1)
                {
                    m_c_circ_prim_e = m_p_circ_prim_e * 1;
                }
                else
                {
                    m_c_circ_prim_e = 0;
                }
            }
            else
            {
                m_c_circ_prim_e = m_p_circ_prim_e * 1;
            }
            m_W_aux_e = m_c_circ_prim_e;
            m_phi_aux_vc = m_Pcirc_vc_e * m_W_aux_e;
        }

        #endregion

        #region Calculs consommations rechauffeur

        private void Calcul_Consommations_Electriques_Rechauffeur_Boucle()
        {
            if (m_is_rechauf_prim_e == 0)
            {
                m_W_rechauf_e = 0;
            }
            else if (m_is_rechauf_prim_e == 1)
            {
                // The reheater supplies exactly the loop losses, and for that reason the looped
                // demand leaves them out when a reheater is present.
                m_W_rechauf_e = m_phi_pertes_vc_prim_e + m_phi_pertes_hvc_prim_e;
            }
        }

        #endregion

        #region Besoin en eau chaude sanitaire augmenté des pertes

        /// <summary>
        /// Adds the loop losses to the secondary demand only when no reheater covers them, so the
        /// losses are never counted twice.
        /// </summary>
        private void Calcul_Besoins_ECS_Augmentes_des_Pertes_du_Reseau_Primaire_Bouclee()
        {
            if (m_is_rechauf_prim_e == 0)
            {
                m_Phi_Sys_Prim_Ecs = m_Dist_Second_ECS_Collection.Phi_ds_req_Ecs + m_phi_pertes_vc_prim_e + m_phi_pertes_hvc_prim_e;
            }
            else if (m_is_rechauf_prim_e == 1)
            {
                m_Phi_Sys_Prim_Ecs = m_Dist_Second_ECS_Collection.Phi_ds_req_Ecs;
            }
        }

        #endregion

        #region Calculs des températures moyennes

        /// <summary>
        /// A traced network has no return loop, so it uses the same temperatures as the no-network
        /// case.
        /// </summary>
        private void Calcul_Temperatures_Distribution_Tracee()
        {
            m_theta_depart_prim_e = m_Dist_Second_ECS_Collection.Theta_depart_prim_e;
            m_theta_retour_prim_e = m_theta_eau_froide;
            m_theta_moy_prim_e = m_theta_depart_prim_e;
        }

        #endregion

        #region Calculs des pertes thermiques

        /// <summary>
        /// Traced losses use the supply temperature, not a mean. The unheated-space term is u × l ×
        /// b × (supply − theta_ext).
        /// </summary>
        private void Calcul_Pertes_Thermiques_Distribution_Tracee()
        {
            double theta_int = 20;
            m_l_vc_prim_e = m_l_vc_prim_trac_e;

            m_l_hvc_prim_e = m_l_hvc_prim_trac_e;
            
            m_phi_pertes_vc_prim_e = m_u_prim_e * m_l_vc_prim_e * (m_theta_depart_prim_e - theta_int) * m_id_encl_e;
            m_phi_pertes_hvc_prim_e = m_u_prim_e * m_l_hvc_prim_e * m_b_prim_e * (m_theta_depart_prim_e - m_theta_ext) * m_id_encl_e;
        }

        #endregion

        #region Calculs des consommations circulateurs

        /// <summary>
        /// The tracer's electricity equals the total traced losses, so that heat is charged to
        /// auxiliaries and not to the upstream demand.
        /// </summary>
        private void Calcul_Consommations_Electriques_Traceurs()
        {
            m_c_trac_prim_e = m_phi_pertes_vc_prim_e + m_phi_pertes_hvc_prim_e;
            m_W_aux_e = m_c_trac_prim_e;
            m_phi_aux_vc = m_Pcirc_vc_e * m_W_aux_e;
        }

        #endregion

        #region Besoin en eau chaude sanitaire augmenté des pertes

        /// <summary>
        /// Traced losses are covered by the tracer, so the demand passed upstream is the secondary
        /// demand alone.
        /// </summary>
        private void Calcul_Besoins_ECS_Augmentes_des_Pertes_du_Reseau_Primaire_Tracee()
        {
            m_Phi_Sys_Prim_Ecs = m_Dist_Second_ECS_Collection.Phi_ds_req_Ecs;
        }

        #endregion

        #region Appel Distributions

        /// <summary>
        /// With no network, losses and auxiliary heat are zero and the secondary demand passes
        /// straight through. W_aux_e and W_rechauf_e are not touched here.
        /// </summary>
        private void Calcul_Energies_Pertes_Sans_Reseau()
        {
            m_id_encl_e = m_Dist_Second_ECS_Collection.Id_encl_e;
            m_phi_pertes_vc_prim_e = 0;
            m_phi_pertes_hvc_prim_e = 0;
            m_Phi_Sys_Prim_Ecs = m_Dist_Second_ECS_Collection.Phi_ds_req_Ecs;
            m_phi_aux_vc = 0;

            #region Rajout des sorties du module EAUFROIDE

            #region Ajout des appels aux fonctions qui calculent les sorties (In & Out) -- X

            qv_boucle_e = 0;
            Qw_rechauboucle = 0;
            V_ef_e = m_Dist_Second_ECS_Collection.V_ef_ECS; //    SA CORRESPOND A ChEFS DANS LA SORTIE DU MODULE EAUFROIDE (DU SOUS-DOSSIER EAU-FROIDE)

            #endregion

            #endregion
        }

        /// <summary>
        /// Order matters: losses first, then circulator and reheater, which use the losses, and
        /// then the demand, which also uses them.
        /// </summary>
        private void Calcul_Energies_Pertes_Avec_Reseau_Boucle()
        {
            m_id_encl_e = m_Dist_Second_ECS_Collection.Id_encl_e;
            Calcul_Pertes_Thermiques_Distribution_Bouclee();
            Calcul_Consommation_Electrique_Circulateurs();
            Calcul_Consommations_Electriques_Rechauffeur_Boucle();
            Calcul_Besoins_ECS_Augmentes_des_Pertes_du_Reseau_Primaire_Bouclee();


            #region Rajout des sorties du module EAUFROIDE

            #region Ajout des appels aux fonctions qui calculent les sorties (In & Out) -- X
            // Flow needed to carry the losses across the supply/return drop; the looped routine
            // keeps this drop at 5 unless the temperatures were set from outside.
            qv_boucle_e = (m_phi_pertes_vc_prim_e + m_phi_pertes_hvc_prim_e) / (m_Rho_Cp_Eau * (m_theta_depart_prim_e - m_theta_retour_prim_e));
            Qw_rechauboucle = m_phi_pertes_vc_prim_e + m_phi_pertes_hvc_prim_e;
            V_ef_e = m_Dist_Second_ECS_Collection.V_ef_ECS; //    SA CORRESPOND A ChEFS DANS LA SORTIE DU MODULE EAUFROIDE (DU SOUS-DOSSIER EAU-FROIDE)

            #endregion

            #endregion
        }

        /// <summary>
        /// Tracer consumption and demand both depend on the losses computed first.
        /// </summary>
        private void Calcul_Energies_Pertes_Avec_Reseau_Trace()
        {
            m_id_encl_e = m_Dist_Second_ECS_Collection.Id_encl_e;
            Calcul_Pertes_Thermiques_Distribution_Tracee();
            Calcul_Consommations_Electriques_Traceurs();
            Calcul_Besoins_ECS_Augmentes_des_Pertes_du_Reseau_Primaire_Tracee();

            #region Rajout des sorties du module EAUFROIDE

            #region Ajout des appels aux fonctions qui calculent les sorties (In & Out)
            qv_boucle_e = 0; // Retourn TOUJOURS à 0 dans le cas traçé
            Qw_rechauboucle = 0; // Rretourn TOUJOURS à 0 dans le cas traçé
            V_ef_e = m_Dist_Second_ECS_Collection.V_ef_ECS; //    SA CORRESPOND A ChEFS DANS LA SORTIE DU MODULE EAUFROIDE (DU SOUS-DOSSIER EAU-FROIDE)
            #endregion

            #endregion
        }

        #endregion

        private delegate void D_Calcul_Energies_Pertes();
        private delegate void D_Calcul_Temperatures();

        /// <summary>
        /// The climate is read on each call. Temperatures are computed before losses because the
        /// loss formulas read theta_moy and theta_depart.
        /// </summary>
        public void Run()
        {
            m_theta_eau_froide = Climat.Teau.Valeur;
            m_theta_ext = Climat.Theta_ext.Valeur;

            if (!Has_Been_Set_From_PCAD)
            {
                Calcul_Temperatures();
                Has_Been_Set_From_PCAD = false;
            }

            Calcul_Energies_Pertes();
        }

        /// <summary>
        /// Copies only the index, the lengths, u, the stage id, the reheater flag, the network and
        /// circulator types and the circulator power; the other inputs keep their defaults or are
        /// set through properties.
        /// </summary>
        private void Copy(ICOMETH_Distribution_Intergroupe_ECS aDist_Primaire_ECS)
        {
            //// Identifiant
            Index = aDist_Primaire_ECS.Index;

            //// Propriétés Class COMETH_Data_Distribution_Intergroupe_ECS
            m_l_vc_prim_bcl_e = aDist_Primaire_ECS.l_vc_prim_bcl_e;
            m_l_hvc_prim_bcl_e = aDist_Primaire_ECS.l_hvc_prim_bcl_e;
            m_l_vc_prim_trac_e = aDist_Primaire_ECS.l_vc_prim_trac_e;
            m_l_hvc_prim_trac_e = aDist_Primaire_ECS.l_hvc_prim_trac_e;
            m_u_prim_e = aDist_Primaire_ECS.u_prim_e;
            m_Id_Et = aDist_Primaire_ECS.Id_Et;
            m_is_rechauf_prim_e = aDist_Primaire_ECS.is_rechauf_prim_e;
            m_type_reseau_primaire_e = aDist_Primaire_ECS.type_reseau_primaire_e;
            m_type_gest_circ_prim_e = aDist_Primaire_ECS.type_gest_circ_prim_e;
            m_p_circ_prim_e = aDist_Primaire_ECS.p_circ_prim_e;
        }

        /// <summary>
        /// Runs on every end of hour and writes the latest results at the current simulation time
        /// step index, so Run must already have run for that hour.
        /// </summary>
        private void Injecte_Data_Sortie(Object sender, EventArgs e)
        {
            int i = Cadenceur.T_Simul.Valeur;

            m_Data_Sortie_Distribution_Intergroupe.O_Phi_Pertes_Vc[i] = m_phi_pertes_vc_prim_e;
            m_Data_Sortie_Distribution_Intergroupe.O_Phi_Pertes_Hvc[i] = m_phi_pertes_hvc_prim_e;
            m_Data_Sortie_Distribution_Intergroupe.O_Waux[i] = m_W_aux_e;
            m_Data_Sortie_Distribution_Intergroupe.O_Theta_Depart[i] = m_theta_depart_prim_e;
            m_Data_Sortie_Distribution_Intergroupe.O_Theta_Retour[i] = m_theta_retour_prim_e;
        }

        #endregion
    }
}
