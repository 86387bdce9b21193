/*
 * Computes the effectiveness of a greywater heat exchanger and, from it, the preheated cold-water
 * temperature and the residual drain temperature. Parameters are copied in once through
 * Transfert_Data. Each call to Run then turns the two flow rates into capacity rates and lets
 * Calcul_Efficacite pick an effectiveness from the certification status. Run derives both outlet
 * temperatures, writes them to per-day output arrays, may raise Broadcast_ThetaCW, and pushes the
 * preheated temperature into the owning distribution object. Data_Sortie_Echangeur must be
 * assigned before the first Run, because neither the constructor nor Transfert_Data sets it.
 */
using System;
using COMETH.Data.Sortie.Emi.Data_Echangeur_EG;
using RE2020.Extensions.Enums;
using COMETH.Data.Entree.Emi.Data_Emetteur_ECS;
using COMETH.Moteur.Dis;


namespace COMETH.Moteur.Emi.Emetteur_ECS
{
    class COMETH_Echangeur_EG :
        COMETH_Objet
    {
        #region Méthodes

        public COMETH_Echangeur_EG(COMETH_Distribution_Evacuation_EG aCOMETH_Distribution_Evacuation_EG, COMETH_Data_Echangeur_EG aData_Echangeur)
        {
            Transfert_Data(aCOMETH_Distribution_Evacuation_EG, aData_Echangeur);
        }

        /// <summary>
        /// Copies identity and exchanger parameters from the input record and keeps the owning
        /// distribution object, which Run later updates; the output container and flow-dependent
        /// state are left as they are.
        /// </summary>
        public void Transfert_Data(COMETH_Distribution_Evacuation_EG aCOMETH_Distribution_Evacuation_EG, COMETH_Data_Echangeur_EG aData_Echangeur)
        {
            Index = aData_Echangeur.Index;
            Name = aData_Echangeur.Name;
            m_COMETH_Distribution_Evacuation_EG = aCOMETH_Distribution_Evacuation_EG;
            m_Statut_Efficacite_Recuperateur =  aData_Echangeur.Statut_Efficacite_Recuperateur;
            m_Efficacite_Echangeur_fixe =  aData_Echangeur.Efficacite_Echangeur_fixe;
            m_Ctrans =  aData_Echangeur.Ctrans;
            m_Id_Generation = aData_Echangeur.Id_Gen;
        }

        /// <summary>
        /// Effectiveness is first taken from the status and scaled by Ccw_entrant/Ccmin, which is 1
        /// when the cold side has the smaller capacity and greater otherwise; with no flow on
        /// either side it is 0. A status not listed below leaves the previous value in place.
        /// </summary>
        public void Calcul_Efficacite_Simplifie()
        {
            double Ccmin = Math.Min(Ce_evac, Ccw_entrant);

            if (Ccmin == 0)
            {
                m_Efficacite_Echangeur = 0;
            }
            else
            {
                switch (m_Statut_Efficacite_Recuperateur)
                
                {
                    case E_Statut_Efficacite_Recuperateur.eAttesteOuCertifie_Efficacite_Experimentale:
                        m_Efficacite_Echangeur = m_Efficacite_Echangeur_fixe * m_Ctrans * Ccw_entrant/Ccmin;

                        break;
                    
                    case E_Statut_Efficacite_Recuperateur.eAttesteOuCertifie_Efficacite_par_defaut:
                        m_Efficacite_Echangeur = 0.9 * m_Efficacite_Echangeur_fixe * m_Ctrans * Ccw_entrant / Ccmin;
                        break;

                    case E_Statut_Efficacite_Recuperateur.eNon_Ateste_ni_Certifie:
                        // Before the flow ratio, the uncertified value is capped at 0.15: with
                        // fixe 0.3 and Ctrans 1, 0.8 × 0.3 = 0.24 becomes 0.15.
                        m_Efficacite_Echangeur = Math.Min(0.8 * m_Efficacite_Echangeur_fixe * m_Ctrans, 0.15) * Ccw_entrant / Ccmin ;
                        
                        break;

                    case E_Statut_Efficacite_Recuperateur.eSansCertification_Regle_generale:
                        // Fixed 0.12, independent of the declared effectiveness and of Ctrans.
                        m_Efficacite_Echangeur = 0.12 * Ccw_entrant / Ccmin;
                        break;

                    default:
                        break;
                }

                // With unequal capacities the value is reread as a number of transfer units and
                // passed through the counterflow effectiveness formula; with equal ones it is
                // kept, and m_Nut retains whatever an earlier call left. Example: status par
                // défaut, fixe 0.5, Ctrans 1, Ce_evac 2, Ccw_entrant 1 give 0.45, then Nut ≈
                // 0.818, Z = 0.5, and a final value ≈ 0.503.
                if (Ce_evac != Ccw_entrant)
                {
                    m_Nut = m_Efficacite_Echangeur / (1 - m_Efficacite_Echangeur);

                    double Z = (Math.Min(Ce_evac,Ccw_entrant) / Math.Max(Ce_evac, Ccw_entrant));

                    m_Efficacite_Echangeur = (1- Math.Exp( -m_Nut*(1-Z) )  )/(1- Z * Math.Exp(-m_Nut * (1 - Z )));
                }
            }
        }
        
        public void Calcul_Efficacite()
        {
            Calcul_Efficacite_Simplifie();
        }

        /// <summary>
        /// Both flows are multiplied by the same factor, which cancels in every ratio this class
        /// uses, so only their relative size matters. Results are stored at the index given by
        /// Cadenceur.T_Simul.
        /// </summary>
        public void Run(double aTemp_EG, double aQ_EG, double aQ_CW)
        {           
            Ce_evac = 4181.62 * 1000 * aQ_EG;
            Ccw_entrant = 4181.62 * 1000 * aQ_CW;

            Calcul_Efficacite();

            double Temp_CW = Climat.Teau.Valeur;

            // Heat balance on each side, guarded against a zero capacity. Example: water at 10 °C,
            // greywater at 30 °C, effectiveness 0.5 and equal capacities give 20 °C preheated and
            // 20 °C residual drain temperature.
            if (Ccw_entrant != 0)
                Theta_CW_prechauff = Temp_CW + m_Efficacite_Echangeur * (aTemp_EG - Temp_CW) * Math.Min(Ce_evac, Ccw_entrant) / Ccw_entrant;
            else
                Theta_CW_prechauff = Temp_CW;

            if (Ce_evac != 0)
                Theta_res_evac = aTemp_EG + m_Efficacite_Echangeur * (Temp_CW - aTemp_EG) * Math.Min(Ce_evac, Ccw_entrant) / Ce_evac;
            else
                Theta_res_evac = aTemp_EG;


            // Raised only when enabled, which is off by default, and when at least one handler is
            // attached.
            if (Is_Broadcast_ThetaCW && Broadcast_ThetaCW != null)
            {
                Broadcast_ThetaCW(this, Theta_CW_prechauff);
            }

            int Day = this.Cadenceur.T_Simul.Valeur;
            
            //Sorties
            m_Data_Sortie_Echangeur.O_Temp_CW[Day] = Temp_CW;
            m_Data_Sortie_Echangeur.O_Temp_CW_prechauff[Day] = Theta_CW_prechauff;
            m_Data_Sortie_Echangeur.O_Temp_EG[Day] = aTemp_EG;
            m_Data_Sortie_Echangeur.O_Q_CW[Day] = aQ_CW;
            m_Data_Sortie_Echangeur.O_Q_EG[Day] = aQ_EG;
            m_Data_Sortie_Echangeur.O_EE[Day] =m_Efficacite_Echangeur;
            m_Data_Sortie_Echangeur.O_NUT[Day] = m_Nut;

            // Hands the preheated temperature back to the owning distribution object so the caller
            // can read it after the run.
            m_COMETH_Distribution_Evacuation_EG.Theta_prechauffee = Theta_CW_prechauff;
        }
        #endregion

        #region Accesseurs

        public E_Statut_Efficacite_Recuperateur Statut_Efficacite_Recuperateur { get => m_Statut_Efficacite_Recuperateur; set => m_Statut_Efficacite_Recuperateur = value; }
        public double Efficacite_Echangeur_fixe { get => m_Efficacite_Echangeur_fixe; set => m_Efficacite_Echangeur_fixe = value; }
        public double Ctrans { get => m_Ctrans; set => m_Ctrans = value; }
        public int Id_Gen { get => m_Id_Generation; set => m_Id_Generation = value; }
        public double Efficacite_Echangeur { get => m_Efficacite_Echangeur; set => m_Efficacite_Echangeur = value; }
        public double Nut { get => m_Nut; set => m_Nut = value; }
        public double Ce_evac { get => m_Ce_evac; set => m_Ce_evac = value; }
        public double Ccw_entrant { get => m_Ccw_entrant; set => m_Ccw_entrant = value; }
        public double C { get => m_C; set => m_C = value; }
        public COMETH_Data_Sortie_Echangeur_EG Data_Sortie_Echangeur { get => m_Data_Sortie_Echangeur; set => m_Data_Sortie_Echangeur = value; }
        public double Theta_CW_prechauff { get => m_Theta_CW_prechauff; set => m_Theta_CW_prechauff = value; }
        public bool Is_Broadcast_ThetaCW { get => m_Is_Broadcast_ThetaCW; set => m_Is_Broadcast_ThetaCW = value; }
        public double Theta_res_evac { get => m_Theta_res_evac; set => m_Theta_res_evac = value; }

        #endregion


        #region Events
        public delegate void Broadcast_ThetaCW_Handler(object sender, double e);
        public event Broadcast_ThetaCW_Handler Broadcast_ThetaCW;
        #endregion

        #region Attributs RE2020
        private E_Statut_Efficacite_Recuperateur m_Statut_Efficacite_Recuperateur;
        private double m_Efficacite_Echangeur_fixe; //ε_echangeF[i,j,k,nd,s]

        public double m_Ctrans; // Echangeur_EG 

        private int m_Id_Generation; // Id_gen

        private double m_Efficacite_Echangeur; // ε_ échangeur[i,j,k,nd,s]
        /// <summary>
        /// Only recomputed when the two capacities differ.
        /// </summary>
        private double m_Nut; // NUT

        private double m_Ce_evac; // Ce_evac
        private double m_Ccw_entrant; // Ccw_entrant
        private double m_C; // Cmin/Cmax

        private COMETH_Distribution_Evacuation_EG m_COMETH_Distribution_Evacuation_EG;
        private COMETH_Data_Sortie_Echangeur_EG m_Data_Sortie_Echangeur;
        private double m_Theta_CW_prechauff;
        private bool m_Is_Broadcast_ThetaCW = false;

        private double m_Theta_res_evac;

        #endregion Attributs 
    }
}
