/*
 * Regulates a solar buffer space once per step: Run derives a regulation temperature, works out a
 * season indicator from the groups' heating and cooling authorisations, and picks that season's
 * setpoints from the input arrays. It then computes a protection ratio and a natural
 * over-ventilation ratio, each through a delegate bound once in the constructor from the
 * Is_Protected and Is_Surventilated inputs. Several results depend on the previous step through
 * the _h_1 fields, which Run refreshes at its end. The steps must therefore stay in their current
 * order: season, setpoints, protection, then ventilation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using COMETH.Data.Sortie.Bat.Data_Espace_Tampon;
using COMETH.Exceptions;
using RE2020.Extensions;
using RE2020.Extensions.EspaceTampon;

using COMETH.Data.Entree.Bat;
using RE2020.Extensions.Groupe;

namespace COMETH.Moteur.Bat.Espace_Tampon
{
    /// <summary>
    /// Rprot and Rouv_eff are the outputs read by callers after each Run.
    /// </summary>
    internal class COMETH_Ges_Reg_Espace_Tampon_Solarise : COMETH_Objet
    {
        /// <summary>
        /// Supplies the heating and cooling authorisations and the operative temperatures read in
        /// every Run.
        /// </summary>
        protected IList<IMoteur_Groupe> m_Groupe_Collection;

        //données d'entrée
        private double m_Partouv_inocc;
        private Boolean m_Protet_ext;
        private Double[] m_Theta_i_pm_limb;
        private Double[] m_Theta_i_pm_limh;
        private Double[] m_Thetaet_ouv1;
        private Double[] m_Thetaet_ouv2;
        private Double[] m_Thetaet_fer1;
        private Double[] m_Thetaet_fer2;
        private Double[] m_dTheta_ext_ouv;
        private Double[] m_Theta_ext_seuil_ouv;
        /// <summary>
        /// The delegate choice comes from the constructor argument, so changing these flags later
        /// does not rebind the calculation.
        /// </summary>
        protected bool m_Is_Surventilated;
        protected bool m_Is_Protected;
        protected double m_Vventc_lim;
        private E_Saison m_Saison;
        private Int32 m_Iheberge;

        //variable d'etat pas de temps
        private Int32 m_Saison_Et;
        /// <summary>
        /// Ventilation authorisation: 1 when the outside temperature lies in the allowed window,
        /// otherwise 0.
        /// </summary>
        private double m_Aut_ouv;
        /// <summary>
        /// Required opening ratio, kept between 0 and 1 by the hysteresis in
        /// Calcul_Ratio_Surv_Nat_Req.
        /// </summary>
        private double m_Rouv_req_h;
        private double m_Rprotet_inocc_Pas;
        private double m_Theta_i_pm_limb_Pas;
        private double m_Theta_i_pm_limh_Pas;
        private double m_Thetaet_ouv1_Pas;
        private double m_Thetaet_ouv2_Pas;
        private double m_Thetaet_fer1_Pas;
        private double m_Thetaet_fer2_Pas;
        private double m_dTheta_ext_ouv_Pas;
        private double m_Theta_ext_seuil_ouv_Pas;
        private double m_Rprot;
        private double m_Rouv_eff;

        //variables d'etats h_1
        protected double m_Theta_regul_h_1 = 26;
        /// <summary>
        /// The first Run copies this 20 into m_Theta_regul_h_1, so the initial 26 above is replaced
        /// before it is read.
        /// </summary>
        protected double m_Theta_regul = 20;
        /// <summary>
        /// Starting at 1 means that, on the first step, a temperature between the two protection
        /// limits keeps protection fully on.
        /// </summary>
        private double m_Rprot_h_1 = 1;
        private double m_Rouv_eff_h_1 = 0;
        private double m_Rouv_req_h_1 = 0;
        private double m_Rprotet_inocc_h_1 = 0;

        //delegate function to point to the right calculation method
        private delegate void D_Calcul_Rprot_Espace_Tampon();
        /// <summary>
        /// The two delegate types let the constructor select the protected or unprotected variant
        /// and the ventilated or unventilated variant once, instead of testing flags every step.
        /// </summary>
        private delegate void D_Calcul_Surventilation_Naturelle();
        //Surventilation Naturelle
        private D_Calcul_Rprot_Espace_Tampon Calcul_Rprot_Espace_Tampon;
        /// <summary>
        /// Bound in the constructor and invoked from Run.
        /// </summary>
        private D_Calcul_Surventilation_Naturelle Calcul_Surventilation_Naturelle;


        //Constructeur
        public COMETH_Ges_Reg_Espace_Tampon_Solarise(ICOMETH_Ges_Reg_Espace_Tampon_Solarise aGes_Reg_Espace_Tampon_Solarise)
        {
            // Copy must run first because the delegate selection below relies only on the
            // argument's flags, not on fields.
            Copy(aGes_Reg_Espace_Tampon_Solarise);

            if (aGes_Reg_Espace_Tampon_Solarise.Is_Protected)
            {
                Calcul_Rprot_Espace_Tampon = Calcul_Rprot_Espace_Tampon_Avec_Protection;
            }
            else
            {
                Calcul_Rprot_Espace_Tampon = Calcul_Rprot_Espace_Tampon_Sans_Protection;
            }
            if (aGes_Reg_Espace_Tampon_Solarise.Is_Surventilated)
            {
                Calcul_Surventilation_Naturelle = Calcul_Avec_Surventilation_Naturelle;
            }
            else
            {
                Calcul_Surventilation_Naturelle = Calcul_Sans_Surventilation_Naturelle;
            }
        }
        //Accesseurs
        public IList<IMoteur_Groupe> Groupe_Collection
        {
            get
            {
                return m_Groupe_Collection;
            }
            set
            {
                m_Groupe_Collection = value;
            }
        }
        public double Partouv_inocc
        {
            get
            {
                return m_Partouv_inocc;
            }

            set
            {
                m_Partouv_inocc = value;
            }
        }

        public bool Protet_ext
        {
            get
            {
                return m_Protet_ext;
            }

            set
            {
                m_Protet_ext = value;
            }
        }

        public double[] Theta_i_pm_limb
        {
            get
            {
                return m_Theta_i_pm_limb;
            }

            set
            {
                m_Theta_i_pm_limb = value;
            }
        }
        public double[] Theta_i_pm_limh
        {
            get
            {
                return m_Theta_i_pm_limh;
            }

            set
            {
                m_Theta_i_pm_limh = value;
            }
        }
        public double[] Thetaet_ouv1
        {
            get
            {
                return m_Thetaet_ouv1;
            }

            set
            {
                m_Thetaet_ouv1 = value;
            }
        }
        public double[] Thetaet_ouv2
        {
            get
            {
                return m_Thetaet_ouv2;
            }

            set
            {
                m_Thetaet_ouv2 = value;
            }
        }
        public double[] Thetaet_fer1
        {
            get
            {
                return m_Thetaet_fer1;
            }

            set
            {
                m_Thetaet_fer1 = value;
            }
        }
        public double[] Thetaet_fer2
        {
            get
            {
                return m_Thetaet_fer2;
            }

            set
            {
                m_Thetaet_fer2 = value;
            }
        }
        public double[] dTheta_ext_ouv
        {
            get
            {
                return m_dTheta_ext_ouv;
            }

            set
            {
                m_dTheta_ext_ouv = value;
            }
        }
        public double[] Theta_ext_seuil_ouv
        {
            get
            {
                return m_Theta_ext_seuil_ouv;
            }

            set
            {
                m_Theta_ext_seuil_ouv = value;
            }
        }
        public double Vventc_lim
        {
            get
            {
                return m_Vventc_lim;
            }

            set
            {
                m_Vventc_lim = value;
            }
        }

        public E_Saison Saison
        {
            get { return m_Saison; }
            set { m_Saison = value; }
        }
        public Int32 Iheberge
        {
            get
            {
                return m_Iheberge;
            }

            set
            {
                m_Iheberge = value;
            }
        }
        public bool Is_Surventilated
        {
            get
            {
                return m_Is_Surventilated;
            }

            set
            {
                m_Is_Surventilated = value;
            }
        }
        public bool Is_Protected
        {
            get
            {
                return m_Is_Protected;
            }

            set
            {
                m_Is_Protected = value;
            }
        }

        public double Rprot
        {
            get
            {
                return m_Rprot;
            }
        }

        public double Rouv_eff
        {
            get
            {
                return m_Rouv_eff;
            }
        }

        //Methodes
        private void Copy(ICOMETH_Ges_Reg_Espace_Tampon_Solarise aGes_Reg_Espace_Tampon_Solarise)
        {
            // The array fields keep references to the caller's arrays, so later changes to those
            // arrays are seen here. Each array is indexed 0 to 2 by season and needs at least
            // three entries.
            m_Protet_ext = aGes_Reg_Espace_Tampon_Solarise.Protet_ext;
            m_Theta_i_pm_limb = aGes_Reg_Espace_Tampon_Solarise.Theta_i_pm_limb;
            m_Theta_i_pm_limh = aGes_Reg_Espace_Tampon_Solarise.Theta_i_pm_limh;
            m_Thetaet_ouv1 = aGes_Reg_Espace_Tampon_Solarise.Thetaet_ouv1;
            m_Thetaet_ouv2 = aGes_Reg_Espace_Tampon_Solarise.Thetaet_ouv2;
            m_Thetaet_fer1 = aGes_Reg_Espace_Tampon_Solarise.Thetaet_fer1;
            m_Thetaet_fer2 = aGes_Reg_Espace_Tampon_Solarise.Thetaet_fer2;
            m_dTheta_ext_ouv = aGes_Reg_Espace_Tampon_Solarise.dTheta_ext_ouv;
            m_Theta_ext_seuil_ouv = aGes_Reg_Espace_Tampon_Solarise.Theta_ext_seuil_ouv;
            m_Vventc_lim = aGes_Reg_Espace_Tampon_Solarise.Vventc_lim;
        }

        //Calcul des Indicateurs saisons par groupe
        private void Determination_Indicateurs_Saisons()
        {
            //Etape 4-0-B-1-g
            Int32 lNb_Auth_Chauff = m_Groupe_Collection.Where(Groupe => Groupe.Aut_Ch_Pro).Count();
            // Season indicator: both authorisations present gives 3, heating only gives 2, cooling
            // only gives 0, and neither, including an empty group list, gives 1.
            Int32 lNb_Auth_Froid = m_Groupe_Collection.Where(Groupe => Groupe.Aut_Fr_Pro).Count();

            if ((lNb_Auth_Chauff > 0) && (lNb_Auth_Froid > 0))
                m_Saison_Et = 3;
            else if (lNb_Auth_Chauff > 0)
                m_Saison_Et = 2;
            else if (lNb_Auth_Froid > 0)
                m_Saison_Et = 0;
            else
                m_Saison_Et = 1;
        }

        //Calcul etape 4-0-B-1-g
        private void Calcul_Rprot_Espace_Tampon_Avec_Protection()
        {
            // Protection is computed only when the space's wall receives light (value above 0) and
            // either there is no exterior protection or the wind is at or below Vventc_lim.
            // Otherwise the ratio is 0. Between the low and high limits, the previous value is
            // kept as hysteresis; for example, with limits 22 and 26 and a regulation temperature
            // of 24, Rprot stays at its previous value.
            if (EnvironnementProcheDuProjet.Etp_Paroi_Espace_Tampon > 0)
            {
                if (!(Protet_ext) || (Climat.Vent.Valeur <= Vventc_lim))
                {
                    if (m_Theta_regul <= m_Theta_i_pm_limb_Pas)
                    {
                        m_Rprot = 0;
                    }
                    else if (m_Theta_regul >= m_Theta_i_pm_limh_Pas)
                    {
                        m_Rprot = 1;
                    }
                    else
                    {
                        m_Rprot = m_Rprot_h_1;
                    }
                }
                else
                {
                    m_Rprot = 0;
                }
            }
            else
            {
                m_Rprot = 0;
            }
        }
        private void Calcul_Rprot_Espace_Tampon_Sans_Protection()
        {
            m_Rprot = 0;
        }

        //Calcul etape 4-0-B-1-h pour RprotetOuv pas necessaire !
        private void Calcul_Auto_Surv()
        {
            // Authorises ventilation only when the outside temperature lies between the threshold
            // and the regulation temperature minus the margin. For example, threshold 12, margin 3
            // and regulation temperature 25 allow outside temperatures from 12 to 22, so 23 gives
            // 0.
            if (m_Theta_ext_seuil_ouv_Pas <= Climat.Theta_ext.Valeur && Climat.Theta_ext.Valeur <= m_Theta_regul - m_dTheta_ext_ouv_Pas)
            {
                m_Aut_ouv = 1;
            }
            else
            {
                m_Aut_ouv = 0;
            }

        }

        //Calcul etape 4-0-B-1-h
        private void Calcul_Parametre_Consigne_Surv_Nat_Espace_Tampon()
        {
            //appel des consigne de rafraichissement et de chauffage calculee
            switch (m_Saison_Et)
            {
                // Indicators 1 and 3 both use index 1 and also carry the previous step's
                // Rprotet_inocc value, indicator 0 uses index 0, and indicator 2 uses index 2. The
                // default branch rejects any indicator outside 0 to 3.
                case 0: // consigne hivernale
                    m_Theta_i_pm_limb_Pas = m_Theta_i_pm_limb[0];
                    m_Theta_i_pm_limh_Pas = m_Theta_i_pm_limh[0];
                    m_Theta_ext_seuil_ouv_Pas = m_Theta_ext_seuil_ouv[0];
                    m_dTheta_ext_ouv_Pas = m_dTheta_ext_ouv[0];
                    m_Thetaet_ouv1_Pas = m_Thetaet_ouv1[0];
                    m_Thetaet_ouv2_Pas = m_Thetaet_ouv2[0];
                    m_Thetaet_fer1_Pas = m_Thetaet_fer1[0];
                    m_Thetaet_fer2_Pas = m_Thetaet_fer2[0];
                    break;
                case 1:
                    m_Theta_i_pm_limb_Pas = m_Theta_i_pm_limb[1];
                    m_Theta_i_pm_limh_Pas = m_Theta_i_pm_limh[1];
                    m_Rprotet_inocc_Pas = m_Rprotet_inocc_h_1;
                    m_Theta_ext_seuil_ouv_Pas = m_Theta_ext_seuil_ouv[1];
                    m_dTheta_ext_ouv_Pas = m_dTheta_ext_ouv[1];
                    m_Thetaet_ouv1_Pas = m_Thetaet_ouv1[1];
                    m_Thetaet_ouv2_Pas = m_Thetaet_ouv2[1];
                    m_Thetaet_fer1_Pas = m_Thetaet_fer1[1];
                    m_Thetaet_fer2_Pas = m_Thetaet_fer2[1];
                    break;
                case 2:
                    m_Theta_i_pm_limb_Pas = m_Theta_i_pm_limb[2];
                    m_Theta_i_pm_limh_Pas = m_Theta_i_pm_limh[2];
                    m_Theta_ext_seuil_ouv_Pas = m_Theta_ext_seuil_ouv[2];
                    m_dTheta_ext_ouv_Pas = m_dTheta_ext_ouv[2];
                    m_Thetaet_ouv1_Pas = m_Thetaet_ouv1[2];
                    m_Thetaet_ouv2_Pas = m_Thetaet_ouv2[2];
                    m_Thetaet_fer1_Pas = m_Thetaet_fer1[2];
                    m_Thetaet_fer2_Pas = m_Thetaet_fer2[2];
                    break;
                case 3:
                    m_Theta_i_pm_limb_Pas = m_Theta_i_pm_limb[1];
                    m_Theta_i_pm_limh_Pas = m_Theta_i_pm_limh[1];
                    m_Rprotet_inocc_Pas = m_Rprotet_inocc_h_1;
                    m_Theta_ext_seuil_ouv_Pas = m_Theta_ext_seuil_ouv[1];
                    m_dTheta_ext_ouv_Pas = m_dTheta_ext_ouv[1];
                    m_Thetaet_ouv1_Pas = m_Thetaet_ouv1[1];
                    m_Thetaet_ouv2_Pas = m_Thetaet_ouv2[1];
                    m_Thetaet_fer1_Pas = m_Thetaet_fer1[1];
                    m_Thetaet_fer2_Pas = m_Thetaet_fer2[1];
                    break;
                default:
                    throw new SimulationException(" m_Saison_Et(indicateur de saison au sens de l'espace tampon) doit etre compris entre 0 et 3");
            }
        }

        //Calcul etape 4-0-B-1-n
        private void Calcul_Ratio_Surv_Nat_Req()
        {
            // At or below fer2 the ratio is 0 and at or above ouv2 it is 1. Between them, the
            // outcome depends on whether the regulation temperature has risen or fallen since the
            // previous step.
            if (m_Theta_regul <= m_Thetaet_fer2_Pas)
            {
                m_Rouv_req_h = 0;
            }
            else if (m_Theta_regul >= m_Thetaet_ouv2_Pas)
            {
                m_Rouv_req_h = 1;
            }
            else
            {
                // Rising or equal temperature: below ouv1 the previous ratio is kept, above it the
                // ratio grows linearly but never drops. Reaching the division implies ouv1 <
                // temperature < ouv2, so the denominator is positive. For example, ouv1 24, ouv2
                // 28, temperature 26 and a previous ratio of 0.2 give max(2 / 4, 0.2) = 0.5.
                if (m_Theta_regul_h_1 <= m_Theta_regul)
                {
                    if (m_Theta_regul <= m_Thetaet_ouv1_Pas)
                    {
                        m_Rouv_req_h = m_Rouv_req_h_1;
                    }
                    else
                    {
                        m_Rouv_req_h = Math.Max((m_Theta_regul - m_Thetaet_ouv1_Pas) / (m_Thetaet_ouv2_Pas - m_Thetaet_ouv1_Pas), m_Rouv_req_h_1);
                    }
                }
                else
                {
                    // Falling temperature: at or above fer1 the previous ratio is kept, below it
                    // the ratio shrinks linearly but never rises. Here fer2 < temperature < fer1,
                    // so the denominator is positive. For example, fer2 20, fer1 22, temperature
                    // 21 and a previous ratio of 0.3 give min(0.5, 0.3) = 0.3.
                    if (m_Theta_regul >= m_Thetaet_fer1_Pas)
                    {
                        m_Rouv_req_h = m_Rouv_req_h_1;
                    }
                    else if (m_Theta_regul < m_Thetaet_fer1_Pas)
                    {
                        m_Rouv_req_h = Math.Min((m_Theta_regul - m_Thetaet_fer2_Pas) / (m_Thetaet_fer1_Pas - m_Thetaet_fer2_Pas), m_Rouv_req_h_1);
                    }
                    else if (m_Thetaet_fer2_Pas < m_Theta_regul && m_Theta_regul < m_Thetaet_fer1_Pas)
                    {
                        m_Rouv_req_h = Math.Min((m_Theta_regul - m_Thetaet_fer2_Pas) / (m_Thetaet_fer1_Pas - m_Thetaet_fer2_Pas), m_Rouv_req_h_1);
                    }
                }
            }
        }

        //Etape 4-0-B-1-o
        private void Calcul_Ratio_Surv_Nat_Eff()
        {
            // The effective ratio is the required ratio when authorised and 0 otherwise, because
            // m_Aut_ouv is only ever 0 or 1.
            m_Rouv_eff = m_Aut_ouv * m_Rouv_req_h;
        }

        //MAJ de la variable h_1
        public void Update_Param_Calcul()
        {
            // Saves this step's ratios as the previous-step values read by the hysteresis branches
            // in the next Run.
            m_Rouv_eff_h_1 = m_Rouv_eff;
            m_Rouv_req_h_1 = m_Rouv_req_h;
            m_Rprotet_inocc_h_1 = m_Rprotet_inocc_Pas;
            m_Rprot_h_1 = Rprot;
        }

        /// <summary>
        /// The argument is compared with the highest group operative temperature, and the larger
        /// becomes the regulation temperature.
        /// </summary>
        public void Run(double aTheta_h_1)
        {
            // Must be saved before m_Theta_regul is overwritten, since the ventilation hysteresis
            // compares the two to tell rising from falling.
            m_Theta_regul_h_1 = m_Theta_regul;
            // Starting at 0 means negative group temperatures are floored at 0 before being
            // compared with the argument.
            double lTemp_op_moy = 0;
            foreach (IMoteur_Groupe GE in m_Groupe_Collection)
            {
                lTemp_op_moy = Math.Max(lTemp_op_moy, GE.Temp_op_moy);
            }
            // For example, an argument of 23 and group temperatures of 21 and 24 give 24.
            m_Theta_regul = Math.Max(aTheta_h_1, lTemp_op_moy);

            //Etape 4-0-B-1-a à f
            Determination_Indicateurs_Saisons();

            //Etape 4-0-B-1-h
            Calcul_Parametre_Consigne_Surv_Nat_Espace_Tampon();

            //Etape 4-0-B-1-g
            Calcul_Rprot_Espace_Tampon();

            //Étape 4-0-B-1-i à o
            Calcul_Surventilation_Naturelle();

            // Runs last so the next call reads this step's results as its previous-step values.
            Update_Param_Calcul();
        }
        /// <summary>
        /// Authorisation, required ratio and effective ratio must run in this order, since each
        /// reads the result of the one before.
        /// </summary>
        private void Calcul_Avec_Surventilation_Naturelle()
        {
            //Etape 4-0-B-1-h
            Calcul_Auto_Surv();

            //Etape 4-0-B-1-i à n
            Calcul_Ratio_Surv_Nat_Req();

            //Etape 4-0-B-1-o
            Calcul_Ratio_Surv_Nat_Eff();
        }
        /// <summary>
        /// Leaves m_Rouv_req_h untouched, so the saved previous required ratio keeps its last
        /// value, which is 0 if ventilation never ran.
        /// </summary>
        private void Calcul_Sans_Surventilation_Naturelle()
        {
            m_Aut_ouv = 0;
            m_Rouv_eff = 0;
        }
    }
}
