/*
 * Models one opaque wall. It recomputes its solar flux, sky-radiation flux and heat transfer
 * coefficient on every new hour and exposes them through private-set properties that the
 * collection sums. The constructor copies the input data and subscribes handlers to the
 * Cadenceur's initialization, new-hour, end-hour and finalization events. Drp, Dfp, Rrp, Qer and
 * FfDir are read here but only written through their public setters. Drp, Dfp, Rrp and Qer default
 * to 0, and FfDir defaults to 1.0.
 */
using System;
using RE2020.Extensions;
using RE2020.Extensions.EspaceTampon;

namespace COMETH.Moteur.Bat.Paroi_Opaque
{
    internal class COMETH_Paroi_Opaque : COMETH_Objet, IMoteur_Paroi_Opaque, IMoteur_Element_Enveloppe_Connecte_EspaceTampon
    {
        #region Fields

        private COMETH.Data.Sortie.Bat.Data_Paroi_Opaque.COMETH_Data_Sortie_Paroi_Opaque m_Data_Sortie_Paroi_Opaque;

        #endregion


        #region indexeur - Valeurs variables pendant le run
        /// <summary>
        /// The annual and summer solar factors, with and without vegetation, plus the vegetation
        /// period bounds. CalculPasDeTemps picks one of the four factors each hour.
        /// </summary>
        private double Sfk_annee { get; set; }
        private double Sfk_ete { get; set; }
        private double Sf_Vk_annee { get; set; }
        private double Sf_Vk_ete { get; set; }
        private bool Is_Vegetalise { get; set; }
        private int T_Simul_Deb_V { get; set; }
        private int T_Simul_Fin_V { get; set; }
        /// <summary>
        /// Multiplied by Ak in H_THk, H_THk_ET and the sky flux.
        /// </summary>
        private double Uk_Beta { get; set; }
        #endregion

        public COMETH_Paroi_Opaque(COMETH.Data.Entree.Bat.Data_Paroi_Opaque.COMETH_Data_Paroi_Opaque aIParoi_Opaque,
            COMETH.Data.Sortie.Bat.Data_Paroi_Opaque.COMETH_Data_Sortie_Paroi_Opaque aData_Sortie_Paroi_Opaque)
        {
            // Data is assigned before Copy reads the same object. The collection later uses
            // Data.Beta and Data.Ak for its area totals.
            this.Data = aIParoi_Opaque;
            Copy(aIParoi_Opaque);

            this.Cadenceur.OnInitialization += new EventHandler(Initialise);
            this.Cadenceur.OnNewHour += new EventHandler(CalculPasDeTemps);
            this.Cadenceur.OnFinalization += new EventHandler(Termine);

            // These are set after Copy, so every wall starts with neutral multipliers of 1.0
            // whatever the input holds.
            Bther = 1.0;
            Bsol = 1.0;
            Becl = 1.0;

            this.Cadenceur.OnEndHour += new EventHandler(Injecte_Data_Sortie_Horaire);
            this.Cadenceur.OnFinalization += new EventHandler(Injecte_Data_Sortie_Final);

            // The output object is stored after the subscriptions. This works because the handlers
            // that use it run only when the Cadenceur raises its events.
            m_Data_Sortie_Paroi_Opaque = aData_Sortie_Paroi_Opaque;
        }

        public ICOMETH_Data_Paroi_Opaque Data { get; set; }

        private double m_FfDir = 1.0;
        public double FfDir
        {
            get { return m_FfDir; }
            set { m_FfDir = value; }
        }
        public double Drp { get; set; }
        public double Dfp { get; set; }

        public double Rrp { get; set; }

        public double Qer { get; set; }

        public double Bther { get; set; }


        public double Becl { get; set; }

        public double Bsol { get; set; }

        public int Id_Et { get; set; }

        public int Id_Ori { get; set; }

        public double Ak { get; set; }

        public int[] Id_Mas { get; set; }
        public double H_THk { get; private set; }

        public double H_THk_ET { get; private set; }

        public double Flux_sh_s { get; private set; }

        public double Flux_sh_vc { get; private set; }

        public COMETH.Data.Sortie.Bat.Data_Paroi_Opaque.COMETH_Data_Sortie_Paroi_Opaque Data_Sortie_Paroi_Opaque
        {
            get
            {
                return m_Data_Sortie_Paroi_Opaque;
            }

            set
            {
                m_Data_Sortie_Paroi_Opaque = value;
            }
        }

        #region methodes
        public void Copy(COMETH.Data.Entree.Bat.Data_Paroi_Opaque.COMETH_Data_Paroi_Opaque aIParoi_Opaque)
        {
            this.ba = aIParoi_Opaque.Index;
            this.Ak = aIParoi_Opaque.Ak;
            this.Id_Ori = aIParoi_Opaque.Id_Ori;
            this.Id_Mas = aIParoi_Opaque.Id_Mas;

            this.Sfk_annee = aIParoi_Opaque.Sfk_annee;
            this.Sfk_ete = aIParoi_Opaque.Sfk_ete;
            this.Sf_Vk_annee = aIParoi_Opaque.Sf_Vk_annee;
            this.Sf_Vk_ete = aIParoi_Opaque.Sf_Vk_ete;

            this.Uk_Beta = aIParoi_Opaque.Uk_Beta;
            this.T_Simul_Deb_V = aIParoi_Opaque.T_Simul_Deb_V;
            this.T_Simul_Fin_V = aIParoi_Opaque.T_Simul_Fin_V;
            this.Is_Vegetalise = aIParoi_Opaque.Is_Vegetalise;

            this.Id_Et = aIParoi_Opaque.Id_Et;
        }

        /// <summary>
        /// Runs once on initialization. It gives Uk_Beta*Ak without Bther, so a later change to
        /// Bther does not affect H_THk_ET.
        /// </summary>
        public void Initialise(object sender, EventArgs e)
        {
            H_THk_ET = Uk_Beta * Ak;
        }
        public void Termine(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Runs on every new hour and overwrites the three results that the collection sums.
        /// </summary>
        public void CalculPasDeTemps(object sender, EventArgs e)
        {
            double m_Sfk;
            if (Climat.Is_Conf_Adapt)
                m_Sfk = Sfk_ete;
            else
                m_Sfk = Sfk_annee;
            // The else binds to the innermost if. Outside the vegetation period, or when not
            // vegetated, the factor chosen above stays. Example: Deb = 100, Fin = 200, step 150
            // and no summer mode give Sf_Vk_annee.
            if (Is_Vegetalise)
                if (T_Simul_Deb_V < Cadenceur.T_Simul.Valeur && Cadenceur.T_Simul.Valeur < T_Simul_Fin_V)
                    if (Climat.Is_Conf_Adapt)
                        m_Sfk = Sf_Vk_ete;
                    else
                        m_Sfk = Sf_Vk_annee;

            // Only the direct part is weighted here; Dfp and Rrp are added as they are. Example:
            // FfDir = 0.5, Drp = 200, Dfp = 100 and Rrp = 20 give 220.
            double m_Isr_or = FfDir * Drp + Dfp + Rrp;
            // Continuing the example, Ak = 10, a factor of 0.05 and Bsol = 1 give 10*0.05*1*220 =
            // 110.
            Flux_sh_s = Ak * m_Sfk * Bsol * m_Isr_or;
            // Example: Ak = 10, Becl = 1, Uk_Beta = 0.5 and Qer = 50 give 10*(0.5*50/25) = 10.
            Flux_sh_vc = Ak * Becl * ((Uk_Beta * Qer / 25));
            H_THk = Uk_Beta * Ak * Bther;
        }
        #endregion

        private void Injecte_Data_Sortie_Horaire(object sender, EventArgs e)
        {
            int index = this.Cadenceur.T_Simul.Valeur;
        }

        private void Injecte_Data_Sortie_Final(object sender, EventArgs e)
        {
            // Records the final Bther in the output object at finalization.
            m_Data_Sortie_Paroi_Opaque.O_Bther = Bther;
        }

    }
}
