/*
 * Couples a zone's heating and cooling emitters to its RC thermal model for one simulation step.
 * Load_COMETH_Data must run first: it wires in the group's emitter collections, setpoint series
 * and RC model, sets Pref from Agr and picks the setpoint formulas for the calculation mode. On
 * each step, Croisement_Emetteur_Rc builds the RC matrix and compares the free temperature with
 * the hot and cold setpoints. It turns the gap into a power by linear interpolation, feeds that
 * power back into the RC final and mean temperatures, and posts the requested power to the emitter
 * collections. When no emitter need is found, an optional direct cooling emitter is evaluated
 * instead.
 */
using System;
using System.Linq;
using RE2020;
using RE2020.Extensions;
using RE2020.Extensions.Enums;

using COMETH.Moteur.Bat.RC;
using COMETH.Moteur.Emi.Emetteur;
using COMETH.Moteur.Bat.Groupe;

namespace COMETH.Moteur.Bat.Croisement
{
    internal class COMETH_Croisement_Emetteur_Rc : COMETH_Objet
    {
        //M - Parametres IN calcul des temperatures de relance
        // temp_iich_relance, temp_iifr_relance, aut_fr_eff, aut_ch_eff

        private double m_Theta_iich_relance;
        private double m_Theta_iifr_relance;
        /// <summary>
        /// Emitter use permissions. The constructor sets them from the calculation mode, and
        /// callers may change them later through Aut_Ch_Eff and Aut_Fr_Eff.
        /// </summary>
        private Boolean m_Aut_Fr_Eff;
        private Boolean m_Aut_Ch_Eff;

        //M - Parametres Out calcul des temperatures de relance et de puissance
        // temp_iich_relance, temp_iifr_relance, psys, phi_crois_chaud, phi_crois_froid, is_en_besoin_froid, is_en_besoin_chaud
       
        // Private variables for accessors
        private double m_Phi_crois_chaud;
        private double m_Phi_crois_froid;

        // Input variables    
        private double m_Pem_conv;
        /// <summary>
        /// Active emitter parameters and setpoint. Determine_Type_Besoin copies them from the cold
        /// or hot collection, and the interpolation methods read them. When both needs hold, the
        /// hot values win because they are assigned last.
        /// </summary>
        private double m_Psd;
        private double m_Temp_Cons;

        // Intermediate variables
        private double m_Phi_util = 0;
        private double m_Phi_crois;
        private double m_Temp_Cons_Fr;
        private double m_Temp_Cons_Ch;
        private double m_Temp_Sd_Fr;
        private double m_Temp_Sd_Ch;

        /// <summary>
        /// Group setpoint series, indexed by the current simulation step Cadenceur.T_Simul.Valeur.
        /// </summary>
        private double[] m_Temp_Cons_Gr_Fr;
        private double[] m_Temp_Cons_Gr_Ch;

        public double m_Agr;
        /// <summary>
        /// Reference power, set to 10 × Agr in Load_COMETH_Data. It is the power the interpolation
        /// line reaches at temperature D.
        /// </summary>
        public double m_Pref;

        private double m_Phi_th_eq_max;
        private Boolean m_Irelance;
        private double m_Ind_occ;

        private double m_Wi_fin_prev;

        //Les composants du module bâti
        private COMETH_Rc m_Rc;

        private COMETH_Emetteur_Chaud_Collection m_Emetteur_Chaud_Collection;
        private COMETH_Emetteur_Froid_Collection m_Emetteur_Froid_Collection;
        /// <summary>
        /// Optional direct cooling emitter taken from the group. When it is null, a step without
        /// need lets the RC model evolve with zero emitter power.
        /// </summary>
        private IMoteur_Emission_Rafraichissement_Direct m_EmRafDirect = null;
        private Boolean m_Is_En_Besoin = true;
        private Boolean m_Is_En_Besoin_Froid = false;
        private Boolean m_Is_En_Besoin_Chaud = true;
        /// <summary>
        /// When false, negative crossing powers are clamped to zero, so the zone can only be
        /// heated.
        /// </summary>
        private Boolean m_Is_Climatise = true;

        #region les accesseurs get/set

        public double Theta_iich_relance { get { return m_Theta_iich_relance; } set { m_Theta_iich_relance = value; } }
        public double Theta_iifr_relance { get { return m_Theta_iifr_relance; } set { m_Theta_iifr_relance = value; } }
        public COMETH_Rc Rc { get { return m_Rc; } set { m_Rc = value; } }
        public Boolean Aut_Fr_Eff { get { return m_Aut_Fr_Eff; } set { m_Aut_Fr_Eff = value; } }
        public Boolean Aut_Ch_Eff { get { return m_Aut_Ch_Eff; } set { m_Aut_Ch_Eff = value; } }

        public double Psys {get { return m_Phi_util; } set { m_Phi_util = value; } }
        public double Phi_crois_chaud { get { return m_Phi_crois_chaud; } }
        public double Phi_crois_froid { get { return m_Phi_crois_froid; } }
        public Boolean Is_En_Besoin_Froid { get { return m_Is_En_Besoin_Froid; } }
        public Boolean Is_En_Besoin_Chaud { get { return m_Is_En_Besoin_Chaud; } }
        public double Ind_occ { get { return m_Ind_occ; } set { m_Ind_occ = value; } }
        public Boolean Irelance { get { return m_Irelance; } set { m_Irelance = value; } }
        public double Wi_fin_prev { get { return m_Wi_fin_prev; } set { m_Wi_fin_prev = value; } }
        public Boolean Is_En_Besoin { get { return m_Is_En_Besoin; } set { m_Is_En_Besoin = value; } }
        #endregion

        #region constructeurs
        /// <summary>
        /// Builds the components; Load_COMETH_Data replaces both collections. Modes not listed in
        /// the switch throw NotSupportedException.
        /// </summary>
        public COMETH_Croisement_Emetteur_Rc()
        {
            //Instanciation des objets de la classes
            m_Rc = new COMETH_Rc();
            m_Emetteur_Chaud_Collection = new COMETH_Emetteur_Chaud_Collection();
            m_Emetteur_Froid_Collection = new COMETH_Emetteur_Froid_Collection();

            //Autorisation d'utilisation des emetteurs en refroidissement en fonction du mode de calcul
            switch (Climat.Mode.Valeur)
            {
                case E_Mode_de_calcul.non_climatise_saison_froide:
                case E_Mode_de_calcul.non_climatise_saison_chaude:
                case E_Mode_de_calcul.non_climatise_annuel_simplifie:
                case E_Mode_de_calcul.non_climatise_annuel:
                case E_Mode_de_calcul.CALCUL_GV:
                case E_Mode_de_calcul.CALCUL_GV_HYD:
                case E_Mode_de_calcul.CALCUL_REGLEMENTAIRE:
                case E_Mode_de_calcul.CALCUL_REGLEMENTAIRE_HYD:
                    // Heating-only modes: hot emitters allowed, cold emitters refused.
                    m_Aut_Ch_Eff = true;
                    m_Aut_Fr_Eff = false;
                    break;
                case E_Mode_de_calcul.climatise_saison_chaude:
                case E_Mode_de_calcul.climatise_saison_froide:
                case E_Mode_de_calcul.climatise_annuel:
                case E_Mode_de_calcul.CALCUL_EB_ANAH:
                case E_Mode_de_calcul.CALCUL_REGL_VENT:
                case E_Mode_de_calcul.CALCUL_EC_ANAH:
                    // In these modes both permissions start false, so m_Phi_util stays zero unless
                    // a caller sets Aut_Ch_Eff or Aut_Fr_Eff afterwards.
                    m_Aut_Ch_Eff = false;
                    m_Aut_Fr_Eff = false;
                    break;
                default:
                    throw new NotSupportedException("Mode de calcul non supporté");

            }
        }
        #endregion

        public void Calcul_Matrice_Thermique()
        {
            //Calcul de la matrice des RC
            m_Rc.Calcul_Matrice_Thermique();
        }

        /// <summary>
        /// Resets every need flag, then tests cold before hot. Each side computes its setpoint
        /// through the mode's delegate and a free temperature Temp_Sd as a Psd-weighted mix of the
        /// co row's tri and trm entries. Example: Psd 0.5, tri 22 and trm 18 give Temp_Sd 20, so a
        /// hot setpoint of 21 flags a heating need if Aut_Ch_Eff is set. The delegates are null
        /// until Load_COMETH_Data runs.
        /// </summary>
        public Boolean Determine_Type_Besoin()
        {
            m_Is_En_Besoin = false;
            m_Is_En_Besoin_Froid = false;
            m_Is_En_Besoin_Chaud = false;
            //Evaluation du type de besoin
            if (m_Emetteur_Froid_Collection != null)
            {
                m_Temp_Cons_Fr = Calcul_Temp_Cons_Froid();
                m_Temp_Sd_Fr = m_Emetteur_Froid_Collection.Psd * m_Rc.Mat_Rc[(Int32)RT2020_E_INDICE_RC.co][(Int32)RT2020_E_INDICE_RC.tri]
                                + (1 - m_Emetteur_Froid_Collection.Psd) * m_Rc.Mat_Rc[(Int32)RT2020_E_INDICE_RC.co][(Int32)RT2020_E_INDICE_RC.trm];

                // A cold need exists only when the free temperature is above the cold setpoint and
                // cooling is allowed.
                if (m_Temp_Sd_Fr > m_Temp_Cons_Fr && Aut_Fr_Eff)
                {
                    m_Psd = m_Emetteur_Froid_Collection.Psd;
                    m_Pem_conv = m_Emetteur_Froid_Collection.Pem_conv;
                    m_Temp_Cons = m_Temp_Cons_Fr;
                    m_Is_En_Besoin = true;
                    m_Is_En_Besoin_Froid = true;
                }
            }
            if (m_Emetteur_Chaud_Collection != null)
            {
                m_Temp_Cons_Ch = Calcul_Temp_Cons_Chaud();
                m_Temp_Sd_Ch = m_Emetteur_Chaud_Collection.Psd * m_Rc.Mat_Rc[(Int32)RT2020_E_INDICE_RC.co][(Int32)RT2020_E_INDICE_RC.tri]
                                + (1 - m_Emetteur_Chaud_Collection.Psd) * m_Rc.Mat_Rc[(Int32)RT2020_E_INDICE_RC.co][(Int32)RT2020_E_INDICE_RC.trm];

                // Tested after the cold side, so a simultaneous hot need overwrites the active
                // Psd, convective share and setpoint.
                if (m_Temp_Sd_Ch < m_Temp_Cons_Ch && Aut_Ch_Eff)
                {
                    m_Psd = m_Emetteur_Chaud_Collection.Psd;
                    m_Pem_conv = m_Emetteur_Chaud_Collection.Pem_conv;
                    m_Temp_Cons = m_Temp_Cons_Ch;
                    m_Is_En_Besoin = true;
                    m_Is_En_Besoin_Chaud = true;
                }
            }
            return m_Is_En_Besoin;
        }

        /// <summary>
        /// Setpoint formula chosen per calculation mode in Load_COMETH_Data. The B variants add the
        /// emitter deltas to the group setpoint; the C variants also bound it by the relaunch
        /// temperature.
        /// </summary>
        private delegate Double D_Calcul_Temp_consigne();
        private D_Calcul_Temp_consigne Calcul_Temp_Cons_Chaud;
        private D_Calcul_Temp_consigne Calcul_Temp_Cons_Froid;

        /// <summary>
        /// Caps the cold setpoint at the relaunch temperature before adding the deltas. Example:
        /// group 26, relaunch 28 and deltas summing to 0.5 give 26.5.
        /// </summary>
        private double Calcul_Temp_Cons_Fr_C()
        {
            return Math.Min(m_Temp_Cons_Gr_Fr[Cadenceur.T_Simul.Valeur], m_Theta_iifr_relance) + m_Emetteur_Froid_Collection.Delta_Temp_vs + m_Emetteur_Froid_Collection.Delta_Temp_vt;
        }
        /// <summary>
        /// Equals max(group, relaunch) plus the deltas and presence offset only when their sum is
        /// positive; a negative sum is ignored. Example: group 19 and relaunch 16 give a base of
        /// 19, so deltas summing to 0.5 give 19.5 and deltas summing to −0.3 give 19.
        /// </summary>
        private double Calcul_Temp_Cons_Ch_C()
        {
            return Math.Max(Math.Max(m_Temp_Cons_Gr_Ch[Cadenceur.T_Simul.Valeur], m_Theta_iich_relance), Math.Max(m_Temp_Cons_Gr_Ch[Cadenceur.T_Simul.Valeur], m_Theta_iich_relance) + m_Emetteur_Chaud_Collection.Delta_Temp_vs + m_Emetteur_Chaud_Collection.Delta_Temp_vt + m_Emetteur_Chaud_Collection.Delta_presence_eq_ch);
        }
        private double Calcul_Temp_Cons_Fr_B()
        {
            return m_Temp_Cons_Gr_Fr[Cadenceur.T_Simul.Valeur] + m_Emetteur_Froid_Collection.Delta_Temp_vs + m_Emetteur_Froid_Collection.Delta_Temp_vt;
        }
        /// <summary>
        /// Plain group setpoint plus the variation deltas. Unlike Calcul_Temp_Cons_Ch_C, there is
        /// no relaunch floor and no presence offset, and a negative delta sum lowers the setpoint.
        /// </summary>
        private double Calcul_Temp_Cons_Ch_B()
        {
            return m_Temp_Cons_Gr_Ch[Cadenceur.T_Simul.Valeur] + m_Emetteur_Chaud_Collection.Delta_Temp_vs + m_Emetteur_Chaud_Collection.Delta_Temp_vt;
        }

        /// <summary>
        /// Linear interpolation of power against setpoint. A and B mix the et and ce rows by the
        /// convective share, C is the Psd-weighted free temperature from the co row, and D applies
        /// the same weighting to A and B. The result equals Pref·(Temp_Cons − C)/(D − C), which is
        /// zero at C and Pref at D. Example: C 18, D 20, Pref 1000 and setpoint 19 give 500, and a
        /// setpoint below C gives a negative, cooling power. If D equals C, the double division
        /// yields infinity or NaN.
        /// </summary>
        public void Calcul_Droite_Groupe()
        {
            //Intermediaires de calcul
            Double A = 0.0;
            Double B = 0.0;
            Double C = 0.0;
            Double D = 0.0;
            Double X = 0.0;
            Double Y = 0.0;
            A = m_Pem_conv * m_Rc.Mat_Rc[(int)RT2020_E_INDICE_RC.et][(int)RT2020_E_INDICE_RC.tri]
                + (1 - m_Pem_conv) * m_Rc.Mat_Rc[(int)RT2020_E_INDICE_RC.ce][(int)RT2020_E_INDICE_RC.tri];

            B = m_Pem_conv * m_Rc.Mat_Rc[(int)RT2020_E_INDICE_RC.et][(int)RT2020_E_INDICE_RC.trm]
                + (1 - m_Pem_conv) * m_Rc.Mat_Rc[(int)RT2020_E_INDICE_RC.ce][(int)RT2020_E_INDICE_RC.trm];

            C = m_Psd * m_Rc.Mat_Rc[(int)RT2020_E_INDICE_RC.co][(int)RT2020_E_INDICE_RC.tri]
                + (1 - m_Psd) * m_Rc.Mat_Rc[(int)RT2020_E_INDICE_RC.co][(int)RT2020_E_INDICE_RC.trm];

            D = m_Psd * A + (1 - m_Psd) * B;
            Y = (-m_Pref * C) / (D - C);
            X = (m_Pref) / (D - C);
            m_Phi_crois = X * m_Temp_Cons + Y;
        }

        /// <summary>
        /// Same interpolation as Calcul_Droite_Groupe, but anchored on the RC model's mean air and
        /// radiant temperatures. C mixes Temp_air_moy and Temp_rm_moy by Psd, and A and B add to
        /// them the differences between the et or ce rows and the co row.
        /// </summary>
        public void Calcul_Droite_Groupe_PSD()
        {
            Double A = 0.0;
            Double B = 0.0;
            Double C = 0.0;
            Double D = 0.0;
            Double X = 0.0;
            Double Y = 0.0;
            A = m_Rc.Temp_air_moy
                + m_Pem_conv * (m_Rc.Mat_Rc[(int)RT2020_E_INDICE_RC.et][(int)RT2020_E_INDICE_RC.tri]
                - m_Rc.Mat_Rc[(int)RT2020_E_INDICE_RC.co][(int)RT2020_E_INDICE_RC.tri])
                + (1 - m_Pem_conv) * (m_Rc.Mat_Rc[(int)RT2020_E_INDICE_RC.ce][(int)RT2020_E_INDICE_RC.tri]
                - m_Rc.Mat_Rc[(int)RT2020_E_INDICE_RC.co][(int)RT2020_E_INDICE_RC.tri]);

            B = m_Rc.Temp_rm_moy
                + m_Pem_conv * (m_Rc.Mat_Rc[(int)RT2020_E_INDICE_RC.et][(int)RT2020_E_INDICE_RC.trm]
                - m_Rc.Mat_Rc[(int)RT2020_E_INDICE_RC.co][(int)RT2020_E_INDICE_RC.trm])
                + (1 - m_Pem_conv) * (m_Rc.Mat_Rc[(int)RT2020_E_INDICE_RC.ce][(int)RT2020_E_INDICE_RC.trm]
                - m_Rc.Mat_Rc[(int)RT2020_E_INDICE_RC.co][(int)RT2020_E_INDICE_RC.trm]);

            C = m_Psd * m_Rc.Temp_air_moy
                + (1 - m_Psd) * m_Rc.Temp_rm_moy;

            D = m_Psd * A + (1 - m_Psd) * B;
            Y = (-m_Pref * C) / (D - C);
            X = (m_Pref) / (D - C);
            
            m_Phi_crois = X * m_Temp_Cons + Y;
        }


        /// <summary>
        /// Runs one step through the stages marked //1 to //6. The order matters: the matrix must
        /// exist before the need test reads Mat_Rc, and the need test fills the Psd, convective
        /// share, setpoint and Temp_Sd fields that the later stages use.
        /// </summary>
        public virtual void Croisement_Emetteur_Rc()
        {

            // Cleared so that a step without need delivers nothing, and phi_conv and phi_ray stay
            // zero in the fallback branches.
            m_Phi_crois = 0;
            m_Phi_util = 0;
            Double phi_conv = 0.0;
            Double phi_ray = 0.0;

            //1
            Calcul_Matrice_Thermique();

            //2
            if (Determine_Type_Besoin())
            {
                //3
                Calcul_Droite_Groupe();


                //4
                if (!m_Is_Climatise)
                {
                    // Zones that are not air-conditioned cannot cool, so a negative line value
                    // becomes zero.
                    m_Phi_crois = Math.Max(0, m_Phi_crois);
                }

                // The sign picks the side. The power is used only if that side is allowed;
                // otherwise m_Phi_util stays zero while the crossing value is still recorded.
                if (m_Phi_crois > 0)
                {
                    m_Phi_crois_chaud = m_Phi_crois;
                    if (m_Aut_Ch_Eff)
                        m_Phi_util = m_Phi_crois_chaud;
                }
                else if (m_Phi_crois < 0)
                {
                    m_Phi_crois_froid = m_Phi_crois;
                    if (m_Aut_Fr_Eff)
                        m_Phi_util = m_Phi_crois_froid;
                }

                // Splits the power into convective and radiant parts by the active emitter's
                // convective share.
                phi_conv = m_Pem_conv * m_Phi_util;
                phi_ray = m_Phi_util - phi_conv;

                //5
                if (m_Phi_util > 0)
                {
                        // For heating, the RC temperatures are updated with the hot collection's
                        // vs and vt deltas. Cooling uses the cold collection's deltas, and zero
                        // power uses no offset.
                        m_Rc.Calcul_Temperatures_Finales(phi_conv, phi_ray, m_Emetteur_Chaud_Collection.Delta_Temp_vs + m_Emetteur_Chaud_Collection.Delta_Temp_vt);
                        m_Rc.Calcul_Temperatures_Moyennes(phi_conv, phi_ray, m_Emetteur_Chaud_Collection.Delta_Temp_vs + m_Emetteur_Chaud_Collection.Delta_Temp_vt);
                }
                else
                {
                    if (m_Phi_util < 0)
                    {
                            m_Rc.Calcul_Temperatures_Finales(phi_conv, phi_ray, m_Emetteur_Froid_Collection.Delta_Temp_vs + m_Emetteur_Froid_Collection.Delta_Temp_vt);
                            m_Rc.Calcul_Temperatures_Moyennes(phi_conv, phi_ray, m_Emetteur_Froid_Collection.Delta_Temp_vs + m_Emetteur_Froid_Collection.Delta_Temp_vt);
                    }
                    else
                    {
                            m_Rc.Calcul_Temperatures_Finales(phi_conv, phi_ray, 0);
                            m_Rc.Calcul_Temperatures_Moyennes(phi_conv, phi_ray, 0);
                    }
                }

                //6
                if (m_Temp_Sd_Ch < m_Temp_Cons_Ch && m_Aut_Ch_Eff)
                {
                    // Repeats the need tests with hot first, so hot emitters get the power when
                    // both tests hold and the other collection is asked for zero.
                    m_Emetteur_Chaud_Collection.Puis_Req_Emet(m_Phi_util);
                    m_Emetteur_Froid_Collection.Puis_Req_Emet(0);
                }
                else if (m_Temp_Sd_Fr > m_Temp_Cons_Fr && m_Aut_Fr_Eff)
                {
                    m_Emetteur_Froid_Collection.Puis_Req_Emet(m_Phi_util);
                    m_Emetteur_Chaud_Collection.Puis_Req_Emet(0);
                }
                else
                {
                    m_Emetteur_Froid_Collection.Puis_Req_Emet(0);
                    m_Emetteur_Chaud_Collection.Puis_Req_Emet(0);
                }
            }
            else if (m_EmRafDirect != null)
            {
                // With no emitter need, the direct cooling emitter receives its inputs:
                // permissions as 0/1, the current climate, the previous humidity, the occupancy
                // index truncated to Int32, the cold free temperature, and the C-variant cold
                // setpoint whatever the mode.
                m_EmRafDirect.Aut_ch_eff = m_Aut_Ch_Eff ? 1 : 0;
                m_EmRafDirect.IRelance = m_Irelance ? 1 : 0;
                m_EmRafDirect.Theta_ext = Climat.Theta_ext.Valeur;
                m_EmRafDirect.W_ext = Climat.Wesite.Valeur;
                m_EmRafDirect.W_int_fin = m_Wi_fin_prev;
                m_EmRafDirect.I_occ = (Int32) m_Ind_occ;
                m_EmRafDirect.Theta_sd = m_Temp_Sd_Fr;
                m_EmRafDirect.Theta_i_moy = m_Rc.Mat_Rc[0][2];
                m_EmRafDirect.Theta_rm_moy = m_Rc.Mat_Rc[0][3];
                m_EmRafDirect.Theta_Cons_Fr = Calcul_Temp_Cons_Fr_C();
                
                if(m_EmRafDirect.Est_Active(m_Is_Climatise, m_Irelance))
                {
                    m_EmRafDirect.Calcul_Temp_Cons();
                    // Its line uses a fixed Psd of 0.5 and the emitter's own convective share.
                    // m_Pem_conv is then overwritten with that share for the split below.
                    m_EmRafDirect.Phi_crois = Calcul_Droite_Rafraichissement(m_EmRafDirect.Theta_Cons, m_EmRafDirect.Data.Pem_conv, 0.5);
                    m_EmRafDirect.Run_Emission();
                    m_Pem_conv = m_EmRafDirect.Data.Pem_conv;
                    phi_conv = m_Pem_conv * m_EmRafDirect.Phi_utile;
                    phi_ray = m_EmRafDirect.Phi_utile - phi_conv;
                }


                // When the emitter is inactive, phi_conv and phi_ray stay zero, so the RC model
                // evolves without emitter power. Both collections request zero either way.
                m_Rc.Calcul_Temperatures_Finales(phi_conv, phi_ray, 0);
                m_Rc.Calcul_Temperatures_Moyennes(phi_conv, phi_ray, 0);
                m_Emetteur_Froid_Collection.Puis_Req_Emet(0);
                m_Emetteur_Chaud_Collection.Puis_Req_Emet(0);
            }
            else
            {
                // No need and no direct emitter: free evolution with zero power and zero requests.
                m_Rc.Calcul_Temperatures_Finales(phi_conv, phi_ray, 0);
                m_Rc.Calcul_Temperatures_Moyennes(phi_conv, phi_ray, 0);
                m_Emetteur_Froid_Collection.Puis_Req_Emet(0);
                m_Emetteur_Chaud_Collection.Puis_Req_Emet(0);
            }
        }

        /// <summary>
        /// Cooling-only form of Calcul_Droite_Groupe with an explicit setpoint, convective share
        /// and Psd. It returns the line value only while the free temperature C is above the
        /// setpoint, and 0 otherwise. Example: C 27, D 29, Pref 1000 and setpoint 26 give 1000·(26
        /// − 27)/(29 − 27) = −500, while a setpoint of 28 gives 0.
        /// </summary>
        private double Calcul_Droite_Rafraichissement(Double aTemp_Cons,Double aPem_conv, Double aPsd)
        {
            Double A = 0.0;
            Double B = 0.0;
            Double C = 0.0;
            Double D = 0.0;
            Double X = 0.0;
            Double Y = 0.0;
            A = aPem_conv * m_Rc.Mat_Rc[(int)RT2020_E_INDICE_RC.et][(int)RT2020_E_INDICE_RC.tri]
                + (1 - aPem_conv) * m_Rc.Mat_Rc[(int)RT2020_E_INDICE_RC.ce][(int)RT2020_E_INDICE_RC.tri];

            B = aPem_conv * m_Rc.Mat_Rc[(int)RT2020_E_INDICE_RC.et][(int)RT2020_E_INDICE_RC.trm]
                + (1 - aPem_conv) * m_Rc.Mat_Rc[(int)RT2020_E_INDICE_RC.ce][(int)RT2020_E_INDICE_RC.trm];

            C = aPsd * m_Rc.Mat_Rc[(int)RT2020_E_INDICE_RC.co][(int)RT2020_E_INDICE_RC.tri]
                + (1 - aPsd) * m_Rc.Mat_Rc[(int)RT2020_E_INDICE_RC.co][(int)RT2020_E_INDICE_RC.trm];

            D = aPsd * A + (1 - aPsd) * B;
            Y = (-m_Pref * C) / (D - C);
            X = (m_Pref) / (D - C);
            if (C > aTemp_Cons) return X * aTemp_Cons + Y;
            else return 0.0;
        }

        /// <summary>
        /// Must run before any step. It wires in the group's collections and setpoint series, loads
        /// the RC model and initialises it at aTempInit, and sets Pref = 10 × Agr (Agr 50 gives
        /// 500). It also passes Agr to both collections through Sur_Effe_Emet and chooses the
        /// setpoint delegates. Modes absent from both lists throw NotSupportedException.
        /// </summary>
        public virtual void Load_COMETH_Data(COMETH.Moteur.Bat.Groupe.COMETH_Groupe aGroupe, Double aTempInit)
        {
            //Objets composant le groupe contenant le module RC
            m_Emetteur_Chaud_Collection = aGroupe.Emetteur_chaud_Collection;
            m_Emetteur_Froid_Collection = aGroupe.Emetteur_froid_Collection;

            //Valeurs de consigne
            m_Temp_Cons_Gr_Fr = aGroupe.Temp_Cons_Fr;
            m_Temp_Cons_Gr_Ch = aGroupe.Temp_Cons_Ch;
           
            //Coefficients de groupe
            m_Agr = aGroupe.Agr;
            m_Rc.Load_COMETH_Data(aGroupe);
            m_Rc.Initialize(aTempInit);
            //Puissance de reference de groupe
            m_Pref = 10 * m_Agr;
            m_Emetteur_Chaud_Collection.Sur_Effe_Emet(m_Agr);
            m_Emetteur_Froid_Collection.Sur_Effe_Emet(m_Agr);
            m_Is_Climatise = aGroupe.Is_climatise;
            m_EmRafDirect = aGroupe.Em_Raf_Direct;

            //Détermination du mode de calcul relatif à la détermination des températures de consigne (cf. Etude consommation CH et FR)
            if (Climat.Mode.Valeur == E_Mode_de_calcul.non_climatise_saison_froide
                || Climat.Mode.Valeur == E_Mode_de_calcul.climatise_saison_chaude
                || Climat.Mode.Valeur == E_Mode_de_calcul.climatise_annuel
                || Climat.Mode.Valeur == E_Mode_de_calcul.non_climatise_annuel_simplifie
                || Climat.Mode.Valeur == E_Mode_de_calcul.CALCUL_GV || Climat.Mode.Valeur == E_Mode_de_calcul.CALCUL_GV_HYD
                || Climat.Mode.Valeur == E_Mode_de_calcul.CALCUL_EB_ANAH || Climat.Mode.Valeur == E_Mode_de_calcul.CALCUL_REGL_VENT)
            {
                // B formulas: group setpoint plus deltas, with no relaunch bound.
                Calcul_Temp_Cons_Chaud = Calcul_Temp_Cons_Ch_B;
                Calcul_Temp_Cons_Froid = Calcul_Temp_Cons_Fr_B;
                
            }
            else if (Climat.Mode.Valeur == E_Mode_de_calcul.non_climatise_saison_chaude 
                || Climat.Mode.Valeur == E_Mode_de_calcul.climatise_saison_froide 
                || Climat.Mode.Valeur == E_Mode_de_calcul.non_climatise_annuel
                || Climat.Mode.Valeur == E_Mode_de_calcul.CALCUL_REGLEMENTAIRE || Climat.Mode.Valeur == E_Mode_de_calcul.CALCUL_REGLEMENTAIRE_HYD
                || Climat.Mode.Valeur == E_Mode_de_calcul.CALCUL_EC_ANAH)
            {
                // C formulas: the relaunch temperature bounds the group setpoint.
                Calcul_Temp_Cons_Chaud = Calcul_Temp_Cons_Ch_C;
                Calcul_Temp_Cons_Froid = Calcul_Temp_Cons_Fr_C;            
            }
            else
            {
                throw new NotSupportedException("Mode de calcul non supporté");
            }
        }
    }
}
