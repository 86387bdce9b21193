/*
 * Computes the hourly state of a primary cooling loop feeding secondary group or air-handling
 * distributions, in the same way as the heating loop. Transfert_Data builds the secondary engines
 * and passes the project instance to each of them. Init picks one of two
 * downstream-air-temperature methods from the first secondary's connection, and
 * Calcul_Reseau_Fictif runs it after the base calculation. Irelance reports whether any secondary
 * requests it, and Calcul_Temperature_Retour mixes the secondaries' return temperatures.
 */
using System;
using System.Linq;
using COMETH.Moteur.Projet;
using COMETH.Data.Entree.Dis.Data_Gestion_Regulation_Distribution_Intergroupe;
using COMETH.Data.Sortie.Dis.Data_Gestion_Regulation_Distribution_Intergroupe;
using COMETH.Moteur.Dis.Distribution_Intergroupe.Gestion_Regulation_Intergroupe;
using COMETH.Moteur.Bat.Groupe;
using RE2020.Extensions.Distribution_Groupe_Froid;
using COMETH.Moteur.Dis.Distribution_Groupe;
using COMETH.Data.Entree.Dis.Data_Distribution_Groupe;
using COMETH.Data.Sortie.Dis.Data_Distribution;
using COMETH.Moteur.Dis.Gestion_Regulation_Distribution_Groupe;
using COMETH.Moteur.Dis.Distribution_CTA;
using COMETH.Moteur.Dis.Gestion_Regulation_Distribution_CTA;
using RE2020.Extensions;
using RE2020.Extensions.Enums;

namespace COMETH.Moteur.Dis.Gestion_Regulation_Distribution_Intergroupe
{
    internal class COMETH_Gestion_Regulation_Intergroupe_Froid : COMETH_Gestion_Regulation_Intergroupe
    {
        /// <summary>
        /// Température min de l'eau tous seconadaire confondus
        /// </summary>
        private double m_Theta_Min_Fr;
        /// <summary>
        /// Accès instance du projet
        /// </summary>
        private COMETH_Projet projet;
        /// <summary>
        /// Secondaries fed by this loop, filled by Transfert_Data and read by Init, Irelance, the
        /// return mix and both air-equivalent methods.
        /// </summary>
        private IMoteur_Distribution_Groupe_Froid_Collection m_Dist_Second_Froid_Collection;

        public COMETH_Gestion_Regulation_Intergroupe_Froid(COMETH_Data_Gestion_Regulation_Intergroupe_Froid aGes_Reg_Primaire_Froid, COMETH_Data_Sortie_Gestion_Regulation_Distribution_Intergroupe aData_Sortie_Gestion_Regulation_Distribution_Intergroupe, COMETH_Projet projet)
            : base(aGes_Reg_Primaire_Froid, aData_Sortie_Gestion_Regulation_Distribution_Intergroupe)
        {
            // Only this constructor stores the project. Through the other constructor projet stays
            // null, and Transfert_Data then passes null to each secondary.
            this.projet = projet;

            m_Dist_Second_Froid_Collection = new COMETH_Distribution_Groupe_Froid_Collection();
        }

        public COMETH_Gestion_Regulation_Intergroupe_Froid(RT_Type_2nd aType_Reseau_Distribution, COMETH_Data_Sortie_Gestion_Regulation_Distribution_Intergroupe aData_Sortie_Gestion_Regulation_Distribution_Intergroupe)
              : base(aType_Reseau_Distribution, aData_Sortie_Gestion_Regulation_Distribution_Intergroupe)
        {
            m_Fonction_Prim = E_Fonction_Prim.Froid;

            m_Dist_Second_Froid_Collection = new COMETH_Distribution_Groupe_Froid_Collection();
        }

        public double Theta_Min_Fr
        {
            get { return m_Theta_Min_Fr; }
            set { m_Theta_Min_Fr = value; }
        }

        public bool Irelance
        {
            get
            {
                // m_Irelance is rewritten on every read, as a side effect of the getter.
                m_Irelance = false;

                // Returns true at the first secondary whose regulation reports Irelance, and false
                // when none does or the collection is empty.
                foreach (IMoteur_Distribution_Groupe_Froid _IMoteur_Dist_Groupe in m_Dist_Second_Froid_Collection)
                {
                    if (_IMoteur_Dist_Groupe.Gestion_Regulation_Froid.Irelance == true)
                    {
                        m_Irelance = true;
                        return m_Irelance;
                    }
                }

                return m_Irelance;
            }
        }

        public IMoteur_Distribution_Groupe_Froid_Collection Dist_Second_Froid_Collection
        {
            get { return m_Dist_Second_Froid_Collection; }
            set { m_Dist_Second_Froid_Collection = value; }
        }

        public override void Init()
        {
            base.Init();

            // Reads entry 0, so the collection must be filled before Init, and the first
            // secondary's connection kind decides the method for all of them.
            if (m_Dist_Second_Froid_Collection[0].IsConnectedToBoucheConduit == true)
                Calcul_Theta_Air_Equivalent = Calcul_Theta_Air_Equivalent_Batteries;
            else
                Calcul_Theta_Air_Equivalent = Calcul_Theta_Air_Equivalent_Emetteurs;
        }

        public void Transfert_Data(COMETH_Data_Gestion_Regulation_Intergroupe_Froid aGes_Reg_Primaire_Froid)
        {
            var aDist_Sec_Froid_iterator = aGes_Reg_Primaire_Froid.IDist_Second_Froid_iterator;

            while (aDist_Sec_Froid_iterator.MoveNext())
            {
                COMETH_Data_Sortie_Distribution_Groupe Data_Sortie_Dis_Groupe = null;

                Data_Sortie_Dis_Groupe = new COMETH_Data_Sortie_Distribution_Groupe();
                // The output record is registered before the engine is built, so outputs and
                // engines are appended in input order.
                m_Data_Sortie_Gestion_Regulation_Distribution_Intergroupe.Data_Sortie_Distribution_Collection.Add(Data_Sortie_Dis_Groupe);
                COMETH_Distribution_Groupe_Froid Dist_Groupe_Froid = new COMETH_Distribution_Groupe_Froid(
                    aDist_Sec_Froid_iterator.Current as COMETH_Data_Distribution_Groupe_Froid,
                    Data_Sortie_Dis_Groupe,
                    projet);
                // The regulation engine is built from the entry's IGestion_Regulation_Froid
                // interface directly, without the cast used for the distribution itself.
                Dist_Groupe_Froid.Gestion_Regulation_Froid = new COMETH_Gestion_Regulation_Groupe_Froid(aDist_Sec_Froid_iterator.Current.IGestion_Regulation_Froid);
                m_Dist_Second_Froid_Collection.Add(Dist_Groupe_Froid);
            }
        }

        /// <summary>
        /// Returns the departure temperature when m_Delta_Fonc is zero. Otherwise it takes the
        /// Qeff-weighted mean of the secondaries' Theta_Retour_2nd plus any residual flow at
        /// departure temperature, over m_Qeff. Example: Qeff 2 at 12 and 3 at 14 give 66; with
        /// m_Qtot_Req 5, m_Qresid 6 and departure 7, the residual adds 7, so with m_Qeff 6 the
        /// return is 73 / 6 ≈ 12.17.
        /// </summary>
        protected override void Calcul_Temperature_Retour()
        {
            // Calcul temperature retour prclaire
            double aSum_Prod_Qeff_Theta = 0;

            if (m_Delta_Fonc == 0)
                m_Theta_Retour = m_Theta_Depart;
            else
            {
                foreach (IMoteur_Distribution_Groupe_Froid _IDist_Groupe_Sec in m_Dist_Second_Froid_Collection)
                    aSum_Prod_Qeff_Theta = aSum_Prod_Qeff_Theta + _IDist_Groupe_Sec.Gestion_Regulation_Froid.Qeff * _IDist_Groupe_Sec.Gestion_Regulation_Froid.Theta_Retour_2nd;

                // Math.Max clamps the residual term at zero when the request exceeds the residual.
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

            // Theta_Min_Fr restarts at 100 on each call, after the base calculation.
            m_Theta_Min_Fr = 100;

            // Runs the delegate set in Init, so Init must have run first.
            Calcul_Theta_Air_Equivalent.Invoke();
        }

        /// <summary>
        /// Calcul de température d'eau amont équivalent
        /// </summary>
        private void Calcul_Theta_Air_Equivalent_Emetteurs()
        {
            // Adds surface-ratio-weighted air temperatures onto the current m_Theta_air_aval_eq.
            // aGroupe holds the last group met among group connections.
            int? aGroupe = null;

            foreach (IMoteur_Distribution_Groupe_Froid _IMoteur_Dist_Groupe in m_Dist_Second_Froid_Collection)
            {
                if (_IMoteur_Dist_Groupe is COMETH_Distribution_Groupe_Froid) // Connexion groupe
                {
                    if (aGroupe == null)
                        m_Theta_air_aval_eq = m_Theta_air_aval_eq + m_Rat_Surf_Gr[(_IMoteur_Dist_Groupe.Gestion_Regulation_Froid as COMETH_Gestion_Regulation_Groupe_Froid).Groupe.Index] * (_IMoteur_Dist_Groupe.Gestion_Regulation_Froid as COMETH_Gestion_Regulation_Groupe_Froid).Groupe.Temp_air;
                    else
                    {
                        // A group repeated by consecutive group secondaries is counted once.
                        if (aGroupe != (_IMoteur_Dist_Groupe.Gestion_Regulation_Froid as COMETH_Gestion_Regulation_Groupe_Froid).Groupe.Index)
                            m_Theta_air_aval_eq = m_Theta_air_aval_eq + m_Rat_Surf_Gr[(_IMoteur_Dist_Groupe.Gestion_Regulation_Froid as COMETH_Gestion_Regulation_Groupe_Froid).Groupe.Index] * (_IMoteur_Dist_Groupe.Gestion_Regulation_Froid as COMETH_Gestion_Regulation_Groupe_Froid).Groupe.Temp_air;
                    }

                    // Air-handling entries leave aGroupe unchanged, so they do not break that
                    // rule.
                    aGroupe = (_IMoteur_Dist_Groupe.Gestion_Regulation_Froid as COMETH_Gestion_Regulation_Groupe_Froid).Groupe.Index;
                }
                else if (_IMoteur_Dist_Groupe is COMETH_Distribution_CTA_Froid) // COnnexion CTA
                {
                    // An air-handling connection adds every group it serves, each weighted by its
                    // surface ratio times the unit's T_melange.
                    foreach (COMETH_Groupe groupe in (_IMoteur_Dist_Groupe.Gestion_Regulation_Froid as COMETH_Gestion_Regulation_CTA_Froid).Groupe_Collection)
                    {
                        m_Theta_air_aval_eq = m_Theta_air_aval_eq + m_Rat_Surf_Gr[groupe.Index] * (_IMoteur_Dist_Groupe.Gestion_Regulation_Froid as COMETH_Gestion_Regulation_CTA_Froid).Ventilation_Mecanique.T_melange;
                    }
                }
            }
        }

        /// <summary>
        /// Calcul de température d'eau amont équivalent
        /// </summary>
        private void Calcul_Theta_Air_Equivalent_Batteries()
        {
            // Sums Qmaj over ventilation units whose Index equals each secondary's
            // IdBoucheConduit. That sum chooses between a Qmaj-weighted mean of Taj and a
            // surface-ratio sum of group air temperatures.
            double aQmaj_Soufle_Total = 0;

            foreach (IMoteur_Distribution_Groupe_Froid _IMoteur_Dist_Groupe in m_Dist_Second_Froid_Collection)
            {
                foreach (IMoteur_Ventil_Specifique_Souffle _IMoteur_Ventil_Spe in (_IMoteur_Dist_Groupe.Gestion_Regulation_Froid as COMETH_Gestion_Regulation_Groupe_Froid).Groupe.Ventil_Specifique_Souffle_Collection)
                {
                    if (_IMoteur_Ventil_Spe.Index == (_IMoteur_Dist_Groupe as COMETH_Distribution_Groupe_Froid).IdBoucheConduit)
                        aQmaj_Soufle_Total += _IMoteur_Ventil_Spe.Echange_Air.Qmaj;
                }
            }

            if (aQmaj_Soufle_Total == 0) // Moyenne arithmétique
            {
                if (m_Dist_Second_Froid_Collection.Count > 0)
                {
                    // The first secondary's group is added before the loop and seeds aGroupeIndex,
                    // so the loop skips it on its first pass; an empty collection leaves the value
                    // unchanged.
                    double aGroupeIndex = ((m_Dist_Second_Froid_Collection[0]).Gestion_Regulation_Froid as COMETH_Gestion_Regulation_Groupe_Froid).Groupe.Index;

                    m_Theta_air_aval_eq = m_Theta_air_aval_eq + m_Rat_Surf_Gr[((m_Dist_Second_Froid_Collection[0]).Gestion_Regulation_Froid as COMETH_Gestion_Regulation_Groupe_Froid).Groupe.Index]
                        * ((m_Dist_Second_Froid_Collection[0] as IMoteur_Distribution_Groupe_Froid).Gestion_Regulation_Froid as COMETH_Gestion_Regulation_Groupe_Froid).Groupe.Temp_air;


                    foreach (IMoteur_Distribution_Groupe_Froid _IMoteur_Dist_Groupe in m_Dist_Second_Froid_Collection)
                    {
                        if ((aGroupeIndex != (_IMoteur_Dist_Groupe.Gestion_Regulation_Froid as COMETH_Gestion_Regulation_Groupe_Froid).Groupe.Index))
                            m_Theta_air_aval_eq = m_Theta_air_aval_eq + m_Rat_Surf_Gr[((_IMoteur_Dist_Groupe as IMoteur_Distribution_Groupe_Froid).Gestion_Regulation_Froid as COMETH_Gestion_Regulation_Groupe_Froid).Groupe.Index]
                            * ((_IMoteur_Dist_Groupe as IMoteur_Distribution_Groupe_Froid).Gestion_Regulation_Froid as COMETH_Gestion_Regulation_Groupe_Froid).Groupe.Temp_air;

                        // aGroupeIndex tracks only the previous secondary's group.
                        aGroupeIndex = ((_IMoteur_Dist_Groupe as IMoteur_Distribution_Groupe_Froid).Gestion_Regulation_Froid as COMETH_Gestion_Regulation_Groupe_Froid).Groupe.Index;
                    }
                }
            }
            else
            {
                foreach (IMoteur_Distribution_Groupe_Froid _IMoteur_Dist_Groupe in m_Dist_Second_Froid_Collection)
                {
                    foreach (IMoteur_Ventil_Specifique_Souffle _IMoteur_Ventil_Spe in (_IMoteur_Dist_Groupe.Gestion_Regulation_Froid as COMETH_Gestion_Regulation_Groupe_Froid).Groupe.Ventil_Specifique_Souffle_Collection)
                    {
                        if (_IMoteur_Ventil_Spe.Index == (_IMoteur_Dist_Groupe as COMETH_Distribution_Groupe_Froid).IdBoucheConduit)
                            m_Theta_air_aval_eq += _IMoteur_Ventil_Spe.Echange_Air.Qmaj * _IMoteur_Ventil_Spe.Echange_Air.Taj;
                    }
                }

                // Turns the accumulated Qmaj * Taj sum into a weighted mean. Example: 200 at 18
                // and 200 at 22 give 8000 / 400 = 20.
                m_Theta_air_aval_eq = m_Theta_air_aval_eq / aQmaj_Soufle_Total;
            }
        }
    }
}
