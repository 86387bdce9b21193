using System;
using System.Linq;

using RE2020.Extensions;
using RE2020.Extensions.Enums;
using RE2020.Extensions.EspaceTampon;
using RE2020.Extensions.PlugOut;
using COMETH.Extensions.Enums.Bat;
using COMETH.Moteur.Bat.Protection_Solaire;
using COMETH.Moteur.Bat.Gestion_Ouverture;
using COMETH.Moteur.Bat.Baie.Gestion;
using COMETH.Data.Sortie.Bat.Data_Baie;

namespace COMETH.Moteur.Bat.Baie
{
    /// <summary>
    /// Gère le calcul de la surchauffe de la baie 
    /// </summary>
    public class COMETH_Baie : COMETH_Objet, IMoteur_Element_Enveloppe_Connecte_EspaceTampon, IMoteur_Baie
    {
        #region Fields

        /// <summary>
        /// Surface de la baie
        /// </summary>
        private double m_Ab = 0;

        /// <summary>
        /// Nombre de baies identiques
        /// </summary>
        private double m_Bb = 0;

        /// <summary>
        /// Identifiant d'orientation
        /// </summary>
        private int m_Id_Ori = 0;

        /// <summary>
        /// Facteur de transmission dans le spectre solaire sur l'année sans protection 
        /// </summary>
        private double m_Sw1_sp_annee = 0;

        /// <summary>
        /// Facteur d'absorption simple tránsmis vers l'extérieur sans protection sur l'année 
        /// </summary>
        private double m_Sw2_sp_annee = 0;

        /// <summary>
        /// Facteur d'absorption double tránsmis vers l'intérieur sans protection sur l'année 
        /// </summary>
        private double m_Sw3_sp_annee = 0;

        /// <summary>
        /// Facteur de transmission ddans le spectre solaire en été sans protection 
        /// </summary>
        private double m_Sw1_sp_ete = 0;

        /// <summary>
        /// Facteur d'absorption simple tránsmis vers l'extérieur sans protection en été 
        /// </summary>
        private double m_Sw2_sp_ete = 0;

        /// <summary>
        /// Facteur d'absorption double tránsmis vers l'intérieur sans protection en été 
        /// </summary>
        private double m_Sw3_sp_ete = 0;

        /// <summary>
        /// coefficient k vertical
        /// </summary>
        private double m_Uap_Vert = 0;

        /// <summary>
        /// coefficient k vertical pour le rayonnement
        /// </summary>
        private double m_Usp_Vert = 0;

        /// <summary>
        /// coefficient k horizontal
        /// </summary>
        private double m_Uap_Horiz = 0;

        /// <summary>
        /// coefficient k horizontal pour le rayonnement
        /// </summary>
        private double m_Usp_Horiz = 0;

        /// <summary>
        /// Identifiant du masque proche
        /// </summary>
        private int[] m_Id_Mas;

        /// <summary>
        /// Facteur de transmission des menuiseries
        /// </summary>
        private double m_Flf;

        /// <summary>
        /// Transmission lumineuse sans protection (Tli_sp)
        /// </summary>
        private double m_Tli_sp;

        /// <summary>
        /// Transmission lumineuse sans protection (Tlid_sp)
        /// </summary>
        private double m_Tlid_sp;

        /// <summary>
        /// Ratio d'ouverture maximal
        /// </summary>
        private double m_Rouvmax;

        /// <summary>
        /// Gestion_PM 
        /// </summary>
        private COMETH_CTRL_Assemblage_Gestion_PM m_Gestion_Protection_Mobile = null;

        /// <summary>
        /// Collection des protections mobiles de la baie
        /// </summary>
        private COMETH_Protection_Mobile_Collection m_Protection_Mobile_Collection;

        /// <summary>
        /// Gestion de l'ouverture des baies
        /// </summary>
        private I_COMETH_Gestion_Ouverture_Baies m_Gestion_Ouverture;

        /// <summary>
        /// Données de sortie de la baie
        /// </summary>
        private COMETH_Data_Sortie_Baie m_Data_Sortie_Baie;

        /// <summary>
        /// Détermine si la baie a une protection mobile extérieure
        /// </summary>
        private bool m_Prot_Ext;

        /// <summary>
        /// Facteur de pression du vent en baie
        /// </summary>
        private double[][] m_Cpr;

        /// <summary>
        /// Identifiant d'espace tampon
        /// </summary>
        private int m_Id_Et;

        /// <summary>
        /// Type de baie
        /// </summary>
        private E_Type_Baie m_Type_Baie;

        /// <summary>
        /// Rayonnement solaire incident sur la baie
        /// </summary>
        public double m_Isr;

        /// <summary>
        /// coefficient k avec protection
        /// </summary>
        private double m_Uap;

        /// <summary>
        /// coefficient k sans protection
        /// </summary>
        private double m_Usp;

        /// <summary>
        /// Eclairement direct reçu par la baie
        /// </summary>
        public double m_Erp;

        /// <summary>
        /// Eclairement diffus reçu par la baie
        /// </summary>
        public double m_Efp;

        /// <summary>
        /// Eclairement réfléchi reçu par la baie
        /// </summary>
        public double m_ERrp;

        /// <summary>
        /// Flux lumineux transmis sans éblouissement
        /// </summary>
        private double m_Flt1;

        /// <summary>
        /// Flux lumineux transmis pour l'éclairage
        /// </summary>
        private double m_Flt2;

        /// <summary>
        /// Flux lumineux transmis en éblouissement
        /// </summary>
        private double m_Flt3;

        /// <summary>
        /// Tableau des flux lumineux transmis
        /// </summary>
        private double[,] m_Flt;

        /// <summary>
        /// Indique si la baie est en contact avec un espace tampon
        /// </summary>
        public double m_Etp_Baie = 0;

        /// <summary>
        /// Facteur solaire direct
        /// </summary>
        public double m_FfDir = 1;

        /// <summary>
        /// Facteur solaire diffus
        /// </summary>
        public double m_FfDiff = 1;

        /// <summary>
        /// Bther
        /// </summary>
        private double m_Bther = 1;

        /// <summary>
        /// Becl
        /// </summary>
        private double m_Becl = 1;

        /// <summary>
        /// Bsol
        /// </summary>
        private double m_Bsol = 1;

        /// <summary>
        /// Holds the last two operative temperatures. Both start at 18 until Update_Temperature
        /// shifts them.
        /// </summary>
        public double m_Temp_op_h_1 = 18;

        public double m_Temp_op_h_2 = 18;

        public double m_Tlid_Dir = 0;

        public double m_Tli2 = 0;

        public double m_Tlid2 = 0;

        /// <summary>
        /// Calcul du flux de chaleur vers la voûte céleste
        /// </summary>
        public Calcul_Flux_tvc m_Calcul_Flux_tvc;

        /// <summary>
        /// Calcul du flux lumineux transmis sans éblouissement
        /// </summary>
        public Calcul_Flux Calcul_Flux_T1_baie;

        /// <summary>
        /// Calcul du flux lumineux transmis pour l'éclairage
        /// </summary>
        public Calcul_Flux Calcul_Flux_T2_baie;

        /// <summary>
        /// Calcul du flux lumineux transmis en éblouissement
        /// </summary>
        public Calcul_Flux Calcul_Flux_T3_baie;

        #endregion //Fields

        #region Delegates

        /// <summary>
        /// The three flux delegates are bound once in the constructor from PM2; setting PM2 later
        /// does not rebind them.
        /// </summary>
        public delegate double Calcul_Flux();

        /// <summary>
        /// Bound in the constructor from Id_Et. 0 selects the outside-sky calculation, and any
        /// other value the buffer-space one, which returns 0.
        /// </summary>
        public delegate double Calcul_Flux_tvc();

        #endregion //Delegates

        #region Constructors

        public COMETH_Baie(ICOMETH_Baie aIbaie, COMETH_Data_Sortie_Baie aData_Sortie_Baie)
        {
            m_Protection_Mobile_Collection = new COMETH_Protection_Mobile_Collection();

            // Copy must run first, because the PM2 branch, the Id_Et choice and Calcul_Uap_Usp all
            // read values it sets.
            this.Copy(aIbaie);

            m_Flt = new double[3, 3];

            if (aIbaie.PM2)
            {
                // The two-protection variants dereference m_Gestion_Protection_Mobile, so a baie
                // with PM2 needs a manager set before any flux is computed.
                Calcul_Flux_T1_baie = new Calcul_Flux(Calcul_Flux_T1_baie_Avec_2_Protection_Mobile);

                Calcul_Flux_T2_baie = new Calcul_Flux(Calcul_Flux_T2_baie_Avec_2_Protection_Mobile);

                Calcul_Flux_T3_baie = new Calcul_Flux(Calcul_Flux_T3_baie_Avec_2_Protection_Mobile);
            }
            else
            {
                Calcul_Flux_T1_baie = new Calcul_Flux(Calcul_Flux_T1_baie_Sans_2_Protection_Mobile);

                Calcul_Flux_T2_baie = new Calcul_Flux(Calcul_Flux_T2_baie_Sans_2_Protection_Mobile);

                Calcul_Flux_T3_baie = new Calcul_Flux(Calcul_Flux_T3_baie_Sans_2_Protection_Mobile);
            }


            if (m_Id_Et == 0)
            {
                m_Calcul_Flux_tvc = new Calcul_Flux_tvc(Calcul_Flux_tvc_baie);
            }
            else
            {
                m_Calcul_Flux_tvc = new Calcul_Flux_tvc(Calcul_Flux_tvc_Espace_Tampon_baie);
            }

            // Needs m_Id_Ori and the four U values from Copy. The result stays as it is unless
            // this is called again after the setters change them.
            Calcul_Uap_Usp();

            // While subscribed, the Cadenceur events keep this baie referenced through these
            // handlers.
            Cadenceur.OnEndHour += new EventHandler(Injecte_Data_Sortie_Horaire);

            Cadenceur.OnFinalization += new EventHandler(Injecte_Data_Sortie_Final);

            // Assigned after subscribing. The handlers write to it, so no event may be raised
            // before the constructor returns.
            m_Data_Sortie_Baie = aData_Sortie_Baie;
        }

        #endregion //Constructors

        #region Properties

        public double[,] Flt
        {
            get { return m_Flt; }
            set { m_Flt = value; }
        }

        public COMETH_Protection_Mobile_Collection Protection_Mobile_Collection
        {
            get { return m_Protection_Mobile_Collection; }
        }

        internal COMETH_CTRL_Assemblage_Gestion_PM Gestion_Protection_Mobile
        {
            get { return m_Gestion_Protection_Mobile; }
            set { m_Gestion_Protection_Mobile = value; }
        }

        public int Id_Et
        {
            get { return m_Id_Et; }
            set { m_Id_Et = value; }
        }

        public int Id_Ori
        {
            get { return m_Id_Ori; }
            set { m_Id_Ori = value; }
        }

        public double Ab
        {
            get { return m_Ab; }
            set { m_Ab = value; }
        }

        public double Uap_Vert
        {
            get { return m_Uap_Vert; }
            set { m_Uap_Vert = value; }
        }

        public double Usp_Vert
        {
            get { return m_Usp_Vert; }
            set { m_Usp_Vert = value; }
        }

        public double Uap_Horiz
        {
            get { return m_Uap_Horiz; }
            set { m_Uap_Horiz = value; }
        }

        public double Usp_Horiz
        {
            get { return m_Usp_Horiz; }
            set { m_Usp_Horiz = value; }
        }

        public double Bb
        {
            get { return m_Bb; }
            set { m_Bb = value; }
        }

        // Coefficient de transmission globale corrigé par Bther
        public double Hges_b { get; set; }

        // Coefficient de transmission globale sans espace tampon
        public double Hges_SansET_b { get; set; }

        public int[] Id_Mas
        {
            get { return m_Id_Mas; }
            set { m_Id_Mas = value; }
        }

        public double Flf
        {
            get { return m_Flf; }
            set { m_Flf = value; }
        }

        public double Tli_sp_interpole
        {
            get { return m_Tli_sp; }
        }

        public double Tlid_sp_interpole
        {
            get { return m_Tlid_sp; }
        }

        public bool PM2
        {
            get { return m_PM2; }
            set { m_PM2 = value; }
        }

        private double Rouvmax
        {
            get { return m_Rouvmax; }
            set { m_Rouvmax = value; }
        }

        /// <summary>
        /// Cached by Copy as Rouv_Max * Ab, whereas Aeff recomputes the same product on each read,
        /// so setting Ab afterwards changes only Aeff.
        /// </summary>
        public double A_ouv_max
        {
            get { return m_A_ouv_max; }
        }

        public bool Prot_Ext
        {
            get { return m_Prot_Ext; }
            set { m_Prot_Ext = value; }
        }

        /// <summary>
        /// CTRL_Assemblage_Gestion_ouv_Simul
        /// </summary>
        public I_COMETH_Gestion_Ouverture_Baies Gestion_Ouverture
        {
            get { return m_Gestion_Ouverture; }
            set { m_Gestion_Ouverture = value; }
        }

        public double Bther
        {
            get { return m_Bther; }
            set { m_Bther = value; }
        }

        public double Becl
        {
            get { return m_Becl; }
            set { m_Becl = value; }
        }

        public double Bsol
        {
            get { return m_Bsol; }
            set { m_Bsol = value; }
        }

        public double Temp_op_h_1
        {
            get { return m_Temp_op_h_1; }
            set { m_Temp_op_h_1 = value; }
        }

        public double Temp_op_h_2
        {
            get { return m_Temp_op_h_2; }
            set { m_Temp_op_h_2 = value; }
        }

        public double Aeff
        {
            get
            {
                return m_Ab * m_Rouvmax;
            }
        }

        public double Rouv
        {
            get { return m_Rouv; }
            set { m_Rouv = value; }
        }

        public double A_ouv
        {
            get { return m_Aouv; }
            set { m_Aouv = value; }
        }

        public double Cpr
        {
            // Indexed first by simulation step, then by period of the day, so the array from Copy
            // must cover every step.
            get { return m_Cpr[Cadenceur.T_Simul.Valeur][(int)Cadenceur.Periode_Journee.Valeur]; }
        }

        public E_Type_Baie Type_Baie
        {
            get
            {
                return m_Type_Baie;
            }
            set
            {
                m_Type_Baie = value;
            }
        }

        /// <summary>
        /// Parcourt du pourcentage de surface de la protection
        /// </summary>
        private double m_Alpha_SV;

        public COMETH_Data_Sortie_Baie Data_Sortie_Baie
        {
            get { return m_Data_Sortie_Baie; }
            set { m_Data_Sortie_Baie = value; }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Copie les données de l'interface vers l'objet. 
        /// Attention, la méthode copy peut écraser une donnée déjà injectée par un autre moteur!!
        /// </summary>
        public void Copy(ICOMETH_Baie aBaie)
        {
            ba = aBaie.Index;
            m_Ab = aBaie.Ab;
            m_Bb = aBaie.Bb;
            m_Type_Baie = aBaie.Type_Baie;
            m_Id_Ori = aBaie.Id_Ori;
            m_Sw1_sp_annee = aBaie.Sw1_sp_annee;
            m_Sw2_sp_annee = aBaie.Sw2_sp_annee;
            m_Sw3_sp_annee = aBaie.Sw3_sp_annee;
            m_Sw1_sp_ete = aBaie.Sw1_sp_ete;
            m_Sw2_sp_ete = aBaie.Sw2_sp_ete;
            m_Sw3_sp_ete = aBaie.Sw3_sp_ete;
            m_Uap_Vert = aBaie.Uap_Vert;
            m_Usp_Vert = aBaie.Usp_Vert;
            m_Uap_Horiz = aBaie.Uap_Horiz;
            m_Usp_Horiz = aBaie.Usp_Horiz;
            m_Id_Mas = aBaie.Id_Mas;
            m_Flf = aBaie.Flf;
            m_Tli_sp = aBaie.Tli_sp;
            m_Tlid_sp = aBaie.Tlid_sp;
            m_Rouvmax = aBaie.Rouv_Max;
            m_Prot_Ext = aBaie.Prot_Ext;
            m_Cpr = aBaie.Cpr;
            m_PM2 = aBaie.PM2;
            // Cached here; later changes to Ab do not update it.
            m_A_ouv_max = m_Rouvmax * m_Ab;
            m_Id_Et = aBaie.Id_Et;
            m_Taux_Pass_Air_P = aBaie.Taux_Pass_Air_P;
        }

        /// <summary>
        /// Calcul du Usp et du Uap
        /// </summary>
        public void Calcul_Uap_Usp()
        {
            // Tilt bands, with Beta in degrees: below 30 and from 150 to 180 use the horizontal
            // values, and 60 to 120 the vertical ones. 30 to 60 and 120 to 150 interpolate
            // linearly. A Beta outside 0 to 180 leaves m_Usp and m_Uap unchanged.
            if (EnvironnementProcheDuProjet.Beta[m_Id_Ori] < 30 && EnvironnementProcheDuProjet.Beta[m_Id_Ori] >= 0)
            {
                m_Usp = m_Usp_Horiz;
                m_Uap = m_Uap_Horiz;
            }
            else
            {
                if(EnvironnementProcheDuProjet.Beta[m_Id_Ori] < 60 && EnvironnementProcheDuProjet.Beta[m_Id_Ori] >=30)
                {
                    // At Beta = 45 this gives (15 Vert + 15 Horiz) / 30, the mean of both. It
                    // gives Horiz at 30 and Vert at 60, so the bands join.
                    m_Usp = ((m_Usp_Vert - m_Usp_Horiz) * EnvironnementProcheDuProjet.Beta[m_Id_Ori] + (60 * m_Usp_Horiz - 30 * m_Usp_Vert)) / (60 - 30);
                    m_Uap = ((m_Uap_Vert - m_Uap_Horiz) * EnvironnementProcheDuProjet.Beta[m_Id_Ori] + (60 * m_Uap_Horiz - 30 * m_Uap_Vert)) / (60 - 30);
                }
                else
                {
                    if(EnvironnementProcheDuProjet.Beta[m_Id_Ori] < 120 && EnvironnementProcheDuProjet.Beta[m_Id_Ori] >= 60)
                    {
                        m_Usp = m_Usp_Vert;
                        m_Uap = m_Uap_Vert;
                    }
                    else
                    {
                        if(EnvironnementProcheDuProjet.Beta[m_Id_Ori] < 150 && EnvironnementProcheDuProjet.Beta[m_Id_Ori] >= 120)
                        {
                            // Mirror of the 30 to 60 band: Vert at 120 and Horiz at 150.
                            m_Usp = ((m_Usp_Horiz - m_Usp_Vert) * EnvironnementProcheDuProjet.Beta[m_Id_Ori] + (150 * m_Usp_Vert - 120 * m_Usp_Horiz)) / (150 - 120);
                            m_Uap = ((m_Uap_Horiz - m_Uap_Vert) * EnvironnementProcheDuProjet.Beta[m_Id_Ori] + (150 * m_Uap_Vert - 120 * m_Uap_Horiz)) / (150 - 120);
                        }
                        else
                        {
                            if (EnvironnementProcheDuProjet.Beta[m_Id_Ori] <= 180 && EnvironnementProcheDuProjet.Beta[m_Id_Ori] >= 150)
                            {
                                m_Usp = m_Usp_Horiz;
                                m_Uap = m_Uap_Horiz;
                            }
                        }

                    }
                }
            }
        }


        /// <summary>
        /// Update Temperature operative 
        /// </summary>
        public void Update_Temperature(double aTemp)
        {
            // Shift before overwriting, so h-2 receives the previous h-1 value.
            m_Temp_op_h_2 = m_Temp_op_h_1;
            m_Temp_op_h_1 = aTemp;
        }

        /// <summary>
        /// Calcul de la section maximale libre des baies avec les protections mobiles
        /// </summary>
        /// <returns>la section max des baies avec les protections mobiles</returns>
        private double Calcul_Section_Maximale_Libre_Avec_PM()
        {
            // The closed share Rprot1 lets air through at Taux_Pass_Air_P, and the open share
            // passes it fully. Rprot1 = 0.5 with a rate of 0.4 gives 0.7 of A_ouv_max.
            return m_A_ouv_max * (m_Rprot1_b * m_Taux_Pass_Air_P + (1 - m_Rprot1_b)) ;
        }

        /// <summary>
        /// Calcul de l'ISR
        /// </summary>
        public void Calcul_ISR()
        {
            // Near-shading factors apply to direct and diffuse radiation only; reflected radiation
            // is taken as is.
            m_Isr = m_FfDir * EnvironnementProcheDuProjet.Get_R_Direct_Paroi(m_Id_Ori) + m_FfDiff * EnvironnementProcheDuProjet.Get_R_Diffus_Paroi(m_Id_Ori) + EnvironnementProcheDuProjet.Get_R_Reflechi_Paroi(m_Id_Ori);
        }

        /// <summary>
        /// Calcul de la puissance d’éclairement recueillie par la baie en précisant directe, diffuse et reflechie, on prend en compte le facteur d'ombrage proche ainsi que le facteur de paroi
        /// </summary>
        public void Calcul_Etp()
        {
            m_Etp = m_FfDir * EnvironnementProcheDuProjet.Get_Eclairement_Direct(m_Id_Ori) + m_FfDiff * EnvironnementProcheDuProjet.Get_Eclairement_Diffus(m_Id_Ori) + EnvironnementProcheDuProjet.Get_Eclairement_Reflechi(m_Id_Ori);
            // Same mix as Calcul_ISR, applied to illuminance and then scaled by Becl.
            m_Etp *= m_Becl;
        }

        /// <summary>
        /// Get_Sw1_sp determine Sw1_sp annee et Sw1_sp ete en fonction de Is_Ete
        /// </summary>
        /// <returns></returns>
        private double Get_Sw1_sp()
        {
            // Summer values are used while Climat.Is_Conf_Adapt is true, annual ones otherwise.
            if (Climat.Is_Conf_Adapt) return m_Sw1_sp_ete ; else return m_Sw1_sp_annee;
        }
        /// <summary>
        /// Get_Sw2_sp determine Sw2_sp annee et Sw2_sp ete en fonction de Is_Ete
        /// </summary>
        /// <returns></returns>
        private double Get_Sw2_sp()
        {
            if (Climat.Is_Conf_Adapt) return m_Sw2_sp_ete; else return m_Sw2_sp_annee;
        }
        /// <summary>
        /// Get_Sw3_sp determine Sw3_sp annee et Sw3_sp ete en fonction de Is_Ete
        /// </summary>
        /// <returns></returns>
        private double Get_Sw3_sp()
        {
            if (Climat.Is_Conf_Adapt) return m_Sw3_sp_ete; else return m_Sw3_sp_annee;
        }

        /// <summary>
        /// Calcul du Flux de chaleur par absorption du simple vitrage sans PM
        /// </summary>
        /// <returns></returns>
        public double Calcul_Flux_s1_baie()
        {
            // Only the glazed part (1 - Flf) counts here. The unprotected share uses the overall
            // factor times Isr, and the protected share Rprot1 uses the per-component assembly
            // factors. Calcul_ISR and Calcul_Sw_Tl_Position_Protection_Pourcentage must therefore
            // have run this step.
            return m_Ab  * m_Bsol* (1 - m_Flf) *  ((1 - m_Rprot1_b) * Get_Sw1_sp() * m_Isr + m_Rprot1_b * (m_Sw1_Dir * m_FfDir * EnvironnementProcheDuProjet.Get_R_Direct_Paroi(m_Id_Ori) + m_Sw1_Dif * m_FfDiff * EnvironnementProcheDuProjet.Get_R_Diffus_Paroi(m_Id_Ori) + m_Sw1_Ref * EnvironnementProcheDuProjet.Get_R_Reflechi_Paroi(m_Id_Ori)));
        }

        /// <summary>
        /// Calcul du Flux de chaleur par absorption du simple vitrage avec PM
        /// </summary>
        /// <returns></returns>
        public double Calcul_Flux_s2_baie()
        {
            // Same split as Calcul_Flux_s1_baie, but without the (1 - Flf) factor.
            return m_Ab * m_Bsol* ((1 - m_Rprot1_b) * Get_Sw2_sp() * m_Isr + m_Rprot1_b * (m_Sw2_Dir * m_FfDir * EnvironnementProcheDuProjet.Get_R_Direct_Paroi(m_Id_Ori) + m_Sw2_Dif * m_FfDiff * EnvironnementProcheDuProjet.Get_R_Diffus_Paroi(m_Id_Ori) + m_Sw2_Ref * EnvironnementProcheDuProjet.Get_R_Reflechi_Paroi(m_Id_Ori)));
        }

        /// <summary>
        /// Calcul du Flux de chaleur par absorption du double vitrage avec PM
        /// </summary>
        /// <returns></returns>
        public double Calcul_Flux_s3_baie()
        {
            return m_Ab * m_Bsol* ((1 - m_Rprot1_b) * Get_Sw3_sp() * m_Isr + m_Rprot1_b * (m_Sw3_Dir * m_FfDir * EnvironnementProcheDuProjet.Get_R_Direct_Paroi(m_Id_Ori) + m_Sw3_Dif * m_FfDiff * EnvironnementProcheDuProjet.Get_R_Diffus_Paroi(m_Id_Ori) + m_Sw3_Ref * EnvironnementProcheDuProjet.Get_R_Reflechi_Paroi(m_Id_Ori)));
        }

        /// <summary>
        /// Calcul du Flux de chaleur vers la ou du ciel sans Espace tampon
        /// </summary>
        public double Calcul_Flux_tvc_baie()
        {
            // Beta is converted from degrees. A vertical baie (90) has cos 0 and gets no sky flux,
            // while a horizontal one gets the full value.
            double vResult = EnvironnementProcheDuProjet.Get_R_Foid_voute_celeste * Math.Cos(EnvironnementProcheDuProjet.Beta[m_Id_Ori] / 180 * Math.PI);
            // The protected and unprotected shares weight m_Uap and m_Usp by Rprot1.
            return m_Ab * ((1 - m_Rprot1_b) * (m_Usp / 25) + m_Rprot1_b * (m_Uap / 25)) * vResult;
        }

        /// <summary>
        /// Calcul du Flux de chaleur vers la ou du ciel avec Espace tampon
        /// </summary>
        /// <returns></returns>
        public double Calcul_Flux_tvc_Espace_Tampon_baie()
        {
            return 0;
        }

        /// <summary>
        /// Calclul du flux solaire suivant les aérateurs
        /// </summary>
        /// <returns></returns>
        public double Calcul_Flux_sl_baie()
        {
            // Always uses the outside-sky calculation, not the m_Calcul_Flux_tvc delegate.
            return Calcul_Flux_s2_baie() + Calcul_Flux_tvc_baie();
        }

        /// <summary>
        /// Calcul Hges
        /// </summary>
        public void m_calcul_Hges()
        {
            // Mixes Usp and Uap by the full-closure share. Hges_b then applies Bther, and both are
            // kept so the value without buffer space stays available.
            Hges_SansET_b = m_Ab * ((1 - m_Part_PM1_100_Pourcent) * m_Usp + m_Part_PM1_100_Pourcent * m_Uap);
            Hges_b = m_Bther * Hges_SansET_b;
        }

        /// <summary>
        /// Calcul du flux lumineux par transmission du jour sans éblouissement Est Nord Ouest avec deux protections
        /// </summary>
        /// <returns></returns>
        public double Calcul_Flux_T1_baie_Avec_2_Protection_Mobile()
        {
            // Flux_lumineux transmis principalPM1
            m_Flt1 =
                m_Ab * m_Becl * (m_Rprot1_b * (m_Tli_Dir - m_Tlid_Dir) +
                // Flux lumineux transmis secondaire PM2
                m_Rprot2_b * (m_Tli2 - m_Tlid2) +
                // Flux lumineux transmis principal
                (1 - m_Rprot1_b - m_Gestion_Protection_Mobile.Rprot2_b) * (Tli_sp_interpole - Tlid_sp_interpole)) * m_FfDir * EnvironnementProcheDuProjet.Get_Eclairement_Direct(m_Id_Ori);
            // After Calcul_Ratio_Fermeture, m_Rprot2_b equals Gestion_Protection_Mobile.Rprot2_b,
            // so the three shares add up to 1.
            return m_Flt1;
        }

        /// <summary>
        /// Calcul du flux lumineux par transmission du jour sans éblouissement pour les orientations Est Nord Ouest et sans protection
        /// </summary>
        /// <returns></returns>
        public double Calcul_Flux_T1_baie_Sans_2_Protection_Mobile()
        {
            // Flux_lumineux transmis principal
            m_Flt1 = m_Ab * m_Becl * (m_Rprot1_b * (m_Tli_Dir - m_Tlid_Dir) + (1 - m_Rprot1_b) * (Tli_sp_interpole - Tlid_sp_interpole)) * m_FfDir * EnvironnementProcheDuProjet.Get_Eclairement_Direct(m_Id_Ori);
            // The two shares add up to 1: Rprot1 is the protected part, and the rest is
            // unprotected.
            return m_Flt1;
        }

        /// <summary>
        /// Calcul du flux lumineux par transmission du jour pour mise en oeuvre d'éclairage art/Sud/Centrale Avec PM/
        /// </summary>
        /// <returns></returns>
        public double Calcul_Flux_T2_baie_Avec_2_Protection_Mobile()
        {
            // Nouvelle  Directe PM1
            m_Erp = m_FfDir * EnvironnementProcheDuProjet.Get_Eclairement_Direct(m_Id_Ori);

            // Récupération de la composante Diffuse
            m_Efp = m_FfDiff * EnvironnementProcheDuProjet.Get_Eclairement_Diffus(m_Id_Ori);

            // Récupération de la composante Réfléchie
            m_ERrp = EnvironnementProcheDuProjet.Get_Eclairement_Reflechi(m_Id_Ori);

            // Flux_lumineux transmis
            m_Flt2 = m_Ab * m_Becl * (
                // Rayonnement direct
            (m_Rprot1_b * m_Tlid_Dir + m_Rprot2_b * m_Tlid2 + (1 - m_Rprot1_b - m_Gestion_Protection_Mobile.Rprot2_b) * Tlid_sp_interpole) * m_Erp +
            // Rayonnement Diffus
            (m_Rprot1_b * m_Tld_Dif + m_Rprot2_b * m_Tli2 + (1 - m_Rprot1_b - m_Gestion_Protection_Mobile.Rprot2_b) * Tli_sp_interpole) * m_Efp +
            // Rayonnement Reflechi
            (m_Rprot1_b * m_Tlid_Ref + m_Rprot2_b * m_Tlid2 + (1 - m_Rprot1_b - m_Gestion_Protection_Mobile.Rprot2_b) * Tlid_sp_interpole) * m_ERrp);
            // m_Erp, m_Efp and m_ERrp are set only by the two T2 methods, and the hourly output
            // reports their last values.
            return m_Flt2;
        }

        /// <summary>
        /// Calcul du flux lumineux par transmission du jour pour mise en oeuvre d'éclairage art/Sud/Centrale Sans PM/
        /// </summary>
        /// <returns></returns>
        public double Calcul_Flux_T2_baie_Sans_2_Protection_Mobile()
        {
            // Directement PM1
            m_Erp = m_FfDir * EnvironnementProcheDuProjet.Get_Eclairement_Direct(m_Id_Ori);

            // Récupération de la composante Diffuse
            m_Efp = m_FfDiff * EnvironnementProcheDuProjet.Get_Eclairement_Diffus(m_Id_Ori);

            // Récupération de la composante Réfléchie
            m_ERrp = EnvironnementProcheDuProjet.Get_Eclairement_Reflechi(m_Id_Ori);

            // Flux_lumineux transmis
            m_Flt2 =
                // Rayonnement direct
                m_Ab * m_Becl * ((m_Rprot1_b * m_Tlid_Dir + (1 - m_Rprot1_b) * Tlid_sp_interpole) * m_Erp +
                // Rayonnement Diffus
                (m_Rprot1_b * m_Tld_Dif + (1 - m_Rprot1_b) * Tli_sp_interpole) * m_Efp +
                // Rayonnement Reflechi
                (m_Rprot1_b * m_Tlid_Ref + (1 - m_Rprot1_b) * Tlid_sp_interpole) * m_ERrp);
            return m_Flt2;
        }

        /// <summary>
        /// Calcul du flux lumineux par transmission du jour en éblouissement avec PM
        /// </summary>
        /// <returns></returns>
        public double Calcul_Flux_T3_baie_Avec_2_Protection_Mobile()
        {
            // Uses reflected illuminance only, with no near-shading factor; the shares add up to 1
            // as in T1.
            m_Flt3 =
                // Flux_lumineux transmis principal
                m_Ab * m_Becl * (m_Rprot1_b * (m_Tli_Ref - m_Tlid_Ref) +
                // Flux lumineux transmis secondaire PM2
                m_Rprot2_b * (m_Tli2 - m_Tlid2) +
                // Flux lumineux transmis principal
                (1 - m_Rprot1_b - m_Gestion_Protection_Mobile.Rprot2_b) * (Tli_sp_interpole - Tlid_sp_interpole)) * EnvironnementProcheDuProjet.Get_Eclairement_Reflechi(m_Id_Ori);
            return m_Flt3;
        }

        /// <summary>
        /// Calcul du flux lumineux par transmission du jour en éblouissement avec PM
        /// </summary>
        /// <returns></returns>
        public double Calcul_Flux_T3_baie_Sans_2_Protection_Mobile()
        {
            // Flux_lumineux transmis
            m_Flt3 = m_Ab * m_Becl * (m_Rprot1_b * (m_Tli_Ref - m_Tlid_Ref) + (1 - m_Rprot1_b) * (Tli_sp_interpole - Tlid_sp_interpole)) * EnvironnementProcheDuProjet.Get_Eclairement_Reflechi(m_Id_Ori);
            return m_Flt3;
        }


        /// <summary>
        /// Calcul de la section d'ouverture maximale
        /// </summary>
        internal void Calcul_Section_Ouverture()
        {
            // Uses m_Rouv_corrige and m_A_ouv_max_ac_PM_b from Calcul_Rouv, so it must be called
            // after that in the same step.
            m_Aouv = m_Rouv_corrige * m_A_ouv_max_ac_PM_b;
        }

        /// <summary>
        /// Calcul du Ratio d'ouverture
        /// </summary>
        /// <returns></returns>
        public bool Calcul_Rouv()
        {
            // Calcul du ratio d'ouverture
            m_Rouv = m_Gestion_Ouverture.Calcul_Rouv(m_Rouv, Cpr);

            /// Calcul du ratio de fermeture avec PM 
            m_A_ouv_max_ac_PM_b = Calcul_Section_Maximale_Libre_Avec_PM();

            // Rescales the requested opening to the section the protections leave free, capped at
            // 1. Rouv 0.35 with a free section at 0.7 of the maximum gives 0.5. With no free
            // section the uncorrected ratio is kept, which avoids dividing by zero.
            m_Rouv_corrige = m_A_ouv_max_ac_PM_b == 0 ? m_Rouv : Math.Min(1, m_Rouv * m_A_ouv_max / m_A_ouv_max_ac_PM_b);

            // When the baie is closed, m_Aouv is zeroed here. Otherwise it keeps its last value
            // until Calcul_Section_Ouverture runs.
            if (m_Rouv <= 0) m_Aouv = 0;

            // True when the baie is open this step.
            return (m_Rouv > 0);
        }


        /// <summary>
        /// Calcul du flux lumineux rentrant par la baie et de l'éblouissement en Est/Nord/Ouest avec deux protections
        /// </summary>
        /// <returns></returns>
        public void Calcul_Sw_Tl_Position_Protection_Pourcentage()
        {
            // Calcul du ratio de protection avec les protections mobiles
            Calcul_Ratio_Fermeture();

            // Variables
            double vSw1_Dir = 0, vSw2_Dir = 0, vSw3_Dir = 0, vTli_Dir = 0, vTlid_Dir = 0
                , vSw1_Dif = 0, vSw2_Dif = 0, vSw3_Dif = 0, vTld_Dif = 0
                , vSw1_Ref = 0, vSw2_Ref = 0, vSw3_Ref = 0, vTli_Ref = 0, vTlid_Ref = 0
                , vTli2 = 0, vTlid2 = 0;

            // Factors start at 1 and multiply across protections, giving the stacked assembly.
            // Without protections they stay 0, which has no effect on the fluxes because
            // Calcul_Ratio_Fermeture then leaves both ratios at 0.
            if (m_Protection_Mobile_Collection.Count != 0)
            {
                vSw1_Dir = vSw2_Dir = vSw3_Dir = vTli_Dir = vTlid_Dir = vSw1_Dif = vSw2_Dif = vSw3_Dif = vTld_Dif = vSw1_Ref = vSw2_Ref = vSw3_Ref = vTli_Ref = vTlid_Ref = vTli2 = vTlid2 = 1;

                for (int i = 0; i < m_Protection_Mobile_Collection.Count; i++)
                {
                    // Dereferences m_Gestion_Protection_Mobile, so a baie with protections needs a
                    // manager. The slat angle Alplha_SV is passed only for the optimised type; the
                    // others get 0.
                    I_COMETH_Protection_Mobile temp = m_Protection_Mobile_Collection[i];

                    // Calcul du Facteur de Transmission Lumineuse de l'assemblage baie + protection
                    if (this.m_Gestion_Protection_Mobile.Type_PM == E_Type_PM.PM_Optimisee_angle_incidence_et_classique)
                        temp.Calcul_Facteur_Solaire_Transmission_Lumineuse(m_Gestion_Protection_Mobile.Alplha_SV);
                    else
                        temp.Calcul_Facteur_Solaire_Transmission_Lumineuse(0);

                    vSw1_Dir *= temp.Sw1_Dir;
                    vSw2_Dir *= temp.Sw2_Dir;
                    vSw3_Dir *= temp.Sw3_Dir;
                    vTli_Dir *= temp.Tli_Dir;
                    vTlid_Dir *= temp.Tlid_Dir;

                    vSw1_Dif *= temp.Sw1_Dif;
                    vSw2_Dif *= temp.Sw2_Dif;
                    vSw3_Dif *= temp.Sw3_Dif;
                    vTld_Dif *= temp.Tld_Dif;

                    vSw1_Ref *= temp.Sw1_Ref;
                    vSw2_Ref *= temp.Sw2_Ref;
                    vSw3_Ref *= temp.Sw3_Ref;
                    vTli_Ref *= temp.Tli_Ref;
                    vTlid_Ref *= temp.Tlid_Ref;

                    vTli2 *= temp.Tli2;
                    vTlid2 *= temp.Tlid2;
                }
            }

            m_Sw1_Dir = vSw1_Dir;
            m_Sw2_Dir = vSw2_Dir;
            m_Sw3_Dir = vSw3_Dir;
            m_Tli_Dir = vTli_Dir;
            m_Tlid_Dir = vTlid_Dir;

            m_Sw1_Dif = vSw1_Dif;
            m_Sw2_Dif = vSw2_Dif;
            m_Sw3_Dif = vSw3_Dif;
            m_Tld_Dif = vTld_Dif;

            m_Sw1_Ref = vSw1_Ref;
            m_Sw2_Ref = vSw2_Ref;
            m_Sw3_Ref = vSw3_Ref;
            m_Tli_Ref = vTli_Ref;
            m_Tlid_Ref = vTlid_Ref;

            m_Tli2 = vTli2;
            m_Tlid2 = vTlid2;

            // Runs last so that Hges follows this step's Part_PM1_100_Pourcent.
            m_calcul_Hges();
        }

        /// <summary>
        /// Calcul du ratio de fermeture intégrant les protections mobiles
        /// </summary>
        private void Calcul_Ratio_Fermeture()
        {
            // Initialisation
            m_Part_PM1_100_Pourcent = 0;
            // Reset on each call, so a baie without an active manager or without protections is
            // treated as fully unprotected.
            m_Rprot1_b = 0;
            m_Rprot2_b = 0;

            if (m_Gestion_Protection_Mobile != null && m_Gestion_Protection_Mobile.Type_PM != E_Type_PM.PM_Non && m_Protection_Mobile_Collection.Count != 0)
            {
                // Set to 1 before the manager computes; its results then replace them.
                m_Part_PM1_100_Pourcent = 1;
                m_Rprot1_b = 1;
                m_Rprot2_b = 1;
                // Calcul du ratio de fermeture des protections mobiles
                Gestion_Protection_Mobile.Calcul_Ratio_Fermeture(this);

                m_Part_PM1_100_Pourcent = Gestion_Protection_Mobile.Part_PM1_100_Pourcent;
                m_Rprot1_b = Gestion_Protection_Mobile.Rprot1_b;
                m_Rprot2_b = Gestion_Protection_Mobile.Rprot2_b;

                // Parcours de l'ouverture de l'angle des lamelles de 0 à 90° en barreau
                m_Alpha_SV = Gestion_Protection_Mobile.Alplha_SV;
            }
        }

        private void Injecte_Data_Sortie_Horaire(object sender, EventArgs e)
        {
            // Indexed by the current step, so the output arrays must cover the whole simulation.
            int s = Cadenceur.T_Simul.Valeur;

            m_Data_Sortie_Baie.O_Etp[s] = m_Etp;
            m_Data_Sortie_Baie.O_Erp[s] = m_Erp;
            m_Data_Sortie_Baie.O_Efp[s] = m_Efp;
            m_Data_Sortie_Baie.O_ERrp[s] = m_ERrp;

            m_Data_Sortie_Baie.O_Flt1[s] = m_Flt1;
            m_Data_Sortie_Baie.O_Flt2[s] = m_Flt2;
            m_Data_Sortie_Baie.O_Flt3[s] = m_Flt3;
            m_Data_Sortie_Baie.O_Rouv[s] = m_Rouv;
            m_Data_Sortie_Baie.O_Rouv_corrige[s] = m_Rouv_corrige;
            m_Data_Sortie_Baie.O_Rprot1_b[s] = m_Rprot1_b;
            m_Data_Sortie_Baie.O_Part_PM1_100_Pourcent[s] = m_Part_PM1_100_Pourcent;
            // Read from the manager, or 0 when there is none.
            m_Data_Sortie_Baie.O_Rprot2_b[s] = m_Gestion_Protection_Mobile != null ? m_Gestion_Protection_Mobile.Rprot2_b : 0;
        }

        private void Injecte_Data_Sortie_Final(object sender, EventArgs e)
        {
            // Uap is reported as 0 only when a manager exists with type PM_Non. A baie without a
            // manager reports its Uap.
            if (m_Gestion_Protection_Mobile != null && m_Gestion_Protection_Mobile.Type_PM == E_Type_PM.PM_Non)
            {
                m_Data_Sortie_Baie.O_Uap = 0;
            }
            else
                m_Data_Sortie_Baie.O_Uap = m_Uap;
            m_Data_Sortie_Baie.O_Usp = m_Usp;
        }
        #endregion //Methods

        #region EnveloppV3 

        /// <summary>
        /// Puissance d'éclairement recueillie par la baie
        /// </summary>
        public double m_Etp;

        /// <summary>
        /// Section maximale libre
        /// </summary>
        private double m_A_ouv_max;

        /// <summary>
        /// Ratio d'ouverture
        /// </summary>
        private double m_Rouv;

        /// <summary>
        /// Section d'ouverture maximale
        /// </summary>
        private double m_Aouv;

        /// <summary>
        /// Section maximale libre avec pm
        /// </summary>
        private double m_A_ouv_max_ac_PM_b;

        /// <summary>
        /// Taux passage d'air
        /// </summary>
        private double m_Taux_Pass_Air_P;

        /// <summary>
        /// Rouv_corrige
        /// </summary>
        private double m_Rouv_corrige;

        /// <summary>
        /// Facteur de transmission de l'assemblage avec protection sans éblouissement
        /// </summary>
        public double m_Sw1_Dir;

        /// <summary>
        /// Facteur de transmission de l'assemblage avec protection sans éblouissement
        /// </summary>
        public double m_Sw2_Dir;

        /// <summary>
        /// Facteur de transmission de l'assemblage avec protection sans éblouissement
        /// </summary>
        public double m_Sw3_Dir;

        /// <summary>
        /// Facteur de transmission Orientation Sud sans éblouissement
        /// </summary>
        public double m_Sw1_Dif;

        /// <summary>
        /// Facteur de transmission Orientation Sud sans éblouissement
        /// </summary>
        public double m_Sw2_Dif;

        /// <summary>
        /// Facteur de transmission Orientation Sud sans éblouissement
        /// </summary>
        public double m_Sw3_Dif;

        /// <summary>
        /// Facteur de transmission Orientation Sud sans éblouissement
        /// </summary>
        public double m_Sw1_Ref;

        /// <summary>
        /// Facteur de transmission Orientation Sud sans éblouissement
        /// </summary>
        public double m_Sw2_Ref;

        /// <summary>
        /// Facteur de transmission Orientation Sud sans éblouissement
        /// </summary>
        public double m_Sw3_Ref;

        /// <summary>
        /// Transmission directe PM1 + PM2
        /// </summary>
        public double m_Tli_Dir;

        /// <summary>
        /// Transmission diffuse PM1 + PM2
        /// </summary>
        public double m_Tld_Dif;

        /// <summary>
        /// Transmission réfléchie PM1 + PM2
        /// </summary>
        public double m_Tli_Ref;

        /// <summary>
        /// Transmission réfléchie sans éblouissement
        /// </summary>
        public double m_Tlid_Ref;

        // Ratio de fermeture partie 1
        private double m_Rprot1_b;

        // Ratio de fermeture partie 2
        private double m_Rprot2_b;

        // Ratio Principal
        private double m_Part_PM1_100_Pourcent;

        // Variable globale
        private bool m_PM2;
        #endregion
    }
}
