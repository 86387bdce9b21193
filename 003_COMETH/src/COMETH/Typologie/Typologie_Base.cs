using System;
using RE2020.Extensions;
using COMETH.Moteur.Cadenceur;

namespace COMETH.Typologie
{
    /// <summary>
    /// Per-typology settings: setpoints, availability, occupancy, internal gains and indicator
    /// arrays. Nothing checks array lengths or contents, and every array stays null until a caller
    /// assigns it.
    /// </summary>
    public class Typologie_Base
    {
        /// <summary>
        /// Both offsets default to 0 until set.
        /// </summary>
        private float m_theta_iich_Plus = 0;
        private float m_theta_iifr_Plus = 0;

        /// <summary>
        /// Starts at the enum's default value, which decides the delegate the constructor binds.
        /// </summary>
        private RT_Type_Calcul_Rouv_Manuel m_Type_Calcul_Rouv_Manuel;

        /// <summary>
        /// Consigne de chauffage de base traduisant le fonctionnement du bâtiment
        /// </summary>
        private float[] m_Theta_iich;

        /// <summary>
        /// Consigne de froid de base traduisant le fonctionnement du bâtiment
        /// </summary>
        private float[] m_Theta_iifr;

        
        /// <summary>
        /// Defaults to 0 until assigned. Any Int32 is accepted, not only the four codes listed on
        /// I_Hebergement.
        /// </summary>
        private int m_I_Hebergement;

        /// <summary>
        /// Attribut d'indisponibilté de l'installation
        /// </summary>
        private float[] m_I_vac;

        /// <summary>
        /// Attribut d'indisponibilté de l'installation (pour l'ECS)
        /// </summary>
        private float[] m_I_vac_ECS;


        /// <summary>
        /// Nombre d'occupant par zone du bâtiment
        /// </summary>
        private float[] mNbOccZone;

        /// <summary>
        /// Attribut qui fournit les apports internes de chaleur par unité de surface
        /// Partie convective
        /// </summary>
        private float[] mApportChaleurConvZone;


        /// <summary>
        /// Attribut qui fournit les apports internes de chaleur par unité de surface
        /// Partie radiative
        /// </summary>
        private float[] mApportChaleurRadZone;

        /// <summary>
        /// Attribut qui contient la terme lié à la mobilité saisonnière
        /// </summary>
        public Double[] Mobilite { get; set; }

        /// <summary>
        /// Attribut qui contient la consommation des équipements (ANNEXE 4)
        /// </summary>
        public Double[] Consommation_autres_equipements { get; set; }

        /// <summary>
        /// Attribut d'apports internes de chaleur par unité de surface du aux occupants
        /// Partie convective
        /// </summary>
        private float[] mApportChaleurConvOccZone;

        /// <summary>
        /// Attribut d'apports internes de chaleur par unité de surface du aux occupants
        /// Partie radiative
        /// </summary>
        private float[] mApportChaleurRadOccZone;

        /// <summary>
        /// Attribut d'apports internes d'humidité par unité de surface du aux occupants
        /// </summary>
        private float[] mApportHumiditeOccZone;

        /// <summary>
        /// Attribut d'apports internes de chaleur par unité de surface du aux procédés
        /// Partie convective
        /// </summary>
        private float[] mApportChaleurConvProcZone;

        /// <summary>
        /// Attribut d'apports internes de chaleur par unité de surface du aux procédés
        /// Partie radiative
        /// </summary>
        private float[] mApportChaleurRadProcZone;

        /// <summary>
        /// Attribut d'apports internes d'humidité par unité de surface du aux procédés
        /// </summary>
        private float[] mApportHumiditeProcZone;


        /// <summary>
        /// Indicateur de ventilation forcée
        /// </summary>
        private int[]   mIndVentZone;

        /// <summary>
        /// Indicateur d'éclairage
        /// </summary>
        private float[] mIndEclairageZone;

        /// <summary>
        /// Indicateur d'occupation
        /// </summary>
        private float[] mIndOccupationZone;


        private float[] m_IndChaud;
        private float[] m_IndFroid;

        private double[] m_ah;
        private double m_a;

        private int m_Nb_occ_ref;
        private double m_nu;

        private float[] m_IndOccGpm;


        /// <summary>
        /// The delegate is bound here from the enum's default value. A value assigned later through
        /// Type_Calcul_Rouv_Manuel has no effect until Init_Calcul_Rouv_Manuel is called again.
        /// </summary>
        public Typologie_Base()
        {
            Init_Calcul_Rouv_Manuel();
        }

        /// <summary>
        /// Null until a matching case binds it, and invoking it while null throws
        /// NullReferenceException.
        /// </summary>
        internal Typologie_Base.D_Calcul_Rouv_Manuel_Type Calcul_Rouv_Manuel;
        /// <summary>
        /// A type with no matching case leaves the previously bound delegate in place.
        /// </summary>
        public void Init_Calcul_Rouv_Manuel()
        {
            switch (m_Type_Calcul_Rouv_Manuel)
            {
                case RT_Type_Calcul_Rouv_Manuel.AUTRE:
                    Calcul_Rouv_Manuel = new D_Calcul_Rouv_Manuel_Type(Calcul_Rouv_Manuel_Autre);
                    break;
                case RT_Type_Calcul_Rouv_Manuel.Hotel_Res_Secondaire_FJT_CiteU_EtbSanitaire:
                    Calcul_Rouv_Manuel = new D_Calcul_Rouv_Manuel_Type(Calcul_Rouv_Manuel_Hotel_Res_Secondaire_FJT_CiteU_EtbSanitaire);
                    break;
            }
        }

        ~Typologie_Base()
        {
            Theta_iich = null;
            Theta_iifr = null;
            m_I_vac = null;
            mNbOccZone = null;
            ApportChaleurConvZone = null;
            ApportChaleurRadZone = null;
            Consommation_autres_equipements = null;
            mApportChaleurConvOccZone = null;
            mApportChaleurRadOccZone = null;
            mApportHumiditeOccZone = null;
            mApportChaleurConvProcZone = null;
            mApportChaleurRadProcZone = null;
            mApportHumiditeProcZone = null;
            mIndVentZone = null;
            mIndEclairageZone = null;
            mIndOccupationZone = null;
            m_IndChaud = null;
            m_IndFroid = null;
            m_ah = null;
            m_IndOccGpm = null;
        }

        #region Delegates methodes
        /// <summary>
        /// Signature shared by every Rouv rule: the current value, the period of the day, the
        /// season and the previous step's value.
        /// </summary>
        internal delegate double D_Calcul_Rouv_Manuel_Type(Double aRouv, RT_Periode_Journee aPeriode, E_Saison aSaison, Double aRouv_h_1);

        /// <summary>
        /// Returns aRouv unchanged; the period, season and previous value are ignored.
        /// </summary>
        internal Double Calcul_Rouv_Manuel_Autre(Double aRouv, RT_Periode_Journee Periode, E_Saison aSaison, Double aRouv_h_1)
        {
            return aRouv;
        }

        /// <summary>
        /// Gives the same result as Calcul_Rouv_Manuel_Autre: aRouv passes through unchanged.
        /// </summary>
        internal Double Calcul_Rouv_Manuel_Hotel_Res_Secondaire_FJT_CiteU_EtbSanitaire(Double aRouv, RT_Periode_Journee aPeriode, E_Saison aSaison, Double aRouv_h_1)
        {
            return aRouv;
        }
        #endregion

        #region Accesseurs (getters et setters)


        public float theta_iich_Plus
        {
            get { return m_theta_iich_Plus; }
            set { m_theta_iich_Plus = value; }
        }
        public float theta_iifr_Plus
        {
            get { return m_theta_iifr_Plus; }
            set { m_theta_iifr_Plus = value; }
        }
        
        public float[] Theta_iich
        {
            // The setter keeps the caller's array reference, not a copy. Later edits by either
            // side are seen by both, and the same holds for every array property here.
            set { m_Theta_iich = value; }
            get { return m_Theta_iich; }
        }
        public float[] Theta_iifr
        {
            set { m_Theta_iifr = value; }
            get { return m_Theta_iifr; }
        }


        /// <summary>
        /// Acceseseur associé à l'attribut Nombre d'occupants par zone.
        /// </summary>
        public float[] NbOccZone
        {
            set { mNbOccZone = value; }
            get { return mNbOccZone; }
        }

        /// <summary>
        /// Acceseseur associé à l'attribut Apports de chaleur internes convectifs.
        /// </summary>
        public float[] ApportChaleurConvZone
        {
            set { mApportChaleurConvZone = value; }
            get { return mApportChaleurConvZone; }
        }

        /// <summary>
        /// Acceseseur associé à l'attribut Apports de chaleur internes radiatifs.
        /// </summary>
        public float[] ApportChaleurRadZone
        {
            set { mApportChaleurRadZone = value; }
            get { return mApportChaleurRadZone; }
        }

        /// <summary>
        /// Acceseseur associé à l'attribut Apports de chaleur internes occupants convectifs.
        /// </summary>
        public float[] ApportChaleurConvOccZone
        {
            set { mApportChaleurConvOccZone = value; }
            get { return mApportChaleurConvOccZone; }
        }

        /// <summary>
        /// Acceseseur associé à l'attribut Apports de chaleur internes occupant radiatifs.
        /// </summary>
        public float[] ApportChaleurRadOccZone
        {
            set { mApportChaleurRadOccZone = value; }
            get { return mApportChaleurRadOccZone; }
        }

        /// <summary>
        /// Acceseseur associé à l'attribut Apports d'humidité internes occupants.
        /// </summary>
        public float[] ApportHumiditeOccZone
        {
            set { mApportHumiditeOccZone = value; }
            get { return mApportHumiditeOccZone; }
        }

        /// <summary>
        /// Acceseseur associé à l'attribut Apports de chaleur internes procédé convectifs.
        /// </summary>
        public float[] ApportChaleurConvProcZone
        {
            set { mApportChaleurConvProcZone = value; }
            get { return mApportChaleurConvProcZone; }
        }

        /// <summary>
        /// Acceseseur associé à l'attribut Apports de chaleur internes procédé radiatifs.
        /// </summary>
        public float[] ApportChaleurRadProcZone
        {
            set { mApportChaleurRadProcZone = value; }
            get { return mApportChaleurRadProcZone; }
        }

        /// <summary>
        /// Acceseseur associé à l'attribut Apports d'humidité internes procédés.
        /// </summary>
        public float[] ApportHumiditeProcZone
        {
            set { mApportHumiditeProcZone = value; }
            get { return mApportHumiditeProcZone; }
        }

        /// <summary>
        /// Acceseseur associé à l'attribut 'ventilation forcée à débit d'air variable'.
        /// </summary>
        public int[] IndVentZone
        {
            set { mIndVentZone = value; }
            get { return mIndVentZone; }
        }

        /// <summary>
        /// Acceseseur associé à l'attribut Indicateur d'occupation.
        /// </summary>
        public float[] IndOccZone
        {
            set { mIndOccupationZone = value; }
            get { return mIndOccupationZone; }
        }

        /// <summary>
        /// Acceseseur associé à l'attribut Indicateur d'éclairage.
        /// </summary>
        public float[] IndEclairageZone
        {
            set { mIndEclairageZone = value; }
            get { return mIndEclairageZone; }
        }

        /// <summary>
        /// Acceseseur associé à l'attribut 'Etat allumage des émetteurs de chaleur'.
        /// </summary>
        public float[] IndChaud
        {
            set { m_IndChaud = value; }
            get { return m_IndChaud; }
        }

        /// <summary>
        /// Acceseseur associé à l'attribut 'Etat vacances des installations de chauffage'.
        /// </summary>
        public float[] Ind_vac
        {
            // Ind_vac and Ind_vac_ECS are separate arrays; setting one leaves the other untouched.
            set { m_I_vac = value; }
            get { return m_I_vac; }
        }

        public float[] Ind_vac_ECS
        {
            set { m_I_vac_ECS = value; }
            get { return m_I_vac_ECS; }
        }

        /// <summary>
        /// Acceseseur associé à l'attribut 'Etat allumage des émetteurs de froid'.
        /// </summary>
        public float[] IndFroid
        {
            set { m_IndFroid = value; }
            get { return m_IndFroid; }
        }

        public Double[] ah
        {
            set { m_ah = value; }
            get { return m_ah; }
        }

        public Double a
        {
            set { m_a = value; }
            get { return m_a; }
        }
        /// <summary>
        /// Acceseseur associé à l'attribut qui fournit le nombre d’occupant choisi pour le chauﬀage et la ventilation dans ERASME
        /// </summary>
        public Int32 Nb_occ_ref
        {
            // Defaults to 0 until assigned.
            set { m_Nb_occ_ref = value; }
            get { return m_Nb_occ_ref; }
        }

        public Double nu
        {
            set { m_nu = value; }
            get { return m_nu; }
        }

        /// <summary>
        /// Cet attribut fournit un état de présences ou non dans le cadre des tests de vérification de conformité de la réalisation des groupes par mesures prises, l’indicateur est associté au nombre
        /// de personne de GPM
        /// </summary>
        public float[] IndOccGpm
        {
            set { m_IndOccGpm = value; }
            get { return m_IndOccGpm; }
        }

        /// <summary>
        /// Indicateur le type d'hébergement utilisé (TIC_Tertiaire=-1 ; Indiv=0 ; Coll=1 ; Ref=2) 
        /// </summary>
        public Int32 I_Hebergement
        {
            get { return m_I_Hebergement; }
            set { m_I_Hebergement = value; }
        }

        public RT_Type_Calcul_Rouv_Manuel Type_Calcul_Rouv_Manuel
        {
            // Assigning does not rebind Calcul_Rouv_Manuel. Call Init_Calcul_Rouv_Manuel
            // afterwards for the new type to take effect.
            set { m_Type_Calcul_Rouv_Manuel = value; }
            get { return m_Type_Calcul_Rouv_Manuel; }
        }
        #endregion
    }
}
