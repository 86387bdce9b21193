/*
 * Computes heating distribution at group level, and sets out how a collection of such
 * distributions feeds an intergroup heating network. Each COMETH_Distribution_Groupe_Chaud reads
 * temperatures and modulation factors from its heating regulation object. It turns these into pipe
 * losses, circulator energy and a system need, then adds the losses and consumption into the
 * served group's totals. The exported collection runs every distribution each step and sums flows
 * and needs into the intergroup regulation object. It also keeps the maxima of departure
 * temperature and loss modulation. Per-group ratio dictionaries, keyed by group Index, come from
 * emitter surfaces, supply air flows or hourly needs.
 */
using RE2020.Extensions.Distribution_Groupe_Chaud;
using RE2020.Extensions.Enums;
using COMETH.Data.Entree.Dis.Data_Distribution_Groupe;
using COMETH.Data.Sortie.Dis.Data_Distribution;
using RE2020.Extensions;
using RE2020.Extensions.EspaceTampon;
using COMETH.Moteur.Dis.Gestion_Regulation_Distribution_Groupe;
using System;
using RE2020.Extensions.Distribution_Intergroupe_Chaud;
using System.ComponentModel.Composition;
using System.Collections.Generic;
using RE2020.Extensions.Distribution_Groupe;
using COMETH.Moteur.Bat.Groupe;
using COMETH.Moteur.Dis.Distribution_CTA;
using COMETH.Moteur.Dis.Gestion_Regulation_Distribution_CTA;
using COMETH.Moteur.Ven.Ventilation_Mecanique;
using COMETH.Moteur.Ven.Ventilation_Specifique;

namespace COMETH.Moteur.Dis.Distribution_Groupe
{
    public class COMETH_Distribution_Groupe_Chaud: COMETH_Distribution_Groupe, IMoteur_Distribution_Groupe_Chaud                        
    {
        //Attributions
        COMETH_Gestion_Regulation_Chaud m_Gestion_Regulation_Chaud;
        bool m_IsConnectedToBoucheConduit;
        int m_IdBoucheConduit;
        double m_Theta_Max_Ch;

        public COMETH_Distribution_Groupe_Chaud(COMETH_Data_Distribution_Groupe_Chaud aDist_Second_Chaud, 
                                                COMETH_Data_Sortie_Distribution_Groupe aData_Sortie_Distribution)
                                              : base(aDist_Second_Chaud, aData_Sortie_Distribution) 
        { 
            // The base constructor has already run its own Copy and picked the calculation path.
            // This adds only the air-outlet connection fields.
            Copy(aDist_Second_Chaud);
            // Replaces whatever output object the base constructor stored. The Index copied there
            // went to the argument, and the new object gets only Name.
            Data_Sortie_Distribution = new COMETH_Data_Sortie_Distribution_Groupe();
            Data_Sortie_Distribution.Name = aDist_Second_Chaud.Name;
        }
        
        #region Attributions chaud
        public IMoteur_Gestion_Regulation_Groupe_Chaud Gestion_Regulation_Chaud
        {
            get => m_Gestion_Regulation_Chaud;
            // The value must be a COMETH_Gestion_Regulation_Chaud or null. Any other
            // implementation fails the cast.
            set => m_Gestion_Regulation_Chaud = (COMETH_Gestion_Regulation_Chaud)value;
        }
        public bool IsConnectedToBoucheConduit => m_IsConnectedToBoucheConduit;
        public int IdBoucheConduit
        {
            get => m_IdBoucheConduit;
            set => m_IdBoucheConduit = value;
        }
        public double Theta_Max_Ch => m_Theta_Max_Ch;
        #endregion
        void Copy(COMETH_Data_Distribution_Groupe_Chaud aDist_Second_Chaud)
        {
            m_IsConnectedToBoucheConduit = aDist_Second_Chaud.IsConnectedToBoucheConduit;
            m_IdBoucheConduit = aDist_Second_Chaud.IdBoucheConduit;
        }
        public override void Init()
        {
            // Needs Gestion_Regulation_Chaud to be set first. Example: departure 70, return 50,
            // emitter delta 10 gives max(70 − 5, 50 + 5) = 65. With departure 60, return 40 and
            // delta 20, both terms are 50.
            m_Theta_Max_Ch = Math.Max(m_Gestion_Regulation_Chaud.Theta_Dep_Dim - 0.5 * m_Gestion_Regulation_Chaud.Delta_Theta_Em_Dim,
                                      m_Gestion_Regulation_Chaud.Theta_Ret_Dim + 0.5 * m_Gestion_Regulation_Chaud.Delta_Theta_Em_Dim);
        }
        protected override void Calcul_Pertes()
        {
            // Example: departure 55 and return 45 give a mean of 50.
            m_Theta_moyen_2nd = 0.5 * (m_Gestion_Regulation_Chaud.Theta_Depart_2nd + m_Gestion_Regulation_Chaud.Theta_Retour_2nd);
            // Loss in the heated volume. With Mod_pertes 1, U 0.2, L 50, mean 50 and group air 20,
            // this is 0.2 × 50 × 30 = 300. The Max keeps it at 0 when the group air is warmer than
            // the water.
            m_Phi_Pertes_Vc_2nd = m_Gestion_Regulation_Chaud.Mod_pertes * m_Umoyen_Vc * m_Lvc * 
                                  Math.Max(0.0, m_Theta_moyen_2nd - m_Gestion_Regulation_Chaud.Groupe.Temp_air_moy);
            // Mixes outdoor and group air temperatures by b. With the default b = 1 this is the
            // outdoor temperature.
            m_Theta_Hvc_2nd = m_B2nd * Climat.Theta_ext.Valeur + (1 - m_B2nd) * m_Gestion_Regulation_Chaud.Groupe.Temp_air_moy;
            // The loss outside the heated volume is scaled by b as well. With U 0.3, L 10, b 1,
            // mean 50 and outdoor 0, it is 0.3 × 10 × 50 = 150.
            m_Phi_Pertes_Hvc_2nd = m_Gestion_Regulation_Chaud.Mod_pertes * m_Umoyen_Hvc * m_Lhvc * 
                                   m_B2nd * Math.Max(0.0, m_Theta_moyen_2nd - m_Theta_Hvc_2nd);
        }
        protected override void Calcul_Consommation_Auxiliaire()
        {
            // Example: Mod_Circ 0.5 and circulator power 100 give Waux 50. Pcirc_Vc 0.25 then
            // gives an auxiliary gain of 12.5.
            m_Waux = m_Gestion_Regulation_Chaud.Mod_Circ * m_Pcirculateur;
            m_Phi_Aux_Vc_2nd = m_Waux * m_Pcirc_Vc;
        }
        public override void Calcul_Besoin_Energie()
        {
            // Must run after Calcul_Pertes in the same step, or it adds the previous step's
            // losses.
            m_Phi_Sys_2nd = m_Gestion_Regulation_Chaud.Emetteur.Psys + m_Phi_Pertes_Vc_2nd + m_Phi_Pertes_Hvc_2nd;
        }
        protected override void Send_Pertes_Au_Groupe()
        {
            // Only the heated-volume loss and the auxiliary gain go to the group's recoverable
            // losses, and the unheated-volume loss does not. The += means several distributions
            // serving one group add up.
            m_Gestion_Regulation_Chaud.Groupe.Pertes_Recuperable.Phi_Aux_Vc_2nd += m_Phi_Aux_Vc_2nd;
            m_Gestion_Regulation_Chaud.Groupe.Pertes_Recuperable.Phi_pertes_vc_2nd += m_Phi_Pertes_Vc_2nd;
        }
        protected override void Send_Consos_Au_Groupe()
        {
            m_Gestion_Regulation_Chaud.Groupe.O_CeF_aux_ds += m_Waux;
        }
        public override void Mode_Calcul_Reseau_Hydraulique()
        {
            // The regulation's hydraulic calculation runs first, so the temperatures and
            // modulation factors read by the steps below are those of the current step.
            if (m_Gestion_Regulation_Chaud != null)
                m_Gestion_Regulation_Chaud.Calcul_Reseau_Hydraulique();
            base.Mode_Calcul_Reseau_Hydraulique();
        }
        public override void Mode_Calcul_Reseau_Fictif()
        {
            // The fictive path lets the regulation update the emitter and passes its Psys through
            // unchanged, with no losses added. The base call then zeroes the auxiliary and loss
            // values.
            m_Gestion_Regulation_Chaud.Calcul_Reseau_Fictif();
            m_Phi_Sys_2nd = m_Gestion_Regulation_Chaud.Emetteur.Psys;
            base.Mode_Calcul_Reseau_Fictif();
        }
    }

    /// <summary>
    /// MEF exports the collection under its interface. NonShared gives each import its own
    /// instance.
    /// </summary>
    [Export(typeof(IMoteur_Distribution_Groupe_Chaud_Collection))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    class COMETH_Distribution_Groupe_Chaud_Collection : COMETH_Collection_Base<IMoteur_Distribution_Groupe_Chaud>,
                                                        IMoteur_Distribution_Groupe_Chaud_Collection
    {
        public COMETH_Distribution_Groupe_Chaud_Collection() { }

        public double Theta_Max_Ch
        {
            get
            {
                // Starts from the first item's value and takes the maximum over all items,
                // including that first one again.
                double O = this[0].Theta_Max_Ch;
                foreach (IMoteur_Distribution_Groupe_Chaud x in this)
                    O = Math.Max(x.Theta_Max_Ch, O);
                return O;
            }

        }
        /// <summary>
        /// Must run after each item's heating regulation is set, because each Init reads its design
        /// temperatures.
        /// </summary>
        public void Init()
        {
            foreach (IMoteur_Distribution_Groupe_Chaud x in this)
                x.Init();
        }
        /// <summary>
        /// Both dictionaries are read with the indexer before being written with +=, so they must
        /// already hold a key for every group Index involved. Items that are neither of the two
        /// checked types are skipped.
        /// </summary>
        public void Calcul_Ratio_Repartition_Surfaciques(Dictionary<int, double> a_Rat_Surf_Gr, 
                                                         Dictionary<int, double> a_Rat_Surf_Dess_Gr, 
                                                         double a_Adess)
        {
            foreach (IMoteur_Distribution_Groupe_Chaud x in this)
            {
                // First pass for plain distributions: each adds its emitter's effective area
                // divided by a_Adess to its group's share. Two distributions on one group add up.
                if (x is COMETH_Distribution_Groupe_Chaud)
                    a_Rat_Surf_Dess_Gr[((COMETH_Gestion_Regulation_Chaud)x.Gestion_Regulation_Chaud).Groupe.Index] += 
                        ((COMETH_Gestion_Regulation_Chaud)x.Gestion_Regulation_Chaud).Emetteur.A_eff / a_Adess;
                else
                {
                    if (x is COMETH_Distribution_CTA_Chaud)
                    {
                        // Groups served by an air handling unit get a surface ratio of 1.
                        foreach (COMETH_Groupe a_Gr in ((COMETH_Gestion_Regulation_CTA_Chaud)x.Gestion_Regulation_Chaud).Groupe_Collection)
                            a_Rat_Surf_Gr[a_Gr.Index] = 1.0;
                    }
                }
            }
            foreach (IMoteur_Distribution_Groupe_Chaud Dis_Gr_Ch in this)
            {
                if (Dis_Gr_Ch is COMETH_Distribution_Groupe_Chaud)
                {

                    // Second pass: a plain distribution's group takes its area share as its
                    // surface ratio.
                    a_Rat_Surf_Gr[((COMETH_Gestion_Regulation_Chaud)Dis_Gr_Ch.Gestion_Regulation_Chaud).Groupe.Index] =
                       a_Rat_Surf_Dess_Gr[((COMETH_Gestion_Regulation_Chaud)Dis_Gr_Ch.Gestion_Regulation_Chaud).Groupe.Index];
                }
                else if (Dis_Gr_Ch is COMETH_Distribution_CTA_Chaud)
                {
                    IMoteur_Ventilation_Mecanique a_Ven_Med =
                        ((Dis_Gr_Ch.Gestion_Regulation_Chaud as COMETH_Gestion_Regulation_CTA_Chaud).Ventilation_Mecanique);

                    List<IMoteur_Ventil_Specifique_Souffle> Ven_Spe_Af_Coll = new List<IMoteur_Ventil_Specifique_Souffle>();

                    // For an air-handling distribution, a served group's share is the sum of the
                    // maximum supply flows of those supply units that both the ventilation system
                    // and the group list. Each share is then divided by the total over all served
                    // groups.
                    if (a_Ven_Med is COMETH_VMC_Double_Flux)
                    {
                        double Qv_Till_AF_CTA_Ch = 0.0;
                        foreach (COMETH_Groupe a_Gr in ((COMETH_Gestion_Regulation_CTA_Chaud)Dis_Gr_Ch.Gestion_Regulation_Chaud).Groupe_Collection)
                        {
                            Ven_Spe_Af_Coll = (a_Ven_Med as COMETH_VMC_Double_Flux).Ventil_Specifique_Soufflage_Collection;
                            foreach (IMoteur_Ventil_Specifique_Souffle VenSpe in Ven_Spe_Af_Coll)
                            {
                                if (a_Gr.Ventil_Specifique_Souffle_Collection.Contains(VenSpe))
                                {
                                    Qv_Till_AF_CTA_Ch += VenSpe.Qv_souf_max;
                                    a_Rat_Surf_Dess_Gr[a_Gr.Index] += VenSpe.Qv_souf_max;
                                }
                            }
                        }
                        // Example: groups with 300 and 100 of supply flow give a total of 400, so
                        // the shares are 0.75 and 0.25. Any value already in the dictionary is
                        // divided too.
                        foreach (COMETH_Groupe a_Gr in ((COMETH_Gestion_Regulation_CTA_Chaud)Dis_Gr_Ch.Gestion_Regulation_Chaud).Groupe_Collection)
                            a_Rat_Surf_Dess_Gr[a_Gr.Index] /= Qv_Till_AF_CTA_Ch;
                    }
                    else if ((a_Ven_Med is COMETH_Centrale_Double_Flux_DAC) || (a_Ven_Med is COMETH_Centrale_Double_Flux_DAV))
                    {
                        // Same flow-share calculation. The unit list comes from the DAC or DAV
                        // central, and each flow is read through the DAV supply type.
                        double Qv_Till_AF_CTA_Ch = 0.0;
                        foreach (COMETH_Groupe a_Gr in ((COMETH_Gestion_Regulation_CTA_Chaud)Dis_Gr_Ch.Gestion_Regulation_Chaud).Groupe_Collection)
                        {
                            if (a_Ven_Med is COMETH_Centrale_Double_Flux_DAC)
                            {
                                Ven_Spe_Af_Coll = (a_Ven_Med as COMETH_Centrale_Double_Flux_DAC).Ventil_Specifique_Soufflage_Collection;

                            }
                            else if (a_Ven_Med is COMETH_Centrale_Double_Flux_DAV)
                            {
                                Ven_Spe_Af_Coll = (a_Ven_Med as COMETH_Centrale_Double_Flux_DAV).Ventil_Specifique_Soufflage_Collection;

                            }

                            foreach (IMoteur_Ventil_Specifique_Souffle VenSpe in Ven_Spe_Af_Coll)
                            {
                                if (a_Gr.Ventil_Specifique_Souffle_Collection.Contains(VenSpe))
                                {
                                    Qv_Till_AF_CTA_Ch += (VenSpe as COMETH_Ventil_Specifique_Souffle_DAV).Qv_souf_max;
                                    a_Rat_Surf_Dess_Gr[a_Gr.Index] += (VenSpe as COMETH_Ventil_Specifique_Souffle_DAV).Qv_souf_max;
                                }
                            }
                        }
                        foreach (COMETH_Groupe a_Gr in ((COMETH_Gestion_Regulation_CTA_Chaud)Dis_Gr_Ch.Gestion_Regulation_Chaud).Groupe_Collection)
                            a_Rat_Surf_Dess_Gr[a_Gr.Index] /= Qv_Till_AF_CTA_Ch;
                    }



                }
            }
        }
        /// <summary>
        /// Resets the intergroup totals, then runs every distribution so that the values read from
        /// it belong to the current step.
        /// </summary>
        public void Run(IMoteur_Gestion_Regulation_Intergroupe_Chaud a_Ges_Reg_Dis_Intergpe)
        {
            a_Ges_Reg_Dis_Intergpe.Qnom = 0.0;  										//Initialisation Qp
            a_Ges_Reg_Dis_Intergpe.Phi_ds_req = 0.0;									//Initialisation 
            a_Ges_Reg_Dis_Intergpe.Qresid = 0.0;										//Initialisation 
            a_Ges_Reg_Dis_Intergpe.Qtot_Req = 0.0;										//Initialisation 
            a_Ges_Reg_Dis_Intergpe.Delta_Fonc = 0;										//Initialisation 
            a_Ges_Reg_Dis_Intergpe.Theta_Depart = 0.0;									//Initialisation 
            a_Ges_Reg_Dis_Intergpe.Mod_pertes = 0.0;									//Initialisation 
            foreach (IMoteur_Distribution_Groupe_Chaud Dis_Gr_Ch in this)               //Boucle pour calcul de la somme des qNom des groupes
            {
                Dis_Gr_Ch.Calcul_Reseau();								//Calcul de la gestion et régulation distribution groupe chaud
                a_Ges_Reg_Dis_Intergpe.Phi_ds_req +=
                    Dis_Gr_Ch.Phi_Sys_2nd;                                              //Calcul du besoin du système via les valeurs calculées dans calcul_reseau_gr_ch
                a_Ges_Reg_Dis_Intergpe.Qnom += 
                    Dis_Gr_Ch.Gestion_Regulation_Chaud.Qnom;                            //Calcul du Qp
                a_Ges_Reg_Dis_Intergpe.Qresid += 
                    Dis_Gr_Ch.Gestion_Regulation_Chaud.Q2nd_Resid;                      //Calcul du qresid
                if (Dis_Gr_Ch.Gestion_Regulation_Chaud.Delta_Fonc == 1) 
                    a_Ges_Reg_Dis_Intergpe.Delta_Fonc = 1;                              //Calcul du delta fonc à 1 pour un seul groupe suffit
                // Both maxima start from 0, so the results are never below 0.
                a_Ges_Reg_Dis_Intergpe.Theta_Depart = 
                    Math.Max(a_Ges_Reg_Dis_Intergpe.Theta_Depart,
                             Dis_Gr_Ch.Gestion_Regulation_Chaud.Theta_Depart_2nd);    //Calcul de température de departde la distribution de l'Inter Gr chaud
                
                a_Ges_Reg_Dis_Intergpe.Mod_pertes = 
                    Math.Max(a_Ges_Reg_Dis_Intergpe.Mod_pertes,
                             Dis_Gr_Ch.Gestion_Regulation_Chaud.Mod_pertes);            //Recherche du mod_pertes max
                a_Ges_Reg_Dis_Intergpe.Qtot_Req +=
                    Dis_Gr_Ch.Gestion_Regulation_Chaud.Qeff;                            //Calcul du debit demandé total sur l'ensemble des groupes

            }
            // The need ratios are worked out only after every distribution has run, because they
            // need the full sum of system needs.
            Calcul_Ratio_Besoins(a_Ges_Reg_Dis_Intergpe.Rat_Bes_Gr,
                                 a_Ges_Reg_Dis_Intergpe.Rat_Surf_Dess_Gr);
        }
        void Calcul_Ratio_Besoins(Dictionary<int, double> a_Rat_Bes_Gr, 
                                  Dictionary<int, double> a_Rat_Surf_Dess_Gr)
        {
            // The same sum as Phi_ds_req in Run, taken again from the items.
            double a_Phi_Ds_Req = 0.0;
            foreach (IMoteur_Distribution_Groupe_Chaud Dis_Gr_Ch in this)
                a_Phi_Ds_Req += Dis_Gr_Ch.Phi_Sys_2nd;
            // Every group ratio is set to 0 first, because plain distributions add their share
            // with +=.
            foreach (IMoteur_Distribution_Groupe_Chaud Dis_Gr_Ch in this)
            {
                if (Dis_Gr_Ch is COMETH_Distribution_Groupe_Chaud)
                    a_Rat_Bes_Gr[((COMETH_Gestion_Regulation_Chaud)Dis_Gr_Ch.Gestion_Regulation_Chaud).Groupe.Index] = 0;
                else
                {
                    if (Dis_Gr_Ch is COMETH_Distribution_CTA_Chaud)
                        foreach (COMETH_Groupe a_Gr in ((COMETH_Gestion_Regulation_CTA_Chaud)Dis_Gr_Ch.Gestion_Regulation_Chaud).Groupe_Collection)
                            a_Rat_Bes_Gr[a_Gr.Index] = 0;
                }
            }
            // Example: plain distributions needing 3 and 1 with no other need give 0.75 and 0.25.
            // Air-handling groups copy the ratios held by their own regulation.
            if (a_Phi_Ds_Req > 0)
            {
                // le rapport des besoins de chaud qui est identique au rapport des surfaces * efficacités nominales des dessertes
                foreach (IMoteur_Distribution_Groupe_Chaud Dis_Gr_Ch in this)
                {
                    if (Dis_Gr_Ch is COMETH_Distribution_Groupe_Chaud)
                        a_Rat_Bes_Gr[((COMETH_Gestion_Regulation_Chaud)Dis_Gr_Ch.Gestion_Regulation_Chaud).Groupe.Index] += Dis_Gr_Ch.Phi_Sys_2nd / a_Phi_Ds_Req;
                    else
                    {
                        if (Dis_Gr_Ch is COMETH_Distribution_CTA_Chaud)
                            foreach (COMETH_Groupe a_Gr in ((COMETH_Gestion_Regulation_CTA_Chaud)Dis_Gr_Ch.Gestion_Regulation_Chaud).Groupe_Collection)
                                a_Rat_Bes_Gr[a_Gr.Index] =
                                    ((COMETH_Gestion_Regulation_CTA_Chaud)Dis_Gr_Ch.Gestion_Regulation_Chaud).Rat_Bes_Gr[a_Gr.Index];
                    }
                }
            }
            else
            {
                // With no need at all this step, the ratios fall back to the surface or flow
                // shares from Calcul_Ratio_Repartition_Surfaciques.
                foreach (IMoteur_Distribution_Groupe_Chaud Dis_Gr_Ch in this)
                {
                    if (Dis_Gr_Ch is COMETH_Distribution_Groupe_Chaud)
                        a_Rat_Bes_Gr[((COMETH_Gestion_Regulation_Chaud)Dis_Gr_Ch.Gestion_Regulation_Chaud).Groupe.Index] =
                            a_Rat_Surf_Dess_Gr[((COMETH_Gestion_Regulation_Chaud)Dis_Gr_Ch.Gestion_Regulation_Chaud).Groupe.Index];
                    else
                    {
                        if (Dis_Gr_Ch is COMETH_Distribution_CTA_Chaud)
                            foreach (COMETH_Groupe a_Gr in ((COMETH_Gestion_Regulation_CTA_Chaud)Dis_Gr_Ch.Gestion_Regulation_Chaud).Groupe_Collection)
                                a_Rat_Bes_Gr[a_Gr.Index] = a_Rat_Surf_Dess_Gr[a_Gr.Index];
                    }
                }
            }
        }
    }
}
