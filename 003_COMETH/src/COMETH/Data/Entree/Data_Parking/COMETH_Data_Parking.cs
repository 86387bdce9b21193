using System;
using RE2020.Extensions;
using COMETH.Moteur.Gen.Parking;

namespace COMETH.Data.Entree.Data_Parking
{
    /// <summary>
    /// Classe des données des parkings
    /// </summary>
    [Serializable()]
    public class COMETH_Data_Parking : COMETH_Data_Input_Base, ICOMETH_Parking , IObjetBase
    {
        #region Members

        /// <summary>
        /// Type de parkings
        /// </summary>
        public E_Type_Parking Type_Parking { get; set; }

        /// <summary>
        /// Nombre de journées d'utilisation
        /// </summary>
        private int[] m_NbjO;

        /// <summary>
        /// Constructeur COMETH_Data_Parking
        /// </summary>
        public COMETH_Data_Parking()
        {
            // Fixed label shared by every parking. Only NbjO is allocated here, and the Plag
            // arrays stay null until assigned.
            m_Name = "parking";
            // 365 entries, all 0 until filled, with valid indexes from 0 to 364.
            m_NbjO = new int[365];
        }

        /// <summary>
        /// Nombre de journées d'utilisation
        /// </summary>
        public int[] NbjO
        {
            get { return m_NbjO; }
            // The setter stores the given array reference without copying or checking its length.
            // The 365 entries hold only until another array, or null, is assigned.
            set { m_NbjO = value; }
        }

        /// <summary>
        /// Puissance installée des ventilateur pour les parkings clos
        /// </summary>
        public Double Pec_ins { get; set; }

        /// <summary>
        /// Plages horaires d'ouverture de semaine
        /// </summary>
        public int[] PlagOse { get; set; }

        /// <summary>
        /// Plages horaires d'ouverture de week end
        /// </summary>
        public int[] PlagOwe { get; set; }

        /// <summary>
        /// Plages déclenchantes de semaine
        /// </summary>
        public int[] PlagDse { get; set; }

        /// <summary>
        /// Plages déclenchantes de week end
        /// </summary>
        public int[] PlagDwe { get; set; }

        /// <summary>
        /// Température extérieure
        /// </summary>
        public int Ex { get; set; }

        /// <summary>
        /// Typologie d'usage
        /// </summary>
        public E_Typologie_Parking Type_Usage { get; set; }

        /// <summary>
        /// Nombre moyen de places de stationnement
        /// </summary>
        public int Net { get; set; }

        /// <summary>
        /// Nombre d'entrée par place par jour
        /// </summary>
        public Double Npl { get; set; }

        /// <summary>
        /// Dvent1, Dvent2, Pvent1, Pvent2 and Pvent600 are independent doubles. No relation between
        /// them is enforced here, and each is 0.0 until set.
        /// </summary>
        public Double Dvent1 { get; set; }

        public Double Dvent2 { get; set; }

        public Double Pvent1 { get; set; }

        public Double Pvent2 { get; set; }

        public Double Pvent600 { get; set; }

        /// <summary>
        /// Région
        /// </summary>
        public int Reg { get; set; }

        /// <summary>
        /// Vrai si paramètres d'éclairages et de journées d'ouverture aux normes
        /// </summary>
        public bool IsParamEclJoDefaut { get; set; }

        /// <summary>
        /// Vrai si heures d'ouverture correspondent aux paramètres d'éclairages 
        /// </summary>
        public bool IsParamEclHoDefaut { get; set; }

        /// <summary>
        /// Vrai si heures déclenchantes correspondent aux paramètres des programmations par défaut
        /// </summary>
        public bool IsParamEclHdDefaut { get; set; }

        /// <summary>
        /// Vrai si puissance des ventilateur correspondent aux paramètres des programmations par défaut
        /// </summary>
        public bool IsParamEclPuisDefaut { get; set; }

        /// <summary>
        /// Vrai si parking ventilé
        /// </summary>
        public bool IsParamVentilationDefaut { get; set; }

        /// <summary>
        /// Vrai si la ventilation est ventilé avec habitation
        /// </summary>
        public bool IsParamVentilationHabDefaut { get; set; }

        /// <summary>
        /// Vrai si org_usage est vrai et t = Residentiel ou MixteResidentielBureau
        /// </summary>
        public bool IsVent { get; set; }
        #endregion
    }
}
