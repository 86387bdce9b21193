/*
 * Holds the thermal state of one space that is linked to heated groups, to envelope elements that
 * exchange heat with it and to system elements that use it as a source. Derived classes drive the
 * calculation from Run, combining the protected helpers: one turns the envelope conductances and a
 * group air temperature into an equivalent inner conductance and temperature, one sums the heat
 * rejected by the thermodynamic generators of upstream sources, and one pushes the space
 * temperature back to those sources. The constructor subscribes to the Cadenceur end-of-hour
 * event. From then on, the field values at the end of each hour are copied into the output arrays
 * at the current step index.
 */
using System;
using System.Collections.Generic;
using COMETH.Moteur.Bat.Baie;
using COMETH.Moteur.Bat.Groupe;
using COMETH.Moteur.Bat.Lineaire;
using COMETH.Data.Sortie.Bat.Data_Espace_Tampon;
using RE2020.Extensions.EspaceTampon;
using RE2020.Extensions;
using RE2020.Extensions.Groupe;

namespace COMETH.Moteur.Bat.Espace_Tampon
{
    /// <summary>
    /// Init, Run and Calcul_b are empty here, and Calcul_Theta returns 0. The b factors, Theta,
    /// H_th_ext, Fs_et and Qv_et_ent therefore stay 0 unless a derived class writes the protected
    /// fields.
    /// </summary>
    internal class COMETH_Espace_Tampon : COMETH_Objet, IMoteur_Espace_Tampon
    {
        //element de la bat
        protected IList<IMoteur_Groupe> m_Groupe_Collection;
        /// <summary>
        /// Every element in this list is tested against three types when the inner conductance is
        /// summed, and elements matching none of them add nothing.
        /// </summary>
        protected IList<IMoteur_Element_Enveloppe_Connecte_EspaceTampon> m_Elements_Enveloppe_Connectes_Collection;
        /// <summary>
        /// Only elements that are IMoteur_Source_Amont are used, both for collecting rejected heat
        /// and for receiving Theta.
        /// </summary>
        private IList<IMoteur_Element_Systeme_Connecte_Espace_Tampon> m_Elements_Systeme_Connectes_Collection;

        /// <summary>
        /// Supplied by the caller and written once per simulated hour by Injecte_Data_Sortie.
        /// </summary>
        private COMETH_Data_Sortie_Espace_Tampon m_Data_Sortie_Espace_Tampon;

        /// <summary>
        /// Exposed through the Theta_air_eq property and recomputed by
        /// Calcul_H_th_int_Theta_air_eq.
        /// </summary>
        protected double m_Theta_int_eq;
        protected double m_Phi_Rejet;
        protected double m_H_th_ext;
        protected double m_Fs_et;
        protected double m_Qv_et_ent;
        protected double m_b_therm;
        protected double m_b_solaire;
        protected double m_b_ecl;
        protected double m_Theta;

        /// <summary>
        /// The setter writes m_H_th_int_eq directly, and the next call to
        /// Calcul_H_th_int_Theta_air_eq overwrites that value.
        /// </summary>
        public double H_th_int_eq
        {
            get
            {
                return m_H_th_int_eq;
            }

            set
            {
                m_H_th_int_eq = value;
            }
        }
        public double Phi_Rejet
        {
            get
            {
                return m_Phi_Rejet;
            }

            set
            {
                m_Phi_Rejet = value;
            }
        }
        public double Theta_air_eq
        {
            get
            {
                return m_Theta_int_eq;
            }
            set
            {
                m_Theta_int_eq = value;
            }
        }
        public double H_th_ext
        {
            get
            {
                return m_H_th_ext;
            }
        }
        public double Fs_et
        {
            get
            {
                return m_Fs_et;
            }
        }
        public double Qv_et_ent
        {
            get
            {
                return m_Qv_et_ent;
            }
        }
        public double b_therm
        {
            get
            {
                return m_b_therm;
            }
        }
        public double b_solaire
        {
            get
            {
                return m_b_solaire;
            }
        }
        public double b_ecl
        {
            get
            {
                return m_b_ecl;
            }
        }
        public double Theta
        {
            get
            {
                return m_Theta;
            }
        }
        public IList<IMoteur_Element_Enveloppe_Connecte_EspaceTampon> Elements_Enveloppe_Connectes_Collection
        {
            get
            {
                return m_Elements_Enveloppe_Connectes_Collection;
            }
            set
            {
                m_Elements_Enveloppe_Connectes_Collection = value;
            }
        }

        public IList<IMoteur_Groupe> Groupe_Collection
        {
            get
            {
                return m_Groupe_Collection;
            }
            set
            {
                m_Groupe_Collection = value;
            }
        }

        public IList<IMoteur_Element_Systeme_Connecte_Espace_Tampon> Elements_Systeme_Connectes_Collection
        {
            get
            {
                return m_Elements_Systeme_Connectes_Collection;
            }
            set
            {
                m_Elements_Systeme_Connectes_Collection = value;
            }
        }

        //autre variable d'etat
        protected double m_H_th_int_eq = 0;
        /// <summary>
        /// Denominator of the weighted temperature; only one term is ever added to it, so after a
        /// calculation it equals m_H_th_int_eq.
        /// </summary>
        protected double m_Somme_H_Theta_int_eq = 0;


        /// <summary>
        /// The three collections start empty, so a space with nothing connected yields zero
        /// conductance and zero rejected heat.
        /// </summary>
        public COMETH_Espace_Tampon(COMETH_Data_Sortie_Espace_Tampon aData_Sortie_Espace_Tampon)
            : base()
        {
            this.m_Elements_Enveloppe_Connectes_Collection = new List<IMoteur_Element_Enveloppe_Connecte_EspaceTampon>();
            this.m_Groupe_Collection = new List<IMoteur_Groupe>();
            this.m_Elements_Systeme_Connectes_Collection = new List<IMoteur_Element_Systeme_Connecte_Espace_Tampon>();

            // Because the handler is attached here, end-of-hour writes also happen for hours in
            // which no calculation has set the fields.
            Cadenceur.OnEndHour += Injecte_Data_Sortie;
            m_Data_Sortie_Espace_Tampon = aData_Sortie_Espace_Tampon;

        }

        //Methodes
        protected void Calcul_H_th_int_Theta_air_eq()
        {
            // Resets every accumulator first so values never build up across hours. The following
            // loop casts each group to COMETH_Groupe and leaves the air temperature of the last
            // group in the list, or 0 when there are no groups.
            double lSomme_H_Theta = 0;
            double lTemp_air_GN = 0;
            m_Somme_H_Theta_int_eq = 0;
            m_H_th_int_eq = 0;
            m_Theta_int_eq = 0;

            //on cherche la temperature d'air du premier groupe de la liste
            //les temperatures sont supposés etres égales sur tous les groupes !! dans le cadre de 2020
            foreach (COMETH_Groupe lGroupe in m_Groupe_Collection)
                lTemp_air_GN = lGroupe.Croisement_Emetteur_Rc.Rc.Temp_air;


            //on lit tous les clements de deperdition convective avec l'espace tampon
            foreach (IMoteur_Element_Enveloppe_Connecte_EspaceTampon Element in m_Elements_Enveloppe_Connectes_Collection)
            {
                // The three tests are independent ifs, so an element implementing two of these
                // types would add both contributions.
                if (Element is IMoteur_Paroi_Opaque)
                    m_H_th_int_eq += (Element as IMoteur_Paroi_Opaque).H_THk_ET;

                if (Element is COMETH_Lineaire)
                    m_H_th_int_eq += (Element as COMETH_Lineaire).Calcul_H_THl_ET();

                if (Element is COMETH_Baie)
                    m_H_th_int_eq += (Element as COMETH_Baie).Hges_SansET_b;
            }

            m_Somme_H_Theta_int_eq += m_H_th_int_eq;
            lSomme_H_Theta += m_H_th_int_eq * lTemp_air_GN;
            // Example: H = 12 and a group air temperature of 19 give 228 / 12 = 19, so the
            // equivalent temperature equals that group air temperature whenever H is nonzero.
            m_Theta_int_eq = lSomme_H_Theta / m_Somme_H_Theta_int_eq;
        }

        /// <summary>
        /// Zeroes the same three values as the calculation, for hours when the calculation is not
        /// run.
        /// </summary>
        protected void Clear_H_th_int_Theta_air_eq()
        {
            m_H_th_int_eq = 0;
            m_Somme_H_Theta_int_eq = 0;
            m_Theta_int_eq = 0;
        }

        /// <summary>
        /// Sums Phi_Rejet over every thermodynamic generator connected to each upstream source
        /// among the system elements; with no such source the result stays 0.
        /// </summary>
        protected void Calcul_Phi_Rejet()
        {
            m_Phi_Rejet = 0;
            //on lit tous les elements cennectes au groupe pour aller chercher les phi du systeme
            foreach (IMoteur_Element_Systeme_Connecte_Espace_Tampon lGE_CV in m_Elements_Systeme_Connectes_Collection)
            {
                if (lGE_CV is IMoteur_Source_Amont)
                {
                    foreach (IMoteur_Generateur_Thermodynamique lGen_Th in (lGE_CV as IMoteur_Source_Amont).Generateurs_Thermodynamiques_connectes)
                    {
                        m_Phi_Rejet += lGen_Th.Phi_Rejet;
                    }

                }
            }
        }

        /// <summary>
        /// Hook for derived classes to fill m_b_therm, m_b_solaire and m_b_ecl.
        /// </summary>
        protected virtual void Calcul_b()
        {
        }

        /// <summary>
        /// Base result is 0; derived classes supply the actual space temperature.
        /// </summary>
        protected virtual double Calcul_Theta()
        {
            return 0;
        }

        /// <summary>
        /// Copies the current m_Theta into Theta_ET of every upstream source, so it must run after
        /// m_Theta is set for the step or the sources see the previous value.
        /// </summary>
        protected void Transmet_Theta_To_Source_Amont()
        {

            //on lit tous les elements cennectes au groupe pour aller chercher les phi du systeme
            foreach (IMoteur_Element_Systeme_Connecte_Espace_Tampon lGE_CV in m_Elements_Systeme_Connectes_Collection)
            {
                if (lGE_CV is IMoteur_Source_Amont)
                {
                    (lGE_CV as IMoteur_Source_Amont).Theta_ET = m_Theta;
                }
            }
        }

        public virtual void Init()
        {
        }

        public virtual void Run()
        {
        }

        /// <summary>
        /// Writes the current field values at index T_Simul.Valeur, so each output array must have
        /// at least as many entries as there are simulated steps.
        /// </summary>
        private void Injecte_Data_Sortie(object sender, EventArgs e)
        {
            Int32 lT_Simul = Cadenceur.T_Simul.Valeur;
            m_Data_Sortie_Espace_Tampon.O_b_ecl[lT_Simul] = m_b_ecl;
            m_Data_Sortie_Espace_Tampon.O_b_solaire[lT_Simul] = m_b_solaire;
            m_Data_Sortie_Espace_Tampon.O_b_therm[lT_Simul] = m_b_therm;
            m_Data_Sortie_Espace_Tampon.O_Theta[lT_Simul] = m_Theta;
            m_Data_Sortie_Espace_Tampon.O_H_th_int_eq[lT_Simul] = m_H_th_int_eq;
            m_Data_Sortie_Espace_Tampon.O_H_th_ext[lT_Simul] = m_H_th_ext;
            m_Data_Sortie_Espace_Tampon.O_Qv_et_ent[lT_Simul] = m_Qv_et_ent;
            m_Data_Sortie_Espace_Tampon.O_Fs_et[lT_Simul] = m_Fs_et;
        }
    }

    internal class COMETH_Espace_Tampon_Collection : COMETH_Collection_Base<IMoteur_Espace_Tampon>
    {
    }
}
