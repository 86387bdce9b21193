/*
 * Computes, for each simulated hour, the load on one secondary ECS distribution: the emitter's
 * draw qw plus pipe losses over the vc and hvc lengths, and a matching flow volume. Run drives
 * every step in a fixed order: the emitter first computes its grey water and needs, the group air
 * temperature is read, then losses and needs are computed. The vc loss is then added into the
 * group, and qw is kept for the next hour's comparison. Results live in private fields. A handler
 * subscribed in the constructor copies both losses into output arrays at each hour's end.
 */
using COMETH.Data.Entree.Dis.Data_Distribution_Groupe_ECS;
using COMETH.Data.Sortie.Dis.Data_Distribution;
using RE2020.Extensions;
using RE2020.Extensions.Distribution_Groupe_ECS;
using RE2020.Extensions.Emetteur_ECS;
using RE2020.Extensions.EspaceTampon;
using RE2020.Extensions.Groupe;
using System;

namespace COMETH.Moteur.Dis.Distribution_Groupe_ECS
{
    internal class COMETH_Distribution_Groupe_ECS : COMETH_Objet, IMoteur_Distribution_Groupe_ECS, IMoteur_Element_Systeme_Connecte_Espace_Tampon
    {
        #region Awake

        /// <summary>
        /// Created and named only by the data constructor, so an instance built with the
        /// parameterless constructor has this left null and records no hourly output.
        /// </summary>
        public COMETH_Data_Sortie_Distribution_Groupe Data_Sortie_Distribution_Groupe_Ecs;

        public IMoteur_Groupe Groupe { get; set; }

        public IMoteur_Emetteur_ECS Emetteur_ECS { get; set; }


        #endregion

        #region Attributs
           
        private double m_Phi_Sys_2nd_Ch, m_theta_2nd_e, m_theta_retour_2nd_e, m_phi_pertes_hvc_2nd_e, m_phi_pertes_vc_2nd_e;

        private double m_v_vc_2nd_e, m_v_hvc_2nd_e,  m_is_successif;

        /// <summary>
        /// m_theta_i holds the group air temperature read at the start of each Run. m_qw_prec holds
        /// the previous hour's emitter draw, and Calcul_Pertes compares it with the current one.
        /// </summary>
        private double m_theta_i, m_qw_prec;

        #endregion

        #region interface

        public double nb_bouc { get; set; }
        
        public double d_int_2nd_e { get; set; }
        
        public double l_vc_2nd_e { get; set; }

        public double l_hvc_2nd_e { get;  set; }

        public double B2nd { get; set; }
       
        public double nb_dist_2nd_e { get; set; }

        /// <summary>
        /// Reads and writes straight through to the emitter, so Emetteur_ECS must be assigned
        /// before this property is used.
        /// </summary>
        public double[] i_ecs
        {
            get
            {
                return Emetteur_ECS.Index_generation_ecs;
            }
            set
            {
                Emetteur_ECS.Index_generation_ecs = value;
            }
        }
      
       
        /// <summary>
        /// 1 when the emitter's generation index at the current simulated hour is positive,
        /// otherwise 0.
        /// </summary>
        public int Id_encl_e 
        { 
            get
            {
                return Convert.ToInt32(i_ecs[Cadenceur.T_Simul.Valeur] > 0);
            } 
        }
        public int Id_Gr { get; private set; }
        public int Id_Em { get; private set; }
        public int Id_Ballon { get; private set; }
        public int Id_Et { get; private set; }

        /// <summary>
        /// Backed by m_Phi_Sys_2nd_Ch. Calcul_Besoins fills it with the draw plus both losses.
        /// </summary>
        public double Phi_Sys_2nd_Ecs
        {
            get
            {
                return m_Phi_Sys_2nd_Ch;
            } set
            {
                m_Phi_Sys_2nd_Ch = value;
            }
        }

        public double theta_2nd_e
        {
            get
            {
                return m_theta_2nd_e;
            } set
            {
                m_theta_2nd_e = value;
            }
        }

        public double V_ef_ECS { get; set; }

    
        public double theta_retour_2nd_e
        {
            get
            {
                return m_theta_retour_2nd_e;
            } set
            {
                m_theta_retour_2nd_e = value;
            }
        }
        public double phi_pertes_hvc_2nd_e
        {
            get
            {
                return m_phi_pertes_hvc_2nd_e;
            } set
            {
                m_phi_pertes_hvc_2nd_e = value;
            }
        }
        public double phi_pertes_vc_2nd_e
        {
            get
            {
                return m_phi_pertes_vc_2nd_e;
            } set
            {
                m_phi_pertes_vc_2nd_e = value;
            }
        }
        #endregion

        #region constructeur
        public COMETH_Distribution_Groupe_ECS() { }

        /// <summary>
        /// Copy must run first: it sets Index and Name, and the output object then takes both of
        /// them.
        /// </summary>
        public COMETH_Distribution_Groupe_ECS(COMETH_Data_Distribution_Groupe_ECS aDist_Second_ECS)
        {
            Copy(aDist_Second_ECS);

            B2nd = 1; 
            Data_Sortie_Distribution_Groupe_Ecs = new COMETH_Data_Sortie_Distribution_Groupe();
            // Ties this instance to the timer's end-of-hour event, so the losses computed during
            // the hour are stored at that hour's index.
            Cadenceur.OnEndHour += Injecte_Data_Sortie;

            Data_Sortie_Distribution_Groupe_Ecs.Index = Index;
            Data_Sortie_Distribution_Groupe_Ecs.Name = Name;
        }

        private void Copy(COMETH_Data_Distribution_Groupe_ECS aDist_Second_ECS)
        {
            Index  =  aDist_Second_ECS.Index;
            // A null input name falls back to the class name.
            Name = aDist_Second_ECS.Name ?? "COMETH_Distribution_Groupe_ECS";

            nb_bouc =  aDist_Second_ECS.nb_bouc;
            
            Id_Et  =  aDist_Second_ECS.Id_Et;

            d_int_2nd_e = aDist_Second_ECS.d_int_2nd_e;

            l_hvc_2nd_e  =  aDist_Second_ECS.l_hvc_2nd_e;

            l_vc_2nd_e  =  aDist_Second_ECS.l_vc_2nd_e;

            nb_dist_2nd_e = aDist_Second_ECS.nb_dist_2nd_e;

            theta_2nd_e = aDist_Second_ECS.theta_2nd_e;

            Id_Gr = aDist_Second_ECS.Id_Gr;

            Id_Em = aDist_Second_ECS.Id_Em;

            Id_Ballon = aDist_Second_ECS.Id_Ballon;
        }

        #endregion

        #region Méthodes

        public void Transfert_Data()
        {

        }

        public void Init()
        {
        }
        #endregion

        #region Fonction de calcul
        private void Calcul_Temperature()
        {
            // The return temperature is simply the climate's cold water temperature for the hour.
            m_theta_retour_2nd_e = Climat.Teau.Valeur;
        }

        private void Calcul_Pertes()
        {
            int iheure = Cadenceur.T_Simul.Valeur;
            // The factor defaults to 0, so hour 0 and hours with no current draw give no loss. A
            // draw after an idle hour gives 1. Two drawing hours in a row give (nb_bouc - 1) /
            // nb_bouc, e.g. 0.75 for nb_bouc = 4.
            m_is_successif = 0.0;
            if(iheure>0)
            {
                if(m_qw_prec==0 &&  Emetteur_ECS.qw != 0 )
                    m_is_successif = 1.0;
                else if (m_qw_prec != 0 && Emetteur_ECS.qw != 0 )
                    m_is_successif = (nb_bouc - 1) / nb_bouc;
            }
            // Pipe length times the circular section π·d²/4, scaled by 1000. For l = 10 and d =
            // 0.02 this gives 10 × 0.000314159 × 1000 ≈ 3.1416.
            m_v_vc_2nd_e = l_vc_2nd_e *  Math.PI * Math.Pow(d_int_2nd_e, 2) / (4 ) * 1000;
            // Loss grows with volume, with the gap between supply and group air temperature, and
            // with the loop count. For volume 3.1416, 55 against 20, nb_bouc 4 and factor 0.75:
            // 1.160674 × 3.1416 × 35 × 3 ≈ 382.9.
            m_phi_pertes_vc_2nd_e = 1.160674 * m_v_vc_2nd_e * (m_theta_2nd_e - m_theta_i) * nb_bouc * m_is_successif;
            m_v_hvc_2nd_e = l_hvc_2nd_e * Math.PI * Math.Pow(d_int_2nd_e, 2) / 4 * 1000;
            // The surrounding temperature is theta_i + B2nd × (Theta_ext − theta_i). With B2nd = 1
            // as set in the constructor, that is the outdoor temperature. The result is also
            // multiplied by nb_dist_2nd_e.
            m_phi_pertes_hvc_2nd_e = 1.160674 * m_v_hvc_2nd_e * (m_theta_2nd_e - (m_theta_i + B2nd * (Climat.Theta_ext.Valeur - m_theta_i))) * nb_bouc * m_is_successif * nb_dist_2nd_e;
        }

        private void Calcul_Besoins()
        {
            m_Phi_Sys_2nd_Ch = Emetteur_ECS.qw + m_phi_pertes_vc_2nd_e + m_phi_pertes_hvc_2nd_e;
            // Turns the load into a volume using the gap between supply temperature and cold
            // water. The constant is 1000 times the one used for losses.
            V_ef_ECS = m_Phi_Sys_2nd_Ch / (1160.674*(theta_2nd_e - Climat.Teau.Valeur));
        }
        #endregion

        private void Send_Pertes_Au_Groupe()
        {
            // Adds rather than assigns, so several distributions sharing a group accumulate into
            // one total. Only the vc loss is passed on.
            Groupe.Pertes_Recuperable.Phi_pertes_vc_2nd_e += m_phi_pertes_vc_2nd_e;
        }

        public void Run()
        {
             // The emitter's qw must be current before the loss and need steps read it.
             Emetteur_ECS.Calcul_EauxGrises();

             Emetteur_ECS.Calcul_Besoins_ECS();

             Get_Temperature_From_Groupe();

             Calcul_Temperature();

             Calcul_Pertes();

             Calcul_Besoins();

             Send_Pertes_Au_Groupe();

             // Stored last so that next hour's Calcul_Pertes sees this hour's draw as the previous
             // one.
             m_qw_prec =  Emetteur_ECS.qw;

        }

        private void Get_Temperature_From_Groupe()
        {
            m_theta_i = Groupe.Temp_air;
        }

        /// <summary>
        /// MemberwiseClone is shallow: the copy shares the output object, the group and the
        /// emitter. The end-of-hour handler stays bound to the original instance.
        /// </summary>
        public COMETH_Distribution_Groupe_ECS Clone() { return (COMETH_Distribution_Groupe_ECS)MemberwiseClone(); }
        #region Export data

        /// <summary>
        /// Writes at the index given by the current simulated hour, which must lie inside the
        /// output arrays.
        /// </summary>
        private void Injecte_Data_Sortie(object sender, EventArgs e)
        {
            var h = Cadenceur.T_Simul.Valeur;

            Data_Sortie_Distribution_Groupe_Ecs.O_Phi_Pertes_Vc_2nd[h] = m_phi_pertes_vc_2nd_e;
            Data_Sortie_Distribution_Groupe_Ecs.O_Phi_Pertes_Hvc_2nd[h] = m_phi_pertes_hvc_2nd_e;
        }
    
        #endregion
    }
}
