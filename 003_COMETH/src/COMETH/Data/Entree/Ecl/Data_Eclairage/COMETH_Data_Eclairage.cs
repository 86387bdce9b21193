namespace COMETH.Data.Entree.Ecl.Data_Eclairage
{
    using System.Collections.Generic;
    using Math_GARTARA;
    using RE2020.Extensions;
    using COMETH.Moteur.Ecl.Eclairage;

    /// <summary>
    /// Data Eclairage.
    /// </summary>
    public class COMETH_Data_Eclairage : COMETH_Data_Input_Base, ICOMETH_Eclairage
    {


        #region fields
        /// <summary>
        /// Puissance eclairage total en W
        /// </summary>
        private double m_Pecl_tot = 0;

        /// <summary>
        /// Puissance eclairage auxiliaire en W
        /// </summary>
        private double m_Pecl_aux = 0;

        /// <summary>
        /// Fonction de conversion locale
        /// </summary>
        private double m_Crec_ecl_conv = 0;

        /// <summary>
        /// Fonction de recuperation relative radiative
        /// </summary>
        private double m_Crec_ecl_rad = 0;

        /// <summary>
        /// Fonction de recuperation relative non emissive
        /// </summary>
        private double m_Crec_ecl_non_emis = 0;

        /// <summary>
        /// Pourcentage bureau ouvert entre 8h-18h
        /// </summary>
        private double m_C1 = 0;

        /// <summary>
        /// Liste de points caractérisant la Courbe C2
        /// </summary>
        private List<COMETH_Point> m_Points_Courbe_C2;

        /// <summary>
        /// Indicateur d'eclairage relatif pour chaque GO
        /// </summary>
        private double[] m_Ind_Eclairage;

        /// <summary>
        /// Alocal : surface du local
        /// </summary>
        private double m_Alocal = 0;

        /// <summary>
        /// Ratio eclairage naturel : ratio bureau + indifférencié (inf. 12m)
        /// </summary>
        private double m_Ratio_ecl_nat = 0;

        /// <summary>
        /// Ratio eclairage local
        /// </summary>
        private double m_Rat_local = 0;

        /// <summary>
        /// Nombre de gradin d'eclairage pour un local bureau 
        /// </summary>
        private E_Fr_Grad_ecl m_Fr_Grad_ecl = E_Fr_Grad_ecl.Grad_sup_ou_egal_10;

        // Ajout RT2018
        private E_Type_Baie m_Type_baie;

        /// <summary>
        /// Type_baie and Type_volume have no initialiser, so both read as their enum's zero value
        /// until they are set.
        /// </summary>
        private E_Type_volume m_Type_volume;

        #endregion

        #region ICOMETH_Eclairage


        /// <summary>
        /// Indicateur d'eclairage relatif pour chaque GO
        /// </summary>
        public double[] Ind_Eclairage
        {
            // The getter returns the stored array itself, so a caller that writes into it changes
            // this object's per-GO values.
            get
            {
                // This array is not allocated here and stays null until it is assigned. Code that
                // indexes it before assignment throws.
                return m_Ind_Eclairage;
            }

            set
            {
                // The array passed in is kept, not copied, so the caller and this object share its
                // contents.
                m_Ind_Eclairage = value;
            }
        }

        /// <summary>
        /// Pecl_tot : Puissance totale cons eclairage W
        /// </summary>
        public double Pecl_tot
        {
            // Pecl_tot, Pecl_aux and the Crec values start at 0 and are stored as given, with no
            // range check.
            get
            {
                return this.m_Pecl_tot;
            }

            set
            {
                this.m_Pecl_tot = value;
            }
        }

        /// <summary>
        /// Pecl_aux : Puissance auxiliaire
        /// </summary>
        public double Pecl_aux
        {
            get
            {
                return this.m_Pecl_aux;
            }

            set
            {
                this.m_Pecl_aux = value;
            }
        }

        /// <summary>
        /// Crec_ecl_conv
        /// </summary>
        public double Crec_ecl_conv
        {
            get
            {
                return this.m_Crec_ecl_conv;
            }

            set
            {
                this.m_Crec_ecl_conv = value;
            }
        }

        /// <summary>
        /// Crec_ecl_rad : Fonction de recuperation relative radiative 
        /// </summary>
        public double Crec_ecl_rad
        {
            get
            {
                return this.m_Crec_ecl_rad;
            }

            set
            {
                this.m_Crec_ecl_rad = value;
            }
        }

        /// <summary>
        /// Fonction de recuperation relative non emissive 
        /// </summary>
        public double Crec_ecl_non_emis
        {
            get
            {
                return this.m_Crec_ecl_non_emis;
            }

            set
            {
                this.m_Crec_ecl_non_emis = value;
            }
        }

        /// <summary>
        /// Pourcentage bureau ouvert entre 8h-18h
        /// </summary>
        public double C1
        {
            // C1 is stored as given; nothing here checks that it is a percentage or falls in any
            // range.
            get
            {
                return m_C1;
            }

            set
            {
                this.m_C1 = value;
            }
        }

        /// <summary>
        /// Liste de points caractérisant la Courbe C2
        /// </summary>
        public List<COMETH_Point> Points_Courbe_C2
        {
            // The getter returns the stored list itself; adding or removing points through it
            // changes this object's C2 curve.
            get
            {
                // The list is null until it is assigned, since the constructor does not create it.
                return m_Points_Courbe_C2;
            }

            set
            {
                m_Points_Courbe_C2 = value;
            }
        }

        /// <summary>
        /// Alocal : surface du local 
        /// </summary>
        public double Alocal
        {
            // Alocal, Ratio_ecl_nat and Rat_local start at 0 and take any value without
            // validation.
            get
            {
                return m_Alocal;
            }

            set
            {
                this.m_Alocal = value;
            }
        }

        /// <summary>
        /// Ratio eclairage naturel : ratio bureau + indifférencié (inf. 12m)
        /// </summary>
        public double Ratio_ecl_nat
        {
            get
            {
                return m_Ratio_ecl_nat;
            }

            set
            {
                this.m_Ratio_ecl_nat = value;
            }
        }

        /// <summary>
        /// Ratio eclairage local
        /// </summary>
        public double Rat_local
        {
            get
            {
                return m_Rat_local;
            }

            set
            {
                this.m_Rat_local = value;
            }
        }

        /// <summary>
        /// Nombre de gradin d'eclairage pour un local bureau
        /// </summary>
        public E_Fr_Grad_ecl Nb_Gest_Ecl
        {
            // Nb_Gest_Ecl is backed by m_Fr_Grad_ecl and defaults to Grad_sup_ou_egal_10 when
            // nothing is assigned.
            get
            {
                return m_Fr_Grad_ecl;
            }

            set
            {
                this.m_Fr_Grad_ecl = value;
            }
        }

        /// <summary>
        /// Type de la baie 
        /// </summary>
        public E_Type_Baie Type_baie
        {
            get
            {
                return m_Type_baie;
            }

            set
            {
                this.m_Type_baie = value;
            }
        }

        /// <summary>
        /// Type du volume 0 volumé / 1 non volumé
        /// </summary>
        public E_Type_volume Type_volume
        {
            // Type_volume reads the enum's zero value until it is set.
            get
            {
                return m_Type_volume;
            }

            set
            {
                this.m_Type_volume = value;
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public COMETH_Data_Eclairage()
            : base()
        { 
        }

        #endregion

    }
}
