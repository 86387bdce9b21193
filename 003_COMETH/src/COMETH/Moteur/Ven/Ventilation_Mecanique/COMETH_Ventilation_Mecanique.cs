using System;
using System.Collections.Generic;
using RE2020.Extensions;
using RE2020.Extensions.EspaceTampon;

namespace COMETH.Moteur.Ven.Ventilation_Mecanique
{
    /// <summary>
    /// Collection de ventilation mécanique
    /// </summary>
    internal class COMETH_Ventilation_Mecanique_Collection : COMETH_Collection_Base<IMoteur_Ventilation_Mecanique>
    {

    }

    //////////////////////////////////////////////////////////////////////////////////////////////////////



    // Classe de base des systèmes de ventilation
    internal abstract class COMETH_Ventilation_Mecanique : COMETH_Base_Ventilation_Mecanique, IMoteur_Ventilation_Mecanique, RE2020.Extensions.EspaceTampon.IMoteur_Element_Systeme_Connecte_Espace_Tampon
    {

        #region Properties
        //***************************************************************************************
        // Propriétés et variables
        //***************************************************************************************
        protected double bb;

        // Issu du schéma aéraulique venant de l'interface
        //***********************************
        public abstract List<IMoteur_Ventil_Specifique_Repris> Ventil_Specifique_Repris_Collection { get; set; }
        /// <summary>
        /// Dispatch_Conso iterates both collections, so neither may be null when it is called.
        /// </summary>
        public abstract List<IMoteur_Ventil_Specifique_Souffle> Ventil_Specifique_Soufflage_Collection { get; set; }

        // Issu de l'interface
        public abstract Dictionary<RT_Poste_Conso_Ventil, double> Get_Conso();

        // Données propres à chaque système
        //**********************************
        public abstract ICOMETH_Data_Ventilation_Mecanique Data { get; set; }
        // Variables d'état de chaque système
        //********************************
        protected int m_Id_Et;
        public abstract int Id_Et { get; set; }

        // Débits retournés (dépend du système)
        protected int[] m_Ivent;
        public abstract int[] Ivent { get; set; }

        // L'hypothèse de calcul est la suivante: Le gain thermique sur le réseau est uniquement calculé pour l'air soufflé
        // et pour la partie de régulation commune (IDENTIQUE et SOUFFLAGE)
        // Les gains thermiques de chacune des parties sont à intégrer dans l'air repris ou extrait
        public abstract double H_vent { get; set; }


        // Variables output

        // Température de l'air en entrée générateur
        public abstract double T_Extrait { get; }

        // Débit d'air extrait
        public abstract double Qm_Air_Extrait { get; }


        /// <summary>
        /// Inside air temperature (C)
        /// </summary>
        public abstract double T_air_int_moy { get; }

        public abstract double T_melange { get; }


        /// <summary>
        /// Automation temperature (C) - heating control
        /// </summary>
        public abstract int Aut_Ch { get; }

        /// <summary>
        /// Automation temperature for free cooling (C)
        /// </summary>
        public abstract int Aut_Fr { get; }


        // Besoin de faire remonter ces gains thermiques en consommations
        // Pour un échangeur standard (2 dans _DF) ou un rectiinéaire, les ventilateurs lui sont intrinsèques et bouclent les gains thermiques sur l'échangeur
        // En revanhce pour les gains thermiques de la Q-chaud, cela doit amélioner les consommations de chauffage (Hors DF qui n'a pas de Q Chaud)
        // Cependant cela exprime bien les consommations de const de la régulation total du air ET de l'humidité
        // Une alternative aurait été de calculer un H vent centraluisé hors consommation mais il aurait fallu séparer certains auxi et cela augmentait la complexité du code
        // Cependant pour l'intégration du Qchaud datagrid des régulations, cela doit s'additionner dans les fichiers sans correction
        // correction clim uniquement, puisque l'air à recycler (antigel) peut consommer avec l'été sec, incluant l'été humide, en revanche lors d'une co
        // mbination clim+free-cooling ce ne sont pas les mêmes mécanismes ni les auxi
        public abstract double Q_Chaud { get; }

        public abstract double Q_Froid { get; }

        public abstract double Q_Chaud_Antigel { get; }
        public abstract double Q_Chaud_Humidificateur { get; }
        public abstract double Q_Chaud_Prechaud { get; }


        /// <summary>
        /// These hold the sums from the last Dispatch_Conso. A zero sum is stored as 1, so a reader
        /// cannot tell a zero total flow from a total of exactly 1.
        /// </summary>
        protected double Qv_Repris_Total { get; set; }
        protected double Qv_Souffle_Total { get; set; }



        

        protected int m_Aut_Eff_Ch;
        protected int m_Aut_Eff_Fr;


        #endregion

	    #region Constructor
 
        // le constructeur
        protected COMETH_Ventilation_Mecanique(COMETH.Data.Sortie.Ven.Data_Ventilations_Mecaniques.COMETH_Data_Sortie_Ventilation_Mecanique aData_Sortie_Ventilation_Mecanique)
            : base(aData_Sortie_Ventilation_Mecanique)
        {
        }

    
        #endregion

        //***************************************************************************************
        // Méthodes
        //***************************************************************************************

        //Calcul des productions de chaleur et consommations élec
        // Cette méthode bouclera sur les ventilateurs repris et soufflage
        //Implementation des methodes abstraites
        //calcul principal

        public abstract double B2nd { get; set; }
        public abstract void Run();

        // (1) Définit les variables C-E relatives au calculs des auxiliaires de ventilation 
        // (2) Définit les variables C-E relatives au calcul des consommations d'auxiliaires de ventilation RT2012
        public abstract void Run_PartieII_Init();


        // (1) Calcule les paramètres rapports_debits_repris et
        // rapports_debits_soufflage dans la collection des systèmes de ventilations.
        // Index calcul correspondant : ........2201
        //  n° de sous-partie................ :partie II : section V sous-partie 1
        public abstract void Run_PartieII_Run();

        //initialisation
        public abstract void Init();


        /// <summary>
        /// Splits the system's fan consumption across its fans in proportion to each fan's volume
        /// flow. Extracted fans share Aux_Ven_Repris by Qv_rep, and supply fans share
        /// Aux_Ven_Souffle by Qv_souf. For example, 100 shared between flows of 30 and 70 gives 30
        /// and 70. Get_Conso is called once per dispatch, after the reset.
        /// </summary>
        public void Dispatch_Conso()
        {
            //********************************************************************
            //Répartition de la conso totale entre les ventilateurs
            //********************************************************************
            //Initialisations
            foreach (IMoteur_Ventil_Specifique_Repris v in Ventil_Specifique_Repris_Collection)
            {
                // The shares are added with +=, so without this reset each call would add onto the
                // previous step's values.
                v.C_vent_Qv = 0;
            }
            foreach (IMoteur_Ventil_Specifique_Souffle v in Ventil_Specifique_Soufflage_Collection)
            {
                v.C_vent_Qv = 0;
            }

            // On récupère les consommations liées au système (y compris non proportionelles au débit)
            Dictionary<RT_Poste_Conso_Ventil, double> dico = Get_Conso();
			

            // The total is rebuilt on every call, because the flows change from step to step.
            Qv_Repris_Total = 0;
            foreach (IMoteur_Ventil_Specifique_Repris v in Ventil_Specifique_Repris_Collection)
            {
                Qv_Repris_Total += v.Qv_rep;
            }
            // En Eté sec, il n'y a pas de soufflage ou de repris donc risque de division par 0. Pour éviter de blocage, on s'en approche sans atteindre 0
            if (Qv_Repris_Total == 0)
                Qv_Repris_Total = 1;

            // The total is replaced only when it is exactly zero. With all flows at zero, every
            // share is then 0 × conso / 1 = 0, so nothing is assigned and no division by zero
            // occurs.
            foreach (IMoteur_Ventil_Specifique_Repris v in Ventil_Specifique_Repris_Collection)
            {
                // Get_Conso must return an Aux_Ven_Repris entry, or the dictionary lookup throws
                // KeyNotFoundException.
                v.C_vent_Qv += dico[RT_Poste_Conso_Ventil.Aux_Ven_Repris] * v.Qv_rep / Qv_Repris_Total;
            }


            // The same rule as for extracted fans applies: the total is reset before summing, and
            // a zero total becomes 1 below.
            Qv_Souffle_Total = 0;
            foreach (IMoteur_Ventil_Specifique_Souffle v in Ventil_Specifique_Soufflage_Collection)
            {
                Qv_Souffle_Total += v.Qv_souf;
            }          

            // En Hiver sec, il n'y a pas de soufflage ou de repris donc risque de division par 0. Pour éviter de blocage, on s'en approche sans atteindre 0
            if (Qv_Souffle_Total == 0)
                Qv_Souffle_Total = 1;


            foreach (IMoteur_Ventil_Specifique_Souffle v in Ventil_Specifique_Soufflage_Collection)
            {
                // Get_Conso must also return an Aux_Ven_Souffle entry. With a zero supply flow
                // every supply fan's share stays 0.
                v.C_vent_Qv += dico[RT_Poste_Conso_Ventil.Aux_Ven_Souffle] * v.Qv_souf / Qv_Souffle_Total;
            }
            /////////////////////////////////////////////////

        }

        #region Mécanismes de régulation sur débit

        #region Intégration libre de la ventillation min et max en mode détaillé

        #endregion




        public abstract double Cef_ven_souf_recalc_annuel { get; set; }     // Coeff d'efficacité ventilation soufflage recalculé en fonction du temps en tenant compte des contre emplois éventuels
        public abstract double Q_recup_echangeur_ventil_recalc_annuel { get; set; }     // Recalcul de la récupératon d'énergie de l'échangeur en fonction d'un taux de contre emplois     
        #endregion
    }
}
