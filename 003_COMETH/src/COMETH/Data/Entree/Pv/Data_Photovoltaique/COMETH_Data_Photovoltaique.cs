using System.Collections.Generic;

namespace COMETH.Data.Entree.Pv.Data_Photovoltaique
{
    // <summary> Classe de données d'entree Capteur_PV </summary>
    public class COMETH_Data_Capteur_PV : COMETH_Data_Input_Base, Moteur.Pv.Photovoltaique.ICOMETH_Capteur_PV
    {
        #region Propriétés
        /*GLOBAL*/
        /// <summary> Coefficient de correction de température CT </summary> 
        public double Ct { get; set; }

        /// <summary> Caractéristiques du capteur PV - Rendement nominal </summary> 
        public double RendStc { get; set; }

        /// <summary> Coefficient de correction correction de basse lumière CS </summary> 
        public double CorBasseLumiere { get; set; }
        /* UTILS */

        /// <summary> Identifiant Mask </summary> 
        public int[] Id_Mas { get; set; }

        /// <summary> CoefReducSolaire </summary> 
        public double CoefReducSolaire { get; set; }

        /* IPHO*/
        /// <summary> Coefficient de correction correction de l’ombrage mobile CRPO </summary> 
        public double Mu { get; set; }

        /// <summary> NOCT </summary> 
        public double NOCT { get; set; }

        /// <summary> Pc </summary> 
        public double Pc { get; set; }

        /// <summary> U2 </summary> 
        public double U2 { get; set; }

        /// <summary> DeltaThetaCR </summary> 
        public double DeltaThetaCR { get; set; }

        /// <summary> U1 </summary> 
        public double U1 { get; set; }

        /// <summary> Fr </summary> 
        public double Fr { get; set; }

        /// <summary> Fm </summary> 
        public double Fm { get; set; }
        
        /// <summary> Coefficient de correction de l'inclinaison et l'orientation F </summary> 
        public double F { get; set; }

        /// <summary> Identifiant Orientation </summary> 
        public int Id_Ori { get; set; }

        /// <summary> Nombre capteur </summary> 
        public int Nb_capteurs_PV { get; set; }

        #endregion Propriétés
    }

    /// <summary> collection pour stocker les Capteur_PV </summary>
    /// <remarks> Liste des Ondulateur_PV_Capteur_PV  </remarks>
    public class COMETH_Data_Capteur_PV_Collection : RE2020.Extensions.COMETH_Data_Base_Collection<COMETH_Data_Capteur_PV>
    {
        #region Constructeurs

        /// <summary> Constructeur </summary>
        public COMETH_Data_Capteur_PV_Collection()
            : base()
        {
        }

        #endregion
    }

    // <summary> Classe de données d'entree Onduleur_PV </summary>
    public class COMETH_Data_Onduleur_PV : COMETH_Data_Input_Base, Moteur.Pv.Photovoltaique.ICOMETH_Onduleur_PV
    {
        #region Variables

        /// <summary> Fm de l'onduleur </summary>
        private double m_Fm = 0;

        /// <summary> Ppv de l'onduleur </summary>
        private double m_Ppv = 0;

        /// <summary>
        /// The constructor allocates 7 rows by 2 columns, zero-filled. The setter below replaces
        /// the array without checking its size, so readers cannot rely on 7 rows once Rend_Onduleur
        /// has been assigned.
        /// </summary>
        private double[,] m_Rend_Onduleur;
        /// <summary>
        /// This is created empty in the constructor, so a new onduleur iterates zero capteurs
        /// instead of failing. Assigning null through DataCapteursPV makes ICapteur_PV_iterator
        /// throw.
        /// </summary>
        private COMETH_Data_Capteur_PV_Collection m_Capteur_PV_Collection;

        #endregion

        #region Constructeur

        /// <summary>
        /// Fm and Ppv start at 0 and Pac_Onduleur at its default of 0, so an onduleur that is never
        /// filled in contributes zero rather than failing.
        /// </summary>
        public COMETH_Data_Onduleur_PV()
            : base()
        {
            m_Name = "onduleur_pv";
            m_Rend_Onduleur = new double[7, 2];
            m_Capteur_PV_Collection = new COMETH_Data_Capteur_PV_Collection();
        }
        #endregion Constructeur

        #region Propriétés
        /// <summary> Tableau des valeurs de rendement de char... </summary>/
        public double[,] Rend_Onduleur
        {
            get
            {
                return m_Rend_Onduleur;
            }
            set
            {
                m_Rend_Onduleur = value;
            }
        }

        /// <summary> Caractéristiques de l'onduleur - Puissance AC nominale </summary> 
        public double Pac_Onduleur { get; set; }

        /// <summary> PPV de l'onduleur </summary> 
        public double Ppv
        {
            get
            {
                return m_Ppv;
            }
            set
            {
                m_Ppv = value;
            }
        }

        /// <summary> Fm de l'onduleur </summary> 
        public double Fm
        {
            get
            {
                return m_Fm;
            }
            set
            {
                m_Fm = value;
            }
        }

        /// <summary> Collection des capteurs
        /// <remarks>Liste des capteurs de l'onduleurs</remarks> </summary>
        public COMETH_Data_Capteur_PV_Collection DataCapteursPV
        {
            get
            {
                return m_Capteur_PV_Collection;
            }
            set
            {
                m_Capteur_PV_Collection = value;
            }
        }


        #endregion Propriétés


        #region IEnumerateur

        /// <summary> Itérateur capteur PV  </summary>
        public IEnumerator<Moteur.Pv.Photovoltaique.ICOMETH_Capteur_PV> ICapteur_PV_iterator
        {
            get
            {
                // Each read builds a new list and returns an enumerator positioned before its
                // first item. Capteurs added to the collection afterwards do not appear in an
                // enumerator already taken. The list holds the same capteur objects, not copies.
                List<Moteur.Pv.Photovoltaique.ICOMETH_Capteur_PV> tLS = new List<Moteur.Pv.Photovoltaique.ICOMETH_Capteur_PV>();
                for (int i = 0; i < m_Capteur_PV_Collection.Count; i++)
                {
                    tLS.Add(m_Capteur_PV_Collection[i]);
                }
                return tLS.GetEnumerator();
            }
        }
        #endregion IEnumerateur
     

    }

    /// <summary> collection pour stocker les Onduleur_PV </summary>
    /// <remarks> Liste des Ondulateur_PV_Capteur_PV  </remarks>
    public class COMETH_Data_Onduleur_PV_Collection : RE2020.Extensions.COMETH_Data_Base_Collection<COMETH_Data_Onduleur_PV>
    {
        #region Constructeurs

        /// <summary> Constructeur </summary>
        public COMETH_Data_Onduleur_PV_Collection()
            : base()
        {
        }
        #endregion
    }

    // <summary> Classe de données d'entree PV_install </summary>
    public class COMETH_Data_PV_install : COMETH_Data_Input_Base, Moteur.Pv.Photovoltaique.ICOMETH_PV_install
    {
        #region Variables
        /// <summary>
        /// Created empty in the constructor. A null assigned through DataOnduleurPV makes
        /// IOnduleur_PV_iterator throw.
        /// </summary>
        private COMETH_Data_Onduleur_PV_Collection m_Onduleur_PV_Collection;
        #endregion Variables

        #region Constructeur

        public COMETH_Data_PV_install()
            : base()
        {
            m_Name = "pv_install";
            m_Onduleur_PV_Collection = new COMETH_Data_Onduleur_PV_Collection();
        }
        #endregion Constructeur

        #region Propriétés
        /// <summary> Collection des onduleurs
        /// <remarks>Liste des onduleurs</remarks> </summary>
        public COMETH_Data_Onduleur_PV_Collection DataOnduleurPV
        {
            get
            {
                return m_Onduleur_PV_Collection;
            }
            set
            {
                m_Onduleur_PV_Collection = value;
            }
        }

        #endregion Propriétés

        #region IEnumerator
        /// <summary> Itérateur des onduleurs PV </summary>
        public IEnumerator<Moteur.Pv.Photovoltaique.ICOMETH_Onduleur_PV> IOnduleur_PV_iterator
        {
            get
            {
                // This is a snapshot of the onduleurs at the moment of the read, so later changes
                // to DataOnduleurPV are not seen by an enumerator already handed out.
                List<Moteur.Pv.Photovoltaique.ICOMETH_Onduleur_PV> tLS = new List<Moteur.Pv.Photovoltaique.ICOMETH_Onduleur_PV>();
                for (int i = 0; i < m_Onduleur_PV_Collection.Count; i++) tLS.Add(m_Onduleur_PV_Collection[i]);
                return tLS.GetEnumerator();
            }
        }
        #endregion IEnumerateur

    }

    /// <summary> collection pour stocker les PV_install </summary>
    // <remarks> Liste des PV_install  </remarks>
    public class COMETH_Data_PV_install_Collection : RE2020.Extensions.COMETH_Data_Base_Collection<COMETH_Data_PV_install>
    {
        #region Constructeurs

        /// <summary> Constructeur </summary>
        public COMETH_Data_PV_install_Collection()
            : base()
        {
        }

        #endregion
    }
}
