/*
 * Aggregates the chilled-water distributions that feed one intergroup network, holding both
 * per-group distributions and air-handling-unit (CTA) distributions in one list and telling them
 * apart by runtime type. Init forwards to each member. Calcul_Ratio_Repartition_Surfaciques fills
 * per-group weighting dictionaries keyed by group index, from emitter areas or from supply
 * airflows. Run first resets the intergroup regulation's aggregates, then recalculates each member
 * and folds its flows, demand, departure temperature and loss modulation into them. It then ends
 * by splitting demand across groups in Calcul_Ratio_Besoins, which falls back to the surface
 * ratios when there is no negative total demand.
 */
using RE2020.Extensions;
using RE2020.Extensions.Distribution_Groupe;
using RE2020.Extensions.Distribution_Groupe_Froid;
using RE2020.Extensions.Distribution_Intergroupe;
using COMETH.Moteur;
using COMETH.Moteur.Bat.Groupe;
using COMETH.Moteur.Dis.Distribution_CTA;
using COMETH.Moteur.Dis.Gestion_Regulation_Distribution_CTA;
using COMETH.Moteur.Dis.Gestion_Regulation_Distribution_Groupe;
using COMETH.Moteur.Ven.Ventilation_Mecanique;
using COMETH.Moteur.Ven.Ventilation_Specifique;
using System;
using System.Collections.Generic;

namespace COMETH.Moteur.Dis.Distribution_Groupe
{
    internal class COMETH_Distribution_Groupe_Froid_Collection : COMETH_Collection_Base<IMoteur_Distribution_Groupe_Froid>, IMoteur_Distribution_Groupe_Froid_Collection
    {
        public COMETH_Distribution_Groupe_Froid_Collection() { }
        #region Propriétés / Accesseurs Publics
        public double Theta_Min_Fr
        {
            get
            {
                // Despite the variable name, the loop uses Math.Max, so the result is the highest
                // Theta_Min_Fr among members. For example, members at 9.5 and 11 give 11.
                double Min = this[0].Theta_Min_Fr;
                foreach (IMoteur_Distribution_Groupe_Froid lDist_Second_Froid in this)
                    Min = Math.Max(lDist_Second_Froid.Theta_Min_Fr, Min);
                return Min;
            }
        }
        #endregion
        #region Méthodes Publiques
        public void Init()
        {
            foreach (IMoteur_Distribution_Groupe_Froid lDist_Second_Froid in this)
                lDist_Second_Froid.Init();
        }
        /// <summary>
        /// Works in two passes. The first pass adds each group distribution's effective emitter
        /// area divided by a_Adess into a_Rat_Surf_Dess_Gr, and sets a_Rat_Surf_Gr to 1 for every
        /// group a CTA serves. The second pass copies the area ratio into a_Rat_Surf_Gr for group
        /// distributions, and for CTA distributions rewrites a_Rat_Surf_Dess_Gr as supply-airflow
        /// shares. Both dictionaries must already contain every group index, because += on a
        /// missing key throws KeyNotFoundException.
        /// </summary>
        public void Calcul_Ratio_Repartition_Surfaciques(Dictionary<int, double> a_Rat_Surf_Gr, Dictionary<int, double> a_Rat_Surf_Dess_Gr, double a_Adess)
        {
            foreach (IMoteur_Distribution_Groupe_Froid lDist_Second_Froid in this)
            {
                if (lDist_Second_Froid is COMETH_Distribution_Groupe_Froid)
                    a_Rat_Surf_Dess_Gr[((COMETH_Gestion_Regulation_Groupe_Froid)lDist_Second_Froid.Gestion_Regulation_Froid).Groupe.Index] += ((COMETH_Gestion_Regulation_Groupe_Froid)lDist_Second_Froid.Gestion_Regulation_Froid).Emetteur.A_eff / a_Adess;
                else if (lDist_Second_Froid is COMETH_Distribution_CTA_Froid)
                    foreach (COMETH_Groupe lGrp in ((COMETH_Gestion_Regulation_CTA_Froid)lDist_Second_Froid.Gestion_Regulation_Froid).Groupe_Collection)
                        a_Rat_Surf_Gr[lGrp.Index] = 1;
            }
            foreach (IMoteur_Distribution_Groupe_Froid lDist_Second_Froid in this)
            {
                if (lDist_Second_Froid is COMETH_Distribution_Groupe_Froid)
                {
                    a_Rat_Surf_Gr[((COMETH_Gestion_Regulation_Groupe_Froid)lDist_Second_Froid.Gestion_Regulation_Froid).Groupe.Index] = a_Rat_Surf_Dess_Gr[((COMETH_Gestion_Regulation_Groupe_Froid)lDist_Second_Froid.Gestion_Regulation_Froid).Groupe.Index];
                }
                else if (lDist_Second_Froid is COMETH_Distribution_CTA_Froid)
                {
                    // Only double-flow VMC and DAC/DAV central units are handled. For any other
                    // ventilation type, a_Rat_Surf_Dess_Gr is left as the first pass left it.
                    IMoteur_Ventilation_Mecanique lVMC = ((COMETH_Gestion_Regulation_CTA_Froid)lDist_Second_Froid.Gestion_Regulation_Froid).Ventilation_Mecanique;
                    List<IMoteur_Ventil_Specifique_Souffle> lCollecVentilSpe = new List<IMoteur_Ventil_Specifique_Souffle>();
                    if (lVMC is COMETH_VMC_Double_Flux)
                    {
                        // Sums the maximum supply flow of each specific supply ventilation that
                        // belongs to the group, both per group and in total. The division below
                        // then makes the shares of this CTA's groups sum to 1. For example, 300
                        // and 100 give 0.75 and 0.25. A total of 0 yields NaN, or infinity if a
                        // group already held a nonzero value.
                        double Qv_souff_tot = 0;
                        foreach (COMETH_Groupe lGrp in ((COMETH_Gestion_Regulation_CTA_Froid)lDist_Second_Froid.Gestion_Regulation_Froid).Groupe_Collection)
                        {
                            lCollecVentilSpe = ((COMETH_VMC_Double_Flux)lVMC).Ventil_Specifique_Soufflage_Collection;
                            foreach (IMoteur_Ventil_Specifique_Souffle lVS in lCollecVentilSpe)
                            {
                                if (lGrp.Ventil_Specifique_Souffle_Collection.Contains(lVS))
                                {
                                    Qv_souff_tot += lVS.Qv_souf_max;
                                    // Adds to whatever the first pass left at this index rather
                                    // than starting from zero.
                                    a_Rat_Surf_Dess_Gr[lGrp.Index] += lVS.Qv_souf_max;
                                }
                            }
                        }
                        foreach (COMETH_Groupe lGrp in ((COMETH_Gestion_Regulation_CTA_Froid)lDist_Second_Froid.Gestion_Regulation_Froid).Groupe_Collection)
                            a_Rat_Surf_Dess_Gr[lGrp.Index] = a_Rat_Surf_Dess_Gr[lGrp.Index] / Qv_souff_tot;
                    }
                    else if (lVMC is COMETH_Centrale_Double_Flux_DAC || lVMC is COMETH_Centrale_Double_Flux_DAV)
                    {
                        double Qv_souff_tot = 0;
                        foreach (COMETH_Groupe lGrp in ((COMETH_Gestion_Regulation_CTA_Froid)lDist_Second_Froid.Gestion_Regulation_Froid).Groupe_Collection)
                        {
                            if (lVMC is COMETH_Centrale_Double_Flux_DAC)
                                lCollecVentilSpe = ((COMETH_Centrale_Double_Flux_DAC)lVMC).Ventil_Specifique_Soufflage_Collection;
                            else if (lVMC is COMETH_Centrale_Double_Flux_DAV)
                                lCollecVentilSpe = ((COMETH_Centrale_Double_Flux_DAV)lVMC).Ventil_Specifique_Soufflage_Collection;

                            foreach (IMoteur_Ventil_Specifique_Souffle lVS in lCollecVentilSpe)
                            {
                                if (lGrp.Ventil_Specifique_Souffle_Collection.Contains(lVS))
                                {
                                    // Every item in a DAC or DAV supply collection that matches a
                                    // group must be a COMETH_Ventil_Specifique_Souffle_DAV, or the
                                    // cast throws InvalidCastException.
                                    Qv_souff_tot += ((COMETH_Ventil_Specifique_Souffle_DAV)lVS).Qv_souf_max;
                                    a_Rat_Surf_Dess_Gr[lGrp.Index] += ((COMETH_Ventil_Specifique_Souffle_DAV)lVS).Qv_souf_max;
                                }
                            }
                        }
                        foreach (COMETH_Groupe lGrp in ((COMETH_Gestion_Regulation_CTA_Froid)lDist_Second_Froid.Gestion_Regulation_Froid).Groupe_Collection)
                            a_Rat_Surf_Dess_Gr[lGrp.Index] = a_Rat_Surf_Dess_Gr[lGrp.Index] / Qv_souff_tot;
                    }
                }
            }
        }
        public void Run(IMoteur_Gestion_Regulation_Intergroupe a_Ges_Reg_Dis_Intergpe)
        {
            // The aggregates are reset before summing, because the loop below accumulates into
            // them.
            a_Ges_Reg_Dis_Intergpe.Qnom = 0;
            a_Ges_Reg_Dis_Intergpe.Phi_ds_req = 0;
            a_Ges_Reg_Dis_Intergpe.Qresid = 0;
            a_Ges_Reg_Dis_Intergpe.Qtot_Req = 0;
            a_Ges_Reg_Dis_Intergpe.Delta_Fonc = 0;
            // 30 acts as the starting ceiling for the minimum departure temperature, so with no
            // members it stays at 30.
            a_Ges_Reg_Dis_Intergpe.Theta_Depart = 30;
            a_Ges_Reg_Dis_Intergpe.Mod_pertes = 0;
            foreach (IMoteur_Distribution_Groupe_Froid lDist_Second_Froid in this)
            {
                // Recalculates the member first, so the values read below belong to this time
                // step.
                lDist_Second_Froid.Calcul_Reseau();
                a_Ges_Reg_Dis_Intergpe.Phi_ds_req += lDist_Second_Froid.Phi_Sys_2nd;
                a_Ges_Reg_Dis_Intergpe.Qnom += lDist_Second_Froid.Gestion_Regulation_Froid.Qnom;
                a_Ges_Reg_Dis_Intergpe.Qresid += lDist_Second_Froid.Gestion_Regulation_Froid.Q2nd_Resid;
                // Delta_Fonc becomes 1 as soon as any member is operating.
                if (lDist_Second_Froid.Gestion_Regulation_Froid.Delta_Fonc == 1)
                    a_Ges_Reg_Dis_Intergpe.Delta_Fonc = 1;
                a_Ges_Reg_Dis_Intergpe.Theta_Depart = Math.Min(a_Ges_Reg_Dis_Intergpe.Theta_Depart, lDist_Second_Froid.Gestion_Regulation_Froid.Theta_Depart_2nd);
                // The intergroup loss modulation takes the largest member value, while the
                // departure temperature above takes the coldest.
                a_Ges_Reg_Dis_Intergpe.Mod_pertes = Math.Max(a_Ges_Reg_Dis_Intergpe.Mod_pertes, lDist_Second_Froid.Gestion_Regulation_Froid.Mod_pertes);
                a_Ges_Reg_Dis_Intergpe.Qtot_Req += lDist_Second_Froid.Gestion_Regulation_Froid.Qeff;
            }
            // Uses Phi_Sys_2nd values just refreshed by the loop, so it must run after it.
            Calcul_Ratio_Besoins(a_Ges_Reg_Dis_Intergpe.Rat_Bes_Gr, a_Ges_Reg_Dis_Intergpe.Rat_Surf_Dess_Gr);
        }
        #endregion

        #region Méthodes Privées
        /// <summary>
        /// First zeroes the ratio of every served group. If the summed system power is negative,
        /// each group distribution gets its share Phi_Sys_2nd / Phi_Tot. For example, −3 and −1
        /// give 0.75 and 0.25. CTA groups copy the ratio held by their CTA regulation. Otherwise,
        /// when there is no net negative demand, every group falls back to its surface ratio from
        /// a_Rat_Surf_Dess_Gr.
        /// </summary>
        void Calcul_Ratio_Besoins(Dictionary<int, double> a_Rat_Bes_Gr, Dictionary<int, double> a_Rat_Surf_Dess_Gr)
        {
            double Phi_Tot = 0;
            foreach (IMoteur_Distribution_Groupe_Froid lDist_Second_Froid in this)
                Phi_Tot += lDist_Second_Froid.Phi_Sys_2nd;

            foreach (IMoteur_Distribution_Groupe_Froid lDist_Second_Froid in this)
            {
                if (lDist_Second_Froid is COMETH_Distribution_Groupe_Froid)
                    a_Rat_Bes_Gr[((COMETH_Gestion_Regulation_Groupe_Froid)lDist_Second_Froid.Gestion_Regulation_Froid).Groupe.Index] = 0;
                else if (lDist_Second_Froid is COMETH_Distribution_CTA_Froid)
                {
                    foreach (COMETH_Groupe lGrp in ((COMETH_Gestion_Regulation_CTA_Froid)lDist_Second_Froid.Gestion_Regulation_Froid).Groupe_Collection)
                    {
                        a_Rat_Bes_Gr[lGrp.Index] = 0;
                    }
                }
            }
            if (Phi_Tot < 0)
            {
                foreach (IMoteur_Distribution_Groupe_Froid lDist_Second_Froid in this)
                {
                    if (lDist_Second_Froid is COMETH_Distribution_Groupe_Froid)
                        a_Rat_Bes_Gr[((COMETH_Gestion_Regulation_Groupe_Froid)lDist_Second_Froid.Gestion_Regulation_Froid).Groupe.Index] += lDist_Second_Froid.Phi_Sys_2nd / Phi_Tot;
                    else if (lDist_Second_Froid is COMETH_Distribution_CTA_Froid)
                    {
                        foreach (COMETH_Groupe lGrp in ((COMETH_Gestion_Regulation_CTA_Froid)lDist_Second_Froid.Gestion_Regulation_Froid).Groupe_Collection)
                        {
                            a_Rat_Bes_Gr[lGrp.Index] = ((COMETH_Gestion_Regulation_CTA_Froid)lDist_Second_Froid.Gestion_Regulation_Froid).Rat_Bes_Gr[lGrp.Index];
                        }
                    }
                }
            }
            else
            {
                foreach (IMoteur_Distribution_Groupe_Froid lDist_Second_Froid in this)
                {
                    if (lDist_Second_Froid is COMETH_Distribution_Groupe_Froid)
                        a_Rat_Bes_Gr[((COMETH_Gestion_Regulation_Groupe_Froid)lDist_Second_Froid.Gestion_Regulation_Froid).Groupe.Index] = a_Rat_Surf_Dess_Gr[((COMETH_Gestion_Regulation_Groupe_Froid)lDist_Second_Froid.Gestion_Regulation_Froid).Groupe.Index];
                    else if (lDist_Second_Froid is COMETH_Distribution_CTA_Froid)
                    {
                        foreach (COMETH_Groupe lGrp in ((COMETH_Gestion_Regulation_CTA_Froid)lDist_Second_Froid.Gestion_Regulation_Froid).Groupe_Collection)
                        {
                            a_Rat_Bes_Gr[lGrp.Index] = a_Rat_Surf_Dess_Gr[lGrp.Index];
                        }
                    }

                }
            }
        }
        #endregion
    }
}
