/*
 * Models a micro-cogeneration unit that covers a domestic hot water request and then a space
 * heating request within each simulated hour. At each new hour the base handler runs and the
 * per-hour state is reset. Run_Ecs then Run_Ch work on a single unit by dividing requests by Rdim,
 * and they store their results in shared fields. Calcul_Consommation turns the combined load
 * factor into fuel use, electricity produced, losses and auxiliary power. It then splits these
 * between the two services and writes them to the hourly outputs. Run_Ch reuses the hot water
 * request and temperature that Run_Ecs left in the same hour.
 */
namespace COMETH.Moteur.Gen.Generateur
{
    using COMETH.Data.Entree.Gen.Data_Generateur;
    using COMETH.Data.Sortie.Gen.Data_Generateur;
    using RE2020.Extensions;
    using System;
    using System.Linq;

    /// <summary>
    /// Classe de micro-cogénération
    /// </summary>
    class COMETH_MicroCogenerationChp : COMETH_Generateur, IMoteur_Service_Chauffage, IMoteur_Service_ECS
    {
        #region ATTRIBUTS

        /// <summary>
        /// Kept so the constructor can flag the output record as cogeneration; the hourly values
        /// are written through the base field m_Data_Sortie_Generateur.
        /// </summary>
        private COMETH_Data_Sortie_Generateur aData_Sortie_Generateur;
        /// <summary>
        /// Maximum power corrected for the current efficiency, one value for each service, reset to
        /// zero at every new hour.
        /// </summary>
        protected double m_Pmax_Ecs = 0;
        protected double m_Pmax_Ch = 0;

        /// <summary>
        /// Données de la micro-cogénération (l'objet Data du générateur, vu avec son type)
        /// </summary>
        private new COMETH_Data_MicroCogenerationChp Data
        {
            get { return (COMETH_Data_MicroCogenerationChp)base.Data; }
            set { base.Data = value; }
        }

        #endregion
        
        

        #region CONSTRUCTEURS

        /// <summary>
        /// The generator's data is set again with its specific type, and both energy split objects
        /// start empty so that Calcul_Consommation can index them.
        /// </summary>
        public COMETH_MicroCogenerationChp(COMETH_Data_MicroCogenerationChp aMicroCogeChp, COMETH_Data_Sortie_Generateur aData_Sortie_Generateur, int a_Pos_Gen, int aId_raccord_gnr) : base((COMETH_Data_Generateur)aMicroCogeChp, aData_Sortie_Generateur, a_Pos_Gen, aId_raccord_gnr)
        {
            Data = aMicroCogeChp;
            this.aData_Sortie_Generateur = aData_Sortie_Generateur;
            this.aData_Sortie_Generateur.Is_Cogeneration = RT_Oui_Non.Oui;
            ProdElecName = Data.Name;
            Q_Cef_Ch = new RT_Consommations_Energies();
            Q_Cef_Ecs = new RT_Consommations_Energies();
        }

        #endregion

        #region PROPRIETES

        private double RendThCHP { get; set; }
        private double RendElCHP { get; set; }
        private double RendGlo { get; set; }
        private double RendThChpSup { get; set; }
        private double RendElChpSup { get; set; }
        private double PhiThStab { get; set; }
        private double PminChp { get; set; }
        private double PmaxChp { get; set; }


        /// <summary>
        /// Per-unit values for the current hour, meaning the request divided by Rdim;
        /// m_Theta_Av_Moy carries the hot water temperature from Run_Ecs into Run_Ch.
        /// </summary>
        private double m_Qreq_Ecs { get; set; }
        private double m_Q_fou_Ecs { get; set; }
        private double m_Theta_Av_Ecs { get; set; }

        private double m_Qreq_Ch { get; set; }
        private double m_Q_fou_Ch { get; set; }
        private double m_Taux_charge_Ch { get; set; }
        private double m_Theta_Av_Moy { get; set; }
        public int Rdim
        {
            get
            {
                return Data.Rdim;
            }
        }
        public int IdEcs_Seul
        {
            get;
            set;
        }
        public double Pn_Gen_Ch
        {
            get { return Data.Pn_Gen; }
        }


        public double Pn_Gen_Ecs
        {
            get { return Data.Pn_Gen; }
        }
        #endregion

        #region EVENEMENTS

        /// <summary>
        /// Evènement de changement d'heure
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void COMETH_Generateur_OnNewHour(object sender, EventArgs e)
        {
            // appel de la méthode mère
            base.COMETH_Generateur_OnNewHour(sender, e);
            
            // Initialisation des variables à chaque nouvelle heure
            Init_Variables();

            // Clearing these matters because Run_Ch blends in m_Qreq_Ecs: an hour with no hot
            // water call must contribute zero weight.
            m_Q_fou_Ecs = 0;
            m_Q_fou_Ch = 0;
            m_Qreq_Ecs = 0;
            m_Qreq_Ch= 0;
            m_Rat_Fonct_ECS = 0;
            m_Pmax_Ecs = 0;
            m_Pmax_Ch = 0;
        }
        #endregion

        public double Run_Ecs(double aQreq, double aTheta_aval, double aRat_puiDispo)
        {
            // Works on a single unit; results are multiplied back by Rdim when reported.
            m_Qreq_Ecs = aQreq / Rdim;
            m_Theta_Av_Moy = aTheta_aval;
            CorrectionDesRendementsEtPertes(m_Theta_Av_Moy);

            // The nominal power scales with the ratio of corrected to reference thermal
            // efficiency, for example 10000 × 62 / 60 ≈ 10333 when the efficiency rises from 60 to
            // 62.
            m_Pmax_Ecs = Pn_Gen_Ecs * RendThCHP / Data.RendThChp;

            m_Q_fou_Ecs = Math.Min(m_Pmax_Ecs, m_Qreq_Ecs);
            m_Rat_Fonct_ECS = m_Pmax_Ecs != 0 ? m_Q_fou_Ecs / m_Pmax_Ecs : 0;

            m_Q_rest = Rdim * (m_Qreq_Ecs - m_Q_fou_Ecs);

            // Consumption is computed here only for a hot-water-only unit or when hot water takes
            // the whole hour; otherwise Run_Ch computes it once both services are known.
            if (IdEcs_Seul > 0 || m_Rat_Fonct_ECS == 1)
                Calcul_Consommation();

            int cTimeIdx = Cadenceur.T_Simul.Valeur;

            m_Data_Sortie_Generateur.O_Q_fou_Ecs[cTimeIdx] += Rdim * m_Q_fou_Ecs;

            return Rdim * m_Q_fou_Ecs;
        }
        public double Run_Ch(double aQreq, double aTheta_aval, double aRat_puiDispo)
        {
            m_Qreq_Ch = aQreq / Rdim;
            // Request-weighted mean downstream temperature: 3000 W at 40° for heating and 1000 W
            // at 60° for hot water give 45°.
            m_Theta_Av_Moy = (m_Qreq_Ch * aTheta_aval + m_Qreq_Ecs * m_Theta_Av_Moy) / (m_Qreq_Ch + m_Qreq_Ecs);
            CorrectionDesRendementsEtPertes(m_Theta_Av_Moy);

            m_Pmax_Ch = Pn_Gen_Ch * RendThCHP / Data.RendThChp;

            // aRat_puiDispo limits the power available for heating, and the load factor is taken
            // relative to that reduced power.
            m_Q_fou_Ch = Math.Min(aRat_puiDispo * m_Pmax_Ch, m_Qreq_Ch);
            m_Taux_charge_Ch = m_Pmax_Ch != 0 ? m_Q_fou_Ch / (aRat_puiDispo * m_Pmax_Ch) : 0;

            m_Q_rest = Rdim * (m_Qreq_Ch - m_Q_fou_Ch);

            Calcul_Consommation();

            int cTimeIdx = Cadenceur.T_Simul.Valeur;

            m_Data_Sortie_Generateur.O_Q_fou_Ch[cTimeIdx] += Rdim * m_Q_fou_Ch;

            return Rdim * m_Q_fou_Ch;
        }
        private void Calcul_Consommation()
        {
            m_Q_fou = m_Q_fou_Ch + m_Q_fou_Ecs;
            // The hot water share of the hour runs at full load and the remainder at the heating
            // load: 0.3 + 0.7 × 0.5 = 0.65, capped at 1.
            m_Taux_Charge = Math.Min(1, m_Rat_Fonct_ECS + (1 - m_Rat_Fonct_ECS) * m_Taux_charge_Ch);

            m_Pmax = m_Rat_Fonct_ECS * m_Pmax_Ecs + (1 - m_Rat_Fonct_ECS) * m_Pmax_Ch;

            // Power limits of the cogeneration module, multiplied by 1000 and corrected by the
            // same efficiency ratio as the nominal power.
            PmaxChp = 1000 * Data.PthCHP * RendThCHP / Data.RendThChp;
            PminChp = 1000 * Data.PthCHPmin * RendThCHP / Data.RendThChp;

            //S7.26 (p315/488)
            if (m_Taux_Charge == 0)
            {
                // At zero load, only standby values apply: pilot light losses, standby auxiliary
                // power and no electricity produced.
                m_Qprelec = 0;
                Qpertes = Data.Pveilleuse;
                m_Q_cons = Data.Pveilleuse + m_Idraccord_Gnr * PhiThStab;
                bd = Data.PwAuxVeille;
            }
            else
            {
                //S7.27,S7.28 (p317/488)
                PhiChpMin = (100 / (RendThCHP + RendElCHP) - 1) * PminChp;
                // Electricity follows the ratio of electrical to thermal efficiency: with 30 and
                // 60, it is half the thermal power.
                PwPrelecChpMin = RendElCHP / RendThCHP * PminChp;
                PwAuxChpMin = Data.PwAuxChp;

                //S7.29,S7.30 (p317/488)
                PhiChp = (100 / (RendThCHP + RendElCHP) - 1) * PmaxChp;
                PwPrelecChp = RendElCHP / RendThCHP * PmaxChp;

                //S7.31,S7.32 (p317/488)
                PhiChpSup = (100 / (RendThChpSup + RendElChpSup) - 1) * Pmax;
                PwPrelecChpSup = RendElChpSup / RendThChpSup * Pmax;

                //S7.25 (p315/488)
                if (0 < m_Taux_Charge && m_Taux_Charge <= (PminChp / Pmax))
                {
                    //S7.24 (p314/488)
                    Fx = m_Taux_Charge * Pmax / PminChp;

                    //S7.22(p313/488)
                    Qpertes = Fx * PhiChpMin + (1 - Fx) * (PhiThStab + Data.Pveilleuse);

                    //S7.23(p313/488)
                    m_Qprelec = Fx * PwPrelecChpMin;

                    //S7.21 (p312/488)
                    bd = Fx * PwAuxChpMin + (1 - Fx) * Data.PwAuxVeille;
                }
                else if ((PminChp / Pmax) < m_Taux_Charge && m_Taux_Charge <= (PmaxChp / Pmax))
                {
                    //S7.26(p315/488)
                    Fx = (m_Taux_Charge * Pmax - PminChp) / (PmaxChp - PminChp);

                    //S7.22(p313/488)
                    Qpertes = Fx * PhiChp + (1 - Fx) * PhiChpMin;

                    //S7.23(p313/488)
                    m_Qprelec = Fx * PwPrelecChp + (1 - Fx) * PwPrelecChpMin;

                    //S7.21(p312/488)
                    bd = Fx * Data.PwAuxChp + (1 - Fx) * PwAuxChpMin;
                }
                else if (m_Taux_Charge > (PmaxChp / Pmax))
                {
                    //S7.26(p315/488)
                    Fx = (m_Taux_Charge * Pmax - PmaxChp) / (Pmax - PmaxChp);

                    //S7.22(p313/488)
                    Qpertes = Fx * PhiChpSup + (1 - Fx) * PhiChp;

                    //S7.23(p313/488)
                    m_Qprelec = Fx * PwPrelecChpSup + (1 - Fx) * PwPrelecChp;

                    //S7.21(p312/488)
                    bd = Fx * Data.PwAuxChpSup + (1 - Fx) * Data.PwAuxChp;
                }
            }

            //S7.19 (p312/488)
            m_Q_cons = Rdim * (m_Q_fou + m_Qprelec + Qpertes) / Data.PCSI;

            //S7.34(p317/488)
            m_Phi_vc = checked(Rdim * Pos_Gen) * Data.Fpa * (Qpertes + Waux_Pro);

            //S7.18(p312/488)
            m_Waux = Rdim * bd; // en watt

            //Eff 7.7 (p342/488)
            m_Eta_eff= Rdim * m_Q_fou / m_Q_cons;

            // When everything is charged to hot water, the heating split is replaced by an empty
            // object so that no heating consumption is reported.
            if (m_IdEcs_Seul > 0 || m_Taux_charge_Ch == 0)
            {
                Q_Cef_Ch = new RT_Consommations_Energies();
                Q_Cef_Ecs[Data.Id_En_Gen] = m_Q_cons;
                ProdElecEcs = m_Qprelec;
                Q_Cef_Ecs[E_Id_En_Gen.E_ELEC] = m_Waux;
            }
            else
            {
                // Otherwise fuel, electricity produced and auxiliaries are shared in proportion to
                // the fraction of the hour spent on hot water.
                Q_Cef_Ecs[Data.Id_En_Gen] = m_Q_cons * m_Rat_Fonct_ECS;
                Q_Cef_Ch[Data.Id_En_Gen] = m_Q_cons * (1 - m_Rat_Fonct_ECS);

                ProdElecEcs = m_Qprelec * m_Rat_Fonct_ECS;
                ProdElecCh = m_Qprelec * (1 - m_Rat_Fonct_ECS);

                Q_Cef_Ecs[E_Id_En_Gen.E_ELEC] = m_Waux * m_Rat_Fonct_ECS;
                Q_Cef_Ch[E_Id_En_Gen.E_ELEC] = m_Waux * (1 - m_Rat_Fonct_ECS);
            }

            int cTimeIdx = Cadenceur.T_Simul.Valeur;

            m_Data_Sortie_Generateur.O_Q_Cef[cTimeIdx].Add(E_Fonction_Generateur.ECS, Q_Cef_Ecs);
            m_Data_Sortie_Generateur.O_Q_Cef[cTimeIdx].Add(E_Fonction_Generateur.Chauffage, Q_Cef_Ch);

            // The base receives the total request for all units so that it can finish the hourly
            // outputs.
            base.Calcul_Final_Donnees_Sortie(Rdim * (m_Qreq_Ch + m_Qreq_Ecs));
        }
        private void CorrectionDesRendementsEtPertes(double aTheta_aval)
        {
            // Linear correction by the deviation from the reference downstream temperature:
            // reference 50, downstream 40 and coefficient 0.2 add 2 points.
            RendThCHP = Data.RendThChp + Data.CoefCorrRendementTh * (Data.ThetaAvalRefChp - aTheta_aval);
            RendElCHP = Data.RendElChp + Data.CoefCorrRendementElec * (Data.ThetaAvalRefChp - aTheta_aval);
            RendThChpSup = Data.RendThChpSup + Data.CoefCorrRendementTh * (Data.ThetaAvalRefChp - aTheta_aval);
            RendElChpSup = Data.RendElChpSup + Data.CoefCorrRendementElec * (Data.ThetaAvalRefChp - aTheta_aval);

            // Stabilisation losses grow as the 1.25 power of the water-to-ambient difference over
            // 30: a difference of 40 gives a factor of about 1.43.
            PhiThStab = Math.Max(0, Data.PhiStab * Math.Pow((aTheta_aval - Theta_amb) / 30, 1.25));
        }

        /// <summary>
        /// Consumption per energy for each service; filled in by Calcul_Consommation and then added
        /// to the hourly outputs.
        /// </summary>
        public RT_Consommations_Energies Q_Cef_Ch
        {
            get;
            private set;
        }
        public RT_Consommations_Energies Q_Cef_Ecs
        {
            get;
            private set;
        }
        /// <summary>
        /// Intermediate terms of the last Calcul_Consommation call, kept from one call to the next
        /// and not reset at a new hour.
        /// </summary>
        public double PhiChpMin
        {
            get;
            private set;
        }
        public double PwPrelecChpMin
        {
            get;
            private set;
        }
        public double PwAuxChpMin
        {
            get;
            private set;
        }
        public double PhiChp
        {
            get;
            private set;
        }
        public double PwPrelecChp
        {
            get;
            private set;
        }
        public double PhiChpSup
        {
            get;
            private set;
        }
        public double Qpertes
        {
            get;
            private set;
        }
        public double PwPrelecChpSup
        {
            get;
            private set;
        }

        /// <summary>
        /// Interpolation factor of the last regime used; it is not updated when the load is zero.
        /// </summary>
        public double Fx
        {
            get;
            private set;
        }
    }
}
