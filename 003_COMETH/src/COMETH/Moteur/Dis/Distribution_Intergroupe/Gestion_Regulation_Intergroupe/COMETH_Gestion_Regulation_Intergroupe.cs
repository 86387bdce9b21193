/*
 * Abstract hourly hydraulic regulation of a primary (intergroup) distribution network. A
 * constructor fixes the circulator strategy once by binding Gestion_Regulation_Circulateur to one
 * of four modulation methods, chosen from input data or from a network type. Each hour,
 * Calcul_Reseau_Hydraulique derives the effective flow from Delta_Fonc, Qtot_Req and Qresid, turns
 * it into the circulator modulation Mod_circ, and then hands over to the subclass's return
 * temperature calculation. Calcul_Reseau_Fictif zeroes the thermal state instead. Both
 * constructors subscribe an end-of-hour handler on Cadenceur.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RE2020.Extensions.Enums;
using RE2020.Extensions.Distribution_Intergroupe;
using COMETH.Data.Sortie.Dis.Data_Gestion_Regulation_Distribution_Intergroupe;
using RE2020.Extensions;
using RE2020.Extensions.Distribution_Groupe;
using COMETH.Data.Entree.Dis.Data_Distribution_Intergroupe.Data_Gestion_Regulation_Intergroupe;
using COMETH.Moteur.Dis.Distribution_Groupe.Gestion_Regulation_Groupe;

namespace COMETH.Moteur.Dis.Distribution_Intergroupe.Gestion_Regulation_Intergroupe
{
	abstract class COMETH_Gestion_Regulation_Intergroupe : COMETH_Objet,
														   IMoteur_Gestion_Regulation_Intergroupe
    {
		#region Delegate

		/// <summary>
		/// Protected so subclasses can supply their own method; nothing in this class assigns or
		/// calls Calcul_Theta_Air_Equivalent.
		/// </summary>
		protected delegate void D_Calcul_Theta_Air_Equivalent();
		private delegate void D_Calcul_Gestion_Circulateur();

		#endregion

		#region Attributes

		protected D_Calcul_Theta_Air_Equivalent Calcul_Theta_Air_Equivalent;
		/// <summary>
		/// Bound once in the constructor; it stays null when the management type matches none of
		/// the handled cases, so Calcul_Reseau_Hydraulique relies on one of them being set.
		/// </summary>
		private D_Calcul_Gestion_Circulateur Gestion_Regulation_Circulateur;

		protected RT_Type_2nd m_Type_Prim;
        protected E_Fonction_Prim m_Fonction_Prim;
		protected RT_Gest_Circ_2nd m_Gest_Circ_Prim;
        
        protected COMETH_Data_Sortie_Gestion_Regulation_Distribution_Intergroupe m_Data_Sortie_Gestion_Regulation_Distribution_Intergroupe;

        protected double m_Qresid;							//Débit résiduel de l'intergroupe (input)
        protected double m_Qtot_Req;						//Débit total demandé par les circulateurs secondaires
		protected double m_Qeff;								//Débit efficace circulant dans le réseau primaire
		protected double m_Qnom;							//Débit maximal accepté par le réseau de distribution primaire
		protected bool m_Irelance;

        protected double m_Theta_Depart;					//Température de départ dans le réseau primaire
		protected double m_Theta_Retour;					//Température de retour dans le réseau primaire
		protected double m_Mod_pertes;						//Contribution du circulateur primaire aux pertes de balance et auxiliaires (W)

		/// <summary>
		/// Set by the bound circulator method each hour: 0 without circulators, equal to Delta_Fonc
		/// at constant speed, and capped at 1 for variable speed.
		/// </summary>
		private double m_Mod_circ;							//Modulation des pertes de pression liées à un circulateur primaire à vitesse variable [0-1]
		/// <summary>
		/// Gates the hourly calculation: any positive value takes the running branch, 0 or less
		/// takes the stopped reset.
		/// </summary>
		protected int m_Delta_Fonc;							//Délai de fonctionnement des circulateurs primaires (1 = les circulateurs primaires fonctionnent)

		protected double m_Phi_ds_req;
		private double m_Sum_Agr_Prim;
		protected Dictionary<int, double> m_Rat_Surf_Gr;
		protected Dictionary<int, double> m_Rat_Surf_Dess_Gr;
		protected Dictionary<int, double> m_Rat_Bes_Gr;
		protected double m_Adess;
		protected double m_Theta_air_aval_eq;

		#endregion





		#region Constructeurs
		/// <summary>
		/// Builds the regulation from input data; Copy must run before the checks below because
		/// they read m_Gest_Circ_Prim.
		/// </summary>
		protected COMETH_Gestion_Regulation_Intergroupe(COMETH_Data_Gestion_Regulation_Intergroupe aGes_Reg_Primaire_Froid, COMETH_Data_Sortie_Gestion_Regulation_Distribution_Intergroupe aData_Sortie_Gestion_Regulation_Distribution_Intergroupe)
		{
			Copy(aGes_Reg_Primaire_Froid);

            m_Rat_Surf_Gr = new Dictionary<int, double>(0);
			m_Rat_Bes_Gr = new Dictionary<int, double>(0);
			m_Rat_Surf_Dess_Gr = new Dictionary<int, double>(0);

			if (m_Gest_Circ_Prim == RT_Gest_Circ_2nd.Pas_de_circulateurs) Gestion_Regulation_Circulateur = new D_Calcul_Gestion_Circulateur(Gestion_Circ_Pas_De_Circulateurs);
			else if (m_Gest_Circ_Prim == RT_Gest_Circ_2nd.Circulateurs_vitesse_constante) Gestion_Regulation_Circulateur = new D_Calcul_Gestion_Circulateur(Gestion_Circ_Vitesse_Constante);
			else if (m_Gest_Circ_Prim == RT_Gest_Circ_2nd.Circulateur_vitesse_variable_et_maintien_du_reseau_a_pression_differentielle_constante) Gestion_Regulation_Circulateur = new D_Calcul_Gestion_Circulateur(Gestion_Circ_Vitesse_Variable_Et_Maintien_Du_Reseau_Pression_Differentielle_constante);
			else if (m_Gest_Circ_Prim == RT_Gest_Circ_2nd.Circulateur_vitesse_variable_et_variation_du_pression_differentielle) Gestion_Regulation_Circulateur = new D_Calcul_Gestion_Circulateur(Gestion_Circ_Vitesse_Variable_Et_Variation_Du_Pression_Differentielle);

            // Subscribed in both constructors, so each instance adds one end-of-hour handler.
            this.Cadenceur.OnEndHour += Injecte_Data_Sortie;

			m_Data_Sortie_Gestion_Regulation_Distribution_Intergroupe = aData_Sortie_Gestion_Regulation_Distribution_Intergroupe;
		}
        
		/// <summary>
		/// Builds a regulation from a network type alone: only Bouche_Chauffage and
		/// Reseau_Non_Regule set a type and bind the no-circulator method, and any other value
		/// leaves the enum fields at default and the delegate unbound.
		/// </summary>
		protected COMETH_Gestion_Regulation_Intergroupe(RT_Type_2nd aType_Reseau_Distribution, COMETH_Data_Sortie_Gestion_Regulation_Distribution_Intergroupe aData_Sortie_Gestion_Regulation_Distribution_Intergroupe)
		{
            if (aType_Reseau_Distribution == RT_Type_2nd.Bouche_Chauffage)
			{
				m_Type_Prim = RT_Type_2nd.Bouche_Chauffage;
				m_Gest_Circ_Prim = RT_Gest_Circ_2nd.Pas_de_circulateurs;
                Gestion_Regulation_Circulateur = new D_Calcul_Gestion_Circulateur(Gestion_Circ_Pas_De_Circulateurs);
			}
			else if (aType_Reseau_Distribution == RT_Type_2nd.Reseau_Non_Regule)
			{
				m_Type_Prim = RT_Type_2nd.Reseau_Non_Regule;
				m_Gest_Circ_Prim = RT_Gest_Circ_2nd.Pas_de_circulateurs;
                Gestion_Regulation_Circulateur = new D_Calcul_Gestion_Circulateur(Gestion_Circ_Pas_De_Circulateurs);
			}
				
            m_Rat_Surf_Gr = new Dictionary<int, double>(0);
			m_Rat_Bes_Gr = new Dictionary<int, double>(0);
			m_Rat_Surf_Dess_Gr = new Dictionary<int, double>(0);


            this.Cadenceur.OnEndHour += Injecte_Data_Sortie;

			m_Data_Sortie_Gestion_Regulation_Distribution_Intergroupe = aData_Sortie_Gestion_Regulation_Distribution_Intergroupe;
		}
		#endregion

		#region Property
		public RT_Type_2nd Type_Prim { get => m_Type_Prim; set => m_Type_Prim = value; }
		public E_Fonction_Prim Fonction_Prim { get => m_Fonction_Prim; set => m_Fonction_Prim = value; }
		public RT_Gest_Circ_2nd Gest_Circ_Prim { get => m_Gest_Circ_Prim; set => m_Gest_Circ_Prim = value; }
		public double Theta_Depart { get => m_Theta_Depart; set => m_Theta_Depart = value; }
		public double Theta_Retour { get => m_Theta_Retour; }
		public double Mod_pertes { get => m_Mod_pertes; set => m_Mod_pertes = value; }
		public double Mod_circ { get => m_Mod_circ; }
		public int Delta_Fonc { get => m_Delta_Fonc; set => m_Delta_Fonc = value; }
		public Dictionary<int, double> Rat_Bes_Gr { get => m_Rat_Bes_Gr; set => m_Rat_Bes_Gr = value; }
		public double Phi_ds_req { get => m_Phi_ds_req; set => m_Phi_ds_req = value; }
		public double Sum_Agr_Prim { get => m_Sum_Agr_Prim; set => m_Sum_Agr_Prim = value; }
		public double Adess { get => m_Adess; set => m_Adess = value; }
		public Dictionary<int, double> Rat_Surf_Gr { get => m_Rat_Surf_Gr; set => m_Rat_Surf_Gr = value; }
		public Dictionary<int, double> Rat_Surf_Dess_Gr { get => m_Rat_Surf_Dess_Gr; set => m_Rat_Surf_Dess_Gr = value; }
		public double Theta_air_aval_eq { get => m_Theta_air_aval_eq; }

		/// <returns>Débit volumique résiduel de l'intergroupe [m³/h]</returns>
		public double Qresid { get => m_Qresid; set => m_Qresid = value; }
		/// <returns>Débit total demandé par les circulateurs secondaires [m³/h]</returns>
		public double Qtot_Req { get => m_Qtot_Req; set => m_Qtot_Req = value; }
		/// <summary>
		/// Read-only because it is produced each hour by the running or stopped branch of the
		/// hourly calculation.
		/// </summary>
		public double qv_eff { get => m_Qeff; }
		
		/// <returns>Débit maximal accepté par le réseau de distribution primaire [m³/h]</returns>
		public double Qnom { get => m_Qnom; set => m_Qnom = value; }
        public COMETH_Data_Sortie_Gestion_Regulation_Distribution_Intergroupe Data_Sortie_Gestion_Regulation_Distribution_Intergroupe { get => m_Data_Sortie_Gestion_Regulation_Distribution_Intergroupe; set => m_Data_Sortie_Gestion_Regulation_Distribution_Intergroupe = value; }



        #endregion

        #region Methods


        /// <summary>
        /// Empty hook for subclasses to override.
        /// </summary>
        public virtual void Init()
        {

        }

        private void Copy(COMETH_Data_Gestion_Regulation_Intergroupe aGes_Reg_Primaire)
		{
            m_Type_Prim = aGes_Reg_Primaire.Type_Prim;
			m_Fonction_Prim = aGes_Reg_Primaire.Fonction_Prim;
			m_Gest_Circ_Prim = aGes_Reg_Primaire.Gest_Circ_Prim;

		}

		/// <summary>
		/// Running: primary flow is the larger of secondary demand and residual flow, so Qtot_Req 3
		/// with Qresid 5 gives 5. Stopped: departure is reset to 20, and losses and both flows to
		/// 0.
		/// </summary>
		private void Caracterisation_Horaire_En_Fonction_Mode_Gestion()
		{
			if (m_Delta_Fonc > 0)
			{
				//Débit du primaire déduit par simple comparaison des besoins du primaire et du résiduel
				m_Qeff = Math.Max(m_Qtot_Req, m_Qresid);
			}
			else
			{
				m_Theta_Depart = 20;
				m_Mod_pertes = 0;
				m_Qtot_Req = 0;
				m_Qeff = 0;
			}

		}

		#region Methodes gestion_circulateur

		private void Gestion_Circ_Pas_De_Circulateurs()
		{
			m_Mod_circ = 0.0;
		}

		private void Gestion_Circ_Vitesse_Constante() 
		{
			// With Delta_Fonc at 1 the modulation is full (1); at 0 it is 0.
			m_Mod_circ = m_Delta_Fonc;
		}

		private void Gestion_Circ_Vitesse_Variable_Et_Maintien_Du_Reseau_Pression_Differentielle_constante()
		{
			// Scales with the flow ratio to the power 2/3, so Qeff/Qnom = 0.125 gives 0.25. Qnom
			// of 0 gives infinity for positive Qeff, clamped to 1, or NaN when Qeff is also 0.
			m_Mod_circ = m_Delta_Fonc * Math.Pow(m_Qeff / m_Qnom, 2.0 / 3.0);
			m_Mod_circ = Math.Min(m_Mod_circ, 1.0);
		}

		private void Gestion_Circ_Vitesse_Variable_Et_Variation_Du_Pression_Differentielle()
		{
			// Blends linear and quadratic flow terms before the 2/3 power; ratio 0.5 gives 0.25 +
			// 0.125 = 0.375, then about 0.52, and ratio 1 gives 1 before the cap.
			m_Mod_circ = m_Delta_Fonc * Math.Pow(0.5 * (m_Qeff / m_Qnom) + 0.5 * Math.Pow(m_Qeff / m_Qnom, 2), 2.0 / 3.0);
			m_Mod_circ = Math.Min(m_Mod_circ, 1.0);
		}

        #endregion

        /// <summary>
        /// Order matters: the circulator method reads the Qeff set by the first step, and the
        /// return temperature is computed last.
        /// </summary>
        public virtual void Calcul_Reseau_Hydraulique()
        {
            Caracterisation_Horaire_En_Fonction_Mode_Gestion();
            Gestion_Regulation_Circulateur();
            Calcul_Temperature_Retour();
        }

		/// <summary>
		/// Zeroes temperatures, losses, modulation and running state for a network that is not
		/// simulated; Qeff and Qtot_Req keep their previous values.
		/// </summary>
		public virtual void Calcul_Reseau_Fictif()
		{
			m_Theta_Depart = 0;
			m_Theta_Retour = 0;
			m_Mod_pertes = 0;
			m_Mod_circ = 0;
			m_Delta_Fonc = 0;
			m_Theta_air_aval_eq = 0;
		}

		/// <summary>
		/// Theta_Retour has no setter, so an override of this method is where a subclass sets
		/// m_Theta_Retour.
		/// </summary>
		protected abstract void Calcul_Temperature_Retour();

        /// <summary>
        /// End-of-hour handler attached in both constructors; its body does nothing.
        /// </summary>
        private void Injecte_Data_Sortie(object sender, EventArgs e)
        {

        }
        #endregion
    }
}
