/*
 * Computes the hourly state of a primary heating loop that feeds a collection of secondary
 * distributions, which are either group or air-handling connections. Transfert_Data first builds
 * one secondary engine and one output record per input entry. Init then picks one of two
 * downstream-air-temperature methods from the first secondary's connection kind, and
 * Calcul_Reseau_Fictif runs that method after the base calculation. The return-water temperature
 * mixes each secondary's return with any residual primary flow, which comes back at departure
 * temperature. The methods share the secondary collection and the base fields m_Theta_air_aval_eq,
 * m_Qeff, m_Qresid and m_Qtot_Req.
 */
using System;
using System.Linq;
using COMETH.Moteur.Projet;
using COMETH.Data.Entree.Dis.Data_Gestion_Regulation_Distribution_Intergroupe;
using COMETH.Data.Sortie.Dis.Data_Gestion_Regulation_Distribution_Intergroupe;
using COMETH.Data.Sortie.Dis.Data_Distribution;
using COMETH.Moteur.Dis.Distribution_Intergroupe.Gestion_Regulation_Intergroupe;
using COMETH.Moteur.Bat.Groupe;
using RE2020.Extensions.Distribution_Groupe_Chaud;
using COMETH.Moteur.Dis.Distribution_Groupe;
using COMETH.Data.Entree.Dis.Data_Distribution_Groupe;
using COMETH.Moteur.Dis.Gestion_Regulation_Distribution_Groupe;
using RE2020.Extensions;
using RE2020.Extensions.Enums;
using RE2020.Extensions.Distribution_Intergroupe_Chaud;
using COMETH.Moteur.Dis.Distribution_CTA;
using COMETH.Moteur.Dis.Gestion_Regulation_Distribution_CTA;

namespace COMETH.Moteur.Dis.Gestion_Regulation_Distribution_Intergroupe
{
    internal class COMETH_Gestion_Regulation_Intergroupe_Chaud : COMETH_Gestion_Regulation_Intergroupe ,IMoteur_Gestion_Regulation_Intergroupe_Chaud
    {
        /// <summary>
        /// Température max de l'eau tous seconadaire confondus
        /// </summary>
        private double m_Theta_Max_Ch;
        /// <summary>
        /// Secondaries fed by this loop. Transfert_Data fills it, and Init, the return-temperature
        /// mix and both air-equivalent methods read it.
        /// </summary>
        private IMoteur_Distribution_Groupe_Chaud_Collection m_Dist_Second_Chaud_Collection;

        public COMETH_Gestion_Regulation_Intergroupe_Chaud(COMETH_Data_Gestion_Regulation_Intergroupe_Chaud aGes_Reg_Primaire_Chaud, COMETH_Data_Sortie_Gestion_Regulation_Distribution_Intergroupe aData_Sortie_Gestion_Regulation_Distribution_Intergroupe)
            : base(aGes_Reg_Primaire_Chaud, aData_Sortie_Gestion_Regulation_Distribution_Intergroupe)
        {
            // Only this constructor copies type, function and circulator management from the input
            // data; the other constructor sets only the function, to heating.
            Copy(aGes_Reg_Primaire_Chaud);

            m_Dist_Second_Chaud_Collection = new COMETH_Distribution_Groupe_Chaud_Collection();
        }

        public COMETH_Gestion_Regulation_Intergroupe_Chaud(RT_Type_2nd aType_Reseau_Distribution, COMETH_Data_Sortie_Gestion_Regulation_Distribution_Intergroupe aData_Sortie_Gestion_Regulation_Distribution_Intergroupe)
            : base(aType_Reseau_Distribution, aData_Sortie_Gestion_Regulation_Distribution_Intergroupe)
        {
            m_Fonction_Prim = E_Fonction_Prim.Chauffage;
            m_Dist_Second_Chaud_Collection = new COMETH_Distribution_Groupe_Chaud_Collection();
        }

        #region "Propriétés"

        public double Theta_Max_Ch
        {
            get { return m_Theta_Max_Ch; }
            set { m_Theta_Max_Ch = value; }
        }

        public IMoteur_Distribution_Groupe_Chaud_Collection Dist_Second_Chaud_Collection
        {
            get { return m_Dist_Second_Chaud_Collection; }
            set { m_Dist_Second_Chaud_Collection = value; }
        }
        #endregion

        /// <summary>
        /// Chooses the delegate that Calcul_Reseau_Fictif runs. It reads entry 0, so the collection
        /// must already be filled, and the first secondary's connection kind decides the method for
        /// all of them.
        /// </summary>
        public override void Init()
        {
            base.Init();

            if (m_Dist_Second_Chaud_Collection[0].IsConnectedToBoucheConduit == true)
                Calcul_Theta_Air_Equivalent = Calcul_Theta_Air_Equivalent_Batteries;
            else
                Calcul_Theta_Air_Equivalent = Calcul_Theta_Air_Equivalent_Emetteurs;
        }

        private void Copy(COMETH_Data_Gestion_Regulation_Intergroupe_Chaud aGes_Reg_Primaire_Chaud)
        {
            m_Type_Prim = aGes_Reg_Primaire_Chaud.Type_Prim;
            m_Fonction_Prim = aGes_Reg_Primaire_Chaud.Fonction_Prim;
            m_Gest_Circ_Prim = aGes_Reg_Primaire_Chaud.Gest_Circ_Prim;
        }

        /// <summary>
        /// Appends one output record and one engine per input entry, so both collections follow the
        /// input order. An entry that is not a COMETH_Data_Distribution_Groupe_Chaud reaches the
        /// constructors as null through the as cast.
        /// </summary>
        public void Transfert_Data(ICOMETH_Data_Gestion_Regulation_Intergroupe_Chaud aGes_Reg_Primaire_Chaud)
        {
            var aDist_Sec_Chaud_iterator = aGes_Reg_Primaire_Chaud.IDist_Second_Chaud_iterator;

            while (aDist_Sec_Chaud_iterator.MoveNext())
            {
                COMETH_Data_Sortie_Distribution_Groupe Data_Sortie_Dis_Groupe = null;

                Data_Sortie_Dis_Groupe = new COMETH_Data_Sortie_Distribution_Groupe();
                m_Data_Sortie_Gestion_Regulation_Distribution_Intergroupe.Data_Sortie_Distribution_Collection.Add(Data_Sortie_Dis_Groupe);
                COMETH_Distribution_Groupe_Chaud DistributionGroupeChaud = new COMETH_Distribution_Groupe_Chaud(
                aDist_Sec_Chaud_iterator.Current as COMETH_Data_Distribution_Groupe_Chaud,
                Data_Sortie_Dis_Groupe);

                // The regulation engine comes from the same input entry's own regulation data and
                // is attached before the engine joins the collection.
                DistributionGroupeChaud.Gestion_Regulation_Chaud = new COMETH_Gestion_Regulation_Chaud(
                (aDist_Sec_Chaud_iterator.Current as COMETH_Data_Distribution_Groupe_Chaud).Gestion_Regulation_Chaud);

                m_Dist_Second_Chaud_Collection.Add(DistributionGroupeChaud);
            }
        }

        /// <summary>
        /// When m_Delta_Fonc is positive, the effective flow is the larger of the requested and
        /// residual flows: requested 5 and residual 6 give 6.
        /// </summary>
        private void Caracterisation_Horaire_En_Fonction_Mode_Gestion()
        {
            if (m_Delta_Fonc > 0)
                m_Qeff = Math.Max(m_Qtot_Req, m_Qresid);
            else // Délestage
            {
                m_Theta_Depart = 20;
                m_Mod_pertes = 0;
                m_Qtot_Req = 0;
                m_Qeff = 0;
            }
        }

        /// <summary>
        /// Each secondary's Theta_Retour_2nd is weighted by its Qeff, the residual flow above the
        /// request is added at departure temperature, and the sum is divided by m_Qeff. Example:
        /// Qeff 2 at 40 and Qeff 3 at 50 give 230; with m_Qtot_Req 5, m_Qresid 6 and departure 70,
        /// the residual adds 70, and 300 / 6 gives 50.
        /// </summary>
        protected override void Calcul_Temperature_Retour()
        {
            if (m_Delta_Fonc == 0)
                m_Theta_Retour = m_Theta_Depart;
            else
            {
                // Calcul temperature retour prclaire
                double aSum_Prod_Qeff_Theta = 0;
                foreach (IMoteur_Distribution_Groupe_Chaud _IDist_Groupe_Sec in m_Dist_Second_Chaud_Collection)
                    aSum_Prod_Qeff_Theta = aSum_Prod_Qeff_Theta + _IDist_Groupe_Sec.Gestion_Regulation_Chaud.Qeff * _IDist_Groupe_Sec.Gestion_Regulation_Chaud.Theta_Retour_2nd;

                // Math.Max clamps the residual term at zero, so when the request exceeds the
                // residual only the secondaries' returns count.
                m_Theta_Retour = (aSum_Prod_Qeff_Theta + Math.Max(0, m_Qresid - m_Qtot_Req) * m_Theta_Depart) / m_Qeff;
            }
        }

        public override void Calcul_Reseau_Hydraulique()
        {
            base.Calcul_Reseau_Hydraulique();
        }

        public override void Calcul_Reseau_Fictif()
        {
            base.Calcul_Reseau_Fictif();

            // Theta_Max_Ch restarts at 0 on each call, after the base calculation.
            m_Theta_Max_Ch = 0;

            // Runs the method chosen in Init, so Init must have run first.
            Calcul_Theta_Air_Equivalent.Invoke();
        }

        /// <summary>
        /// Calcul de température d'eau amont équivalent
        /// </summary>
        private void Calcul_Theta_Air_Equivalent_Batteries()
        {
            // Totals Qmaj over the ventilation units whose Index matches each secondary's
            // IdBoucheConduit. That total decides between a Qmaj-weighted mean of Taj and a
            // surface-ratio sum of group air temperatures. Both branches add onto the current
            // m_Theta_air_aval_eq rather than assigning it.
            double aQmaj_Soufle_Total = 0;

            foreach (IMoteur_Distribution_Groupe_Chaud _IMoteur_Dist_Groupe in m_Dist_Second_Chaud_Collection)
            {
                foreach (IMoteur_Ventil_Specifique_Souffle _IMoteur_Ventil_Spe in (_IMoteur_Dist_Groupe.Gestion_Regulation_Chaud as COMETH_Gestion_Regulation_Chaud).Groupe.Ventil_Specifique_Souffle_Collection)
                {
                    if (_IMoteur_Ventil_Spe.Index == (_IMoteur_Dist_Groupe as COMETH_Distribution_Groupe_Chaud).IdBoucheConduit)
                        aQmaj_Soufle_Total +=_IMoteur_Ventil_Spe.Echange_Air.Qmaj;
                }
            }

            if(aQmaj_Soufle_Total == 0) // Moyenne arithmétique
            {
                if (m_Dist_Second_Chaud_Collection.Count > 0)
                {
                    // The first secondary's group is added before the loop and seeds aGroupeIndex,
                    // so the loop skips it on its first pass.
                    double aGroupeIndex = ((m_Dist_Second_Chaud_Collection[0] as IMoteur_Distribution_Groupe_Chaud).Gestion_Regulation_Chaud as COMETH_Gestion_Regulation_Chaud).Groupe.Index;

                    m_Theta_air_aval_eq = m_Theta_air_aval_eq + m_Rat_Surf_Gr[((m_Dist_Second_Chaud_Collection[0] as IMoteur_Distribution_Groupe_Chaud).Gestion_Regulation_Chaud as COMETH_Gestion_Regulation_Chaud).Groupe.Index] * ((m_Dist_Second_Chaud_Collection[0] as IMoteur_Distribution_Groupe_Chaud).Gestion_Regulation_Chaud as COMETH_Gestion_Regulation_Chaud).Groupe.Temp_air;

                    foreach (IMoteur_Distribution_Groupe_Chaud _IMoteur_Dist_Groupe in m_Dist_Second_Chaud_Collection)
                    {
                        // A group shared by consecutive secondaries is counted once: groups 1, 1,
                        // 2 add the terms for group 1 and group 2.
                        if ((aGroupeIndex != ((_IMoteur_Dist_Groupe as IMoteur_Distribution_Groupe_Chaud).Gestion_Regulation_Chaud as COMETH_Gestion_Regulation_Chaud).Groupe.Index))
                                m_Theta_air_aval_eq = m_Theta_air_aval_eq + m_Rat_Surf_Gr[((_IMoteur_Dist_Groupe as IMoteur_Distribution_Groupe_Chaud).Gestion_Regulation_Chaud as COMETH_Gestion_Regulation_Chaud).Groupe.Index] * ((_IMoteur_Dist_Groupe as IMoteur_Distribution_Groupe_Chaud).Gestion_Regulation_Chaud as COMETH_Gestion_Regulation_Chaud).Groupe.Temp_air;

                        // aGroupeIndex holds only the previous secondary's group.
                        aGroupeIndex = ((_IMoteur_Dist_Groupe as IMoteur_Distribution_Groupe_Chaud).Gestion_Regulation_Chaud as COMETH_Gestion_Regulation_Chaud).Groupe.Index;
                    }
                }
            }
            else
            {
                foreach (IMoteur_Distribution_Groupe_Chaud _IMoteur_Dist_Groupe in m_Dist_Second_Chaud_Collection)
                {
                    foreach (IMoteur_Ventil_Specifique_Souffle _IMoteur_Ventil_Spe in (_IMoteur_Dist_Groupe.Gestion_Regulation_Chaud as COMETH_Gestion_Regulation_Chaud).Groupe.Ventil_Specifique_Souffle_Collection)
                    {
                        if (_IMoteur_Ventil_Spe.Index == (_IMoteur_Dist_Groupe as COMETH_Distribution_Groupe_Chaud).IdBoucheConduit)
                            m_Theta_air_aval_eq += _IMoteur_Ventil_Spe.Echange_Air.Qmaj * _IMoteur_Ventil_Spe.Echange_Air.Taj;
                    }
                }

                // Example: Qmaj 100 at Taj 30 and Qmaj 300 at Taj 40 give 15000 / 400 = 37.5. This
                // branch runs only with a nonzero total.
                m_Theta_air_aval_eq = m_Theta_air_aval_eq/ aQmaj_Soufle_Total;
            }
        }

        /// <summary>
        /// Calcul de température d'eau amont équivalent groupe + CTA
        /// </summary>
        private void Calcul_Theta_Air_Equivalent_Emetteurs()
        {
            // Adds m_Rat_Surf_Gr times an air temperature onto the current m_Theta_air_aval_eq.
            // Group connections use their group's Temp_air; air-handling connections use the
            // unit's T_melange.
            int? aGroupe = null;

            foreach (IMoteur_Distribution_Groupe_Chaud _IMoteur_Dist_Groupe in m_Dist_Second_Chaud_Collection)
            {
                if (_IMoteur_Dist_Groupe is COMETH_Distribution_Groupe_Chaud) // Connexion groupe
                {
                    if (aGroupe == null)
                        m_Theta_air_aval_eq = m_Theta_air_aval_eq + m_Rat_Surf_Gr[(_IMoteur_Dist_Groupe.Gestion_Regulation_Chaud as COMETH_Gestion_Regulation_Chaud).Groupe.Index] * (_IMoteur_Dist_Groupe.Gestion_Regulation_Chaud as COMETH_Gestion_Regulation_Chaud).Groupe.Temp_air;
                    else
                    {
                        if(aGroupe != (_IMoteur_Dist_Groupe.Gestion_Regulation_Chaud as COMETH_Gestion_Regulation_Chaud).Groupe.Index)                            
                            m_Theta_air_aval_eq = m_Theta_air_aval_eq + m_Rat_Surf_Gr[(_IMoteur_Dist_Groupe.Gestion_Regulation_Chaud as COMETH_Gestion_Regulation_Chaud).Groupe.Index] * (_IMoteur_Dist_Groupe.Gestion_Regulation_Chaud as COMETH_Gestion_Regulation_Chaud).Groupe.Temp_air;
                    }
                    
                    // Only group connections update aGroupe, so an air-handling entry between two
                    // secondaries of the same group does not break the one-count rule.
                    aGroupe = (_IMoteur_Dist_Groupe.Gestion_Regulation_Chaud as COMETH_Gestion_Regulation_Chaud).Groupe.Index;
                }
                else if (_IMoteur_Dist_Groupe is COMETH_Distribution_CTA_Chaud) // COnnexion CTA
                {
                    // An air-handling connection adds a term for every group it serves, each
                    // weighted by that group's surface ratio.
                    foreach (COMETH_Groupe groupe in (_IMoteur_Dist_Groupe.Gestion_Regulation_Chaud as COMETH_Gestion_Regulation_CTA_Chaud).Groupe_Collection)
                    {
                        m_Theta_air_aval_eq = m_Theta_air_aval_eq + m_Rat_Surf_Gr[groupe.Index] * (_IMoteur_Dist_Groupe.Gestion_Regulation_Chaud as COMETH_Gestion_Regulation_CTA_Chaud).Ventilation_Mecanique.T_melange;
                    }
                }
            }
        }
    }    
}
