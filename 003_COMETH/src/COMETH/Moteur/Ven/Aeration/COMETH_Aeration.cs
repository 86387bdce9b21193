using System;

using COMETH.Moteur.Ven.Ventilation_Specifique;
using RE2020.Extensions.EspaceTampon;

namespace COMETH.Moteur.Ven.Aeration
{
    /// <summary>
    /// Classe du moteur d'aération
    /// </summary>
    class COMETH_Aeration : COMETH_Objet
    {
        #region ///MEMBRES PRIVES///
       
        /// <summary>
        /// Id espace tampon
        /// </summary>
        private int m_Id_Et;

        #endregion

        #region ///MEMBRES PROTEGES///

        /// <summary>
        /// Température de l'air neuf
        /// </summary>
        protected double m_T_AN;

        /// <summary>
        /// Température de l'air au souffle
        /// </summary>
        protected double m_T_air_souf;

        /// <summary>
        /// Hygrométrie de l'air au souffle
        /// </summary>
        protected double m_W_air_souf;

        /// <summary>
        /// Densité de l'air au souffle
        /// </summary>
        private double m_Rho_air_souf;

        #endregion

        #region ///MEMBRES INTERNES///

        /// <summary>
        /// Interface d'espace tampon
        /// </summary>
        private IMoteur_Espace_Tampon m_Espace_Tampon;

        /// <summary>
        /// Interface de ventilation spécifique de soufflage
        /// </summary>
        private COMETH_Ventil_Specifique_Souffle_Aeration m_Ventil_Specifique_Souffle;

        /// <summary>
        /// Interface de ventilation spécifique de duretour
        /// </summary>
        private COMETH_Ventil_Specifique_Repris_Aeration m_Ventil_Specifique_Repris;

        #endregion

        #region ///ACCESSEURS///

        /// <summary>
        /// Accesseur Id_Et
        /// </summary>
        public int Id_Et { get { return m_Id_Et; } set { m_Id_Et = value; } }

       /// <summary>
       /// Accesseur T_AN
       /// </summary>
        public double T_AN { get { return m_T_AN; } }

        /// <summary>
        /// Accesseur T_air_souf
        /// </summary>
        public double T_air_souf { get { return m_T_air_souf; } }

        /// <summary>
        /// Accesseur W_air_souf
        /// </summary>
        public double W_air_souf { get { return m_W_air_souf; } }

        /// <summary>
        /// Accesseur Rho_air_souf
        /// </summary>
        public double Rho_air_souf { get { return m_Rho_air_souf; } }

        /// <summary>
        /// Accesseur Espace_Tampon
        /// </summary>
        public IMoteur_Espace_Tampon Espace_Tampon
        {
            get
            {
                return m_Espace_Tampon;
            }
            set
            {
                // Assigning any value, null included, switches the fresh-air source to the buffer
                // space. After that, every Run reads m_Espace_Tampon.Theta, so the value must be
                // non-null.
                D_Calcul_Air_Neuf = Calcul_T_Air_Espace_Tampon;
                m_Espace_Tampon = value;
            }
        }

        /// <summary>
        /// Accesseur Ventil_Specifique_Souffle
        /// </summary>
        public COMETH_Ventil_Specifique_Souffle_Aeration Ventil_Specifique_Souffle
        {
            get
            {
                return m_Ventil_Specifique_Souffle;
            }
            set
            {
                m_Ventil_Specifique_Souffle = value;
            }
        }

        /// <summary>
        /// Accesseur Ventil_Specifique_Repris
        /// </summary>
        public COMETH_Ventil_Specifique_Repris_Aeration Ventil_Specifique_Repris
        {
            get
            {
                return m_Ventil_Specifique_Repris;
            }
            set
            {
                m_Ventil_Specifique_Repris = value;
            }
        }

        #endregion
        
        #region ///DELEGUE///

        /// <summary>
        /// Délégate permettant d'avoir la température et l'hygromètrie au souffle de l'espace tampon
        /// </summary>
        /// <returns></returns>
        private delegate double D_Temp_AN();

        /// <summary>
        /// Délégate permettant d'avoir la température et l'hygromètrie au souffle de l'espace tampon
        /// </summary>
        D_Temp_AN D_Calcul_Air_Neuf;

        #endregion

        #region ///CONSTRUCTEUR///

        /// <summary>
        /// Constructeur
        /// </summary>
        /// <param name="aAeration"></param>
        public COMETH_Aeration(ICOMETH_Aeration aAeration)
        {
            Copy(aAeration);
            // Outdoor air is the default fresh-air source. Only the Espace_Tampon setter replaces
            // it.
            D_Calcul_Air_Neuf = Calcul_T_Air_Ext;
        }

        #endregion

        #region ///METHODES///

        /// <summary>
        /// Copie l'objet passé en entrée dans la classe
        /// </summary>
        /// <param name="aAeration"></param>
        public void Copy(ICOMETH_Aeration aAeration)
        {
            // Only the index and the buffer-space id are taken. The buffer-space object itself has
            // to be assigned through Espace_Tampon.
            ba = aAeration.Index;
            m_Id_Et = aAeration.Espace_Tampon_Id;
        }

        /// <summary>
        /// Run l'aération horaire
        /// </summary>
        /// <param name="aTemp_int"></param>
        /// <param name="aW_int"></param>
        /// <param name="aRho_int"></param>
        public void Run(double aTemp_int, double aW_int, double aRho_int)
        {
            //Ventilation spécifique
            m_Ventil_Specifique_Souffle.Calcul_Debits_Volumiques();
            m_Ventil_Specifique_Repris.Calcul_Debits_Volumiques();

            //Températures
            m_Ventil_Specifique_Souffle.Temp_Souff = Calcul_Temperatures();
            // Calcul_Temperatures must run before Calcul_Rhosouf. The density is computed from the
            // m_T_AN value the delegate sets.
            m_Ventil_Specifique_Souffle.W_Souff = Calcul_Humidite();
            m_Ventil_Specifique_Souffle.Rho_Souff = Calcul_Rhosouf();
            // The extract side takes the indoor state passed in. The supply side takes outdoor or
            // buffer-space air.
            m_Ventil_Specifique_Repris.Temp_Int = aTemp_int;
            m_Ventil_Specifique_Repris.W_Int = aW_int;
            m_Ventil_Specifique_Repris.Rho_Int = aRho_int;

            // The exchange type and all supply and extract states are set first. The mass-flow
            // calculations therefore come last.
            m_Ventil_Specifique_Souffle.Set_Type_Echange_Air(RE2020.Extensions.Enums.E_Type_Echange_Air.Aeration);
            m_Ventil_Specifique_Repris.Set_Type_Echange_Air(RE2020.Extensions.Enums.E_Type_Echange_Air.Aeration);
            m_Ventil_Specifique_Souffle.Calcul_Massique_Specifique();
            m_Ventil_Specifique_Repris.Calcul_Massique_Specifique();
        }

        /// <summary>
        /// Calcul de température appelée si design d'aeration renseigné
        /// </summary>
        /// <returns></returns>
        private double Calcul_Temperatures()
        {
            // This is whichever source the constructor or the Espace_Tampon setter chose last.
            m_T_air_souf = D_Calcul_Air_Neuf();
            return m_T_air_souf;
        }

        /// <summary>
        /// Calcul de température appelée si design d'aeration non renseigné
        /// </summary>
        /// <returns></returns>
        private double Calcul_T_Air_Ext()
        {
            m_T_AN = Climat.Theta_ext.Valeur;
            return m_T_AN;
        }

        /// <summary>
        /// Calcul de température appelée si design d'aeration renseigné
        /// </summary>
        /// <returns></returns>
        private double Calcul_T_Air_Espace_Tampon()
        {
            m_T_AN = m_Espace_Tampon.Theta;
            return m_T_AN;
        }

        /// <summary>
        /// Calcul d 'humidité
        /// </summary>
        /// <returns></returns>
        private double Calcul_Humidite()
        {
            // Humidity always comes from the outdoor climate, even when the temperature comes from
            // the buffer space.
            m_W_air_souf = Climat.Wesite.Valeur;
            return m_W_air_souf;
        }

        /// <summary>
        /// Calcul de la masse volumique du souffle
        /// </summary>
        /// <returns></returns>
        private double Calcul_Rhosouf()
        {
            // This is ideal-gas density in kg/m³ with T in °C. For example, T = 20 gives 350.4/293
            // ≈ 1.196. It is undefined at T = -273.
            m_Rho_air_souf = 350.4 / (273 + m_T_AN);
            return m_Rho_air_souf;
        }
        #endregion
    }
}
