using System;
using System.Xml;
using RE2020.Extensions;
using GARTARA;
using GARTARA_Data;
using GARTARA.SimulParam;
using COMETH.Data;

namespace COMETH.Data.Sortie.Ven.Data_Ventilations_Mecaniques
{
    /// <summary>
    /// La classe de données de sortie "COMETH_Data_Sortie_Ventilation_Mecanique" comprend toutes les données de sortie
    /// d'un objet de type "Tache_COMETH_Moteur_Ventilation_Mecanique" (Extension) ainsi que les données de sortie de
    /// type débits et consommations de la CTA.
    /// </summary>
    public class COMETH_Data_Sortie_Ventilation_Mecanique : COMETH_Data_Objet_Base, ICOMETH_Data_Sortie_Ventilation_Mecanique
    {
        #region Propriétés privées
        // Propriété privée contenant l’instance d’extension associée à l'objet
        private RE2020.Extensions.IMoteur_Ventilation_Mecanique_Extension m_Ventilation_Mecanique_Extension_Associe = null;

        // Propriété privée contenant le flag logique indiquant si l'objet est associé à une instance d’extension
        private bool m_IsAssociatedToVentilationMecaniqueExtension = false;

        #endregion

       
        #region Declaration des variables

        /// <summary>
        /// The arrays below get one slot per simulation step in the constructor. Valid indices run
        /// from 0 to the duration minus 1.
        /// </summary>
        private double[] m_Taux_AN;

        /// <summary>
        /// The summer humidifier arrays are not in the constructor's reset loop. They still start
        /// at 0, because new double arrays are zero-filled.
        /// </summary>
        private double[] m_Humidificateur_Ete_Utilisation_h;
        private double[] m_Humidificateur_Ete_w_Out;
        private double[] m_Humidificateur_Ete_w_In;
        private double[] m_Humidificateur_Ete_Temperature_Out;
        private double[] m_Humidificateur_Ete_Temperature_In;
        private double[] m_Humidificateur_Ete_Temperature_h_1;
        
        /// <summary>
        /// Only C_Vent, T_air_extrait and Qm_air_extrait are written by the hour-end handler in
        /// this class, and only while an extension is associated.
        /// </summary>
        private double[] m_C_Vent;
        private double[] m_T_air_extrait;
        private double[] m_Qm_air_extrait;
        private double[] m_q_spec_repris;
        private double[] m_q_spec_souffle;
        private double[] m_T_extr_1;
        private double[] m_T_extr_2;
        private double[] m_T_AN;
        private double[] m_T_souf_1;
        private double[] m_T_souf_2;
        private double[] m_T_air_souffle;
        private double[] m_Omega_air_souffle;
        private double[] m_Rho_air_souffle;
        private double[] m_P_prechaud;
        private double[] m_P_prefroid;
        private double[] m_P_chaudHR;
        private double[] m_P_chaud_ag;
        private double[] m_Epsilon;
        #endregion

        #region Propriétés données de sortie
        /// <summary>
        /// Donnée d'entrée correspondant au Taux d'air neuf du système de ventilation pour le pas de temps en cours. (≥ 0)
        /// </summary>
        [GARTARA_Data_PropertyAttribute(Title = "Taux d'air neuf du système de ventilation", Unit = "-")]
        public double[] Taux_AN
        {
            // The lower bound of 0 stated above is not enforced by this setter. Writers must keep
            // it.
            get { return m_Taux_AN; }
            set { m_Taux_AN = value; }
        }


        ///<summary>
        /// Renvoie la consommation de la ventilation mecanique
        /// sur le pas de temps h
        /// </summary>
        [GARTARA_Data_PropertyAttribute(Title = "Consommation ventilation mecanique", Unit = "W")]
        public double[] C_Vent
        {
            get { return m_C_Vent; }
            set { m_C_Vent = value; }
        }

        ///<summary>
        /// Renvoie la température de l’air extrait à la sortie de la centrale
        /// sur le pas de temps h
        /// </summary>
        [GARTARA_Data_PropertyAttribute(Title = "Température de l’air extrait à la sortie de la centrale", Unit = "°C")]
        public double[] T_air_extrait
        {
            get { return m_T_air_extrait; }
            set { m_T_air_extrait = value; }
        }

        ///<summary>
        /// Renvoie Qm_air_extrait
        /// sur le pas de temps h
        /// </summary>
        [GARTARA_Data_PropertyAttribute(Title = "Debit massique d'air extrait", Unit = "kg/s")]
        public double[] Qm_Air_extrait
        {
            get { return m_Qm_air_extrait; }
            set { m_Qm_air_extrait = value; }
        }


        /// <summary>
        /// Renvoie l’instance de l’objet d’extension auquel l’objet concret associé
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public IMoteur_Ventilation_Mecanique_Extension Ventilation_Mecanique_Extension_Associe
        {
            // Marked XmlIgnore, so XML serialisation skips this reference but still writes the
            // public association flag. After deserialising, the reference is null whatever the
            // flag holds. Set it again before the next hour end.
            get { return m_Ventilation_Mecanique_Extension_Associe; }
            set { m_Ventilation_Mecanique_Extension_Associe = value; }
        }


        /// <summary>
        /// Permet de savoir si l'objet concret de ventilation mecanique possède une instance d’extension associée
        /// </summary>
        public bool IsAssociatedToVentilationMecaniqueExtension
        {
            get
            {
                // The flag is stored apart from the extension reference, and the hour-end handler
                // checks only the flag. Set the reference first: a true flag with a null reference
                // throws NullReferenceException at the next hour end.
                return this.m_IsAssociatedToVentilationMecaniqueExtension;
            }
            set
            {
                this.m_IsAssociatedToVentilationMecaniqueExtension = value;
            }
        }


        ///<summary>
        /// Renvoie q_spec_repris
        /// sur le pas de temps h
        /// </summary>
        [GARTARA_Data_PropertyAttribute(Title = "Débit volumique spécifique repris", Unit = "m3/h")]
        public double[] q_spec_repris
        {
            get { return m_q_spec_repris; }
            set { m_q_spec_repris = value; }
        }

         ///<summary>
        /// Renvoie q_spec_souffle
        /// sur le pas de temps h
        /// </summary>
        [GARTARA_Data_PropertyAttribute(Title = "Débit volumique spécifique soufflé", Unit = "m3/h")]
        public double[] q_spec_souffle
        {
            get { return m_q_spec_souffle; }
            set { m_q_spec_souffle = value; }
        }

         ///<summary>
        /// Renvoie T_extr_1
        /// sur le pas de temps h
        /// </summary>
        [GARTARA_Data_PropertyAttribute(Title = "Température de l'air extrait avant impact du ventilateur", Unit = "°C")]
        public double[] T_extr_1
        {
            get { return m_T_extr_1; }
            set { m_T_extr_1 = value; }
        }


         ///<summary>
        /// Renvoie T_extr_2
        /// sur le pas de temps h
        /// </summary>
        [GARTARA_Data_PropertyAttribute(Title = "Température de l'air repris après impact du ventilateur", Unit = "°C")]
        public double[] T_extr_2
        {
            get { return m_T_extr_2; }
            set { m_T_extr_2 = value; }
        }

        ///<summary>
        /// Renvoie O_T_ext
        /// sur le pas de temps h
        /// </summary>
        [GARTARA_Data_PropertyAttribute(Title = "Température extérieure", Unit = "°C")]
        public double[] O_T_ext { get; set; }

        ///<summary>
        /// Renvoie T_AN
        /// sur le pas de temps h
        /// </summary>
        [GARTARA_Data_PropertyAttribute(Title = "Température de l'air neuf (après impact puits climatique ou hydraulique)", Unit = "°C")]
        public double[] T_AN
        {
            get { return m_T_AN; }
            set { m_T_AN = value; }
        }

         ///<summary>
        /// Renvoie T_souf_1
        /// sur le pas de temps h
        /// </summary>
        [GARTARA_Data_PropertyAttribute(Title = "Température de l'air soufflé après impact de l'échangeur", Unit = "°C")]
        public double[] T_souf_1
        {
            get { return m_T_souf_1; }
            set { m_T_souf_1 = value; }
        }

         ///<summary>
        /// Renvoie T_souf_2
        /// sur le pas de temps h
        /// </summary>
        [GARTARA_Data_PropertyAttribute(Title = "Température de l'air soufflé après impact du ventilateur de soufflage", Unit = "°C")]
        public double[] T_souf_2
        {
            get { return m_T_souf_2; }
            set { m_T_souf_2 = value; }
        }

        ///<summary>
        /// Renvoie T_air_souffle
        /// sur le pas de temps h
        /// </summary>
        [GARTARA_Data_PropertyAttribute(Title = "Température de l'air à la sortie de la CTA", Unit = "°C")]
        public double[] T_air_souffle
        {
            get { return m_T_air_souffle; }
            set { m_T_air_souffle = value; }
        }


         ///<summary>
        /// Renvoie Omega_air_souffle
        /// sur le pas de temps h
        /// </summary>
        [GARTARA_Data_PropertyAttribute(Title = "Humidité de l'air soufflé (sortie CTA)", Unit = "kg/kgas")]
        public double[] Omega_air_souffle
        {
            get { return m_Omega_air_souffle; }
            set { m_Omega_air_souffle = value; }
        }

        ///<summary>
        /// Renvoie Rho_air_souffle
        /// sur le pas de temps h
        /// </summary>
        [GARTARA_Data_PropertyAttribute(Title = "Masse volumique de l'air soufflé", Unit = "kg/m3")]
        public double[] Rho_air_souffle
        {
            get { return m_Rho_air_souffle; }
            set { m_Rho_air_souffle = value; }
        }

         ///<summary>
        /// Renvoie P_prechaud
        /// sur le pas de temps h
        /// </summary>
        [GARTARA_Data_PropertyAttribute(Title = "Puissance nécessaire au préchauffage", Unit = "W")]
        public double[] P_prechaud
        {
            get { return m_P_prechaud; }
            set { m_P_prechaud = value; }
        }

         ///<summary>
        /// Renvoie P_prefroid
        /// sur le pas de temps h
        /// </summary>
        [GARTARA_Data_PropertyAttribute(Title = "Puissance nécessaire au prérefroidissement", Unit = "W")]
        public double[] P_prefroid
        {
            get { return m_P_prefroid; }
            set { m_P_prefroid = value; }
        }

         ///<summary>
        /// Renvoie P_chaudHR
        /// sur le pas de temps h
        /// </summary>
        [GARTARA_Data_PropertyAttribute(Title = "Puissance nécessaire à l'humidification à vapeur", Unit = "W")]
        public double[] P_chaudHR
        {
            get { return m_P_chaudHR; }
            set { m_P_chaudHR = value; }
        }

         ///<summary>
        /// Renvoie P_chaud_ag
        /// sur le pas de temps h
        /// </summary>
        [GARTARA_Data_PropertyAttribute(Title = "Puissance nécessaire à la sécurité antigel", Unit = "W")]
        public double[] P_chaud_ag
        {
            get { return m_P_chaud_ag; }
            set { m_P_chaud_ag = value; }
        }
        
       
        ///<summary>
        /// Renvoie Epsilon
        /// sur le pas de temps h
        /// </summary>
        [GARTARA_Data_PropertyAttribute(Title = "Efficacité de l'échangeur", Unit = "-")]
        public double[] Epsilon
        {
            get { return m_Epsilon; }
            set { m_Epsilon = value; }
        }

        ///<summary>
        /// Stockage de la température de l'air après la batterie de préchauffage
        /// sur le pas de temps h
        /// </summary>
        [GARTARA_Data_PropertyAttribute(Title = "Température de l'air après la batterie de préchauffage", Unit = "°C")]
        public double[] T_souf_prechaud {get; set; }

        ///<summary>
        /// Stockage de la température de l'air après humidification
        /// sur le pas de temps h
        /// </summary>
        [GARTARA_Data_PropertyAttribute(Title = "Température de l'air après humidification", Unit = "°C")]
        public double[] T_souf_hum { get; set; }

        ///<summary>
        /// Stockage de la température de l'air après la batterie de prérefroidissement
        /// sur le pas de temps h
        /// </summary>
        [GARTARA_Data_PropertyAttribute(Title = "Température de l'air après la batterie de prérefroidissement", Unit = "°C")]
        public double[] T_souf_prefroid { get; set; }

        /// <summary>
        /// Taux d'utilisation de l'humidificateur d'été sur un pas de temps h (unité : -)
        /// </summary>
        [GARTARA_Data_PropertyAttribute(Title = "Taux d'utilisation de l'humidificateur d'été", Unit = "-")]
        public double[] Humidificateur_Ete_Utilisation_h
        {
            get { return m_Humidificateur_Ete_Utilisation_h; }
            set { m_Humidificateur_Ete_Utilisation_h = value; }
        }
        
        /// <summary>
        /// Température de l'air en sortie d'humidificateur d'été sur un pas de temps h (unité : °C)
        /// </summary>
        [GARTARA_Data_PropertyAttribute(Title = "Température à la sortie de l'humidificateur", Unit = "°C")]
        public double[] Humidificateur_Ete_Temperature_Out
        {
            get { return m_Humidificateur_Ete_Temperature_Out; }
            set { m_Humidificateur_Ete_Temperature_Out = value; }
        }

        /// <summary>
        /// Température de l'air en entrée d'humidificateur d'été sur un pas de temps h (unité : °C)
        /// </summary>
        [GARTARA_Data_PropertyAttribute(Title = "Température à l'entrée de l'humidificateur", Unit = "°C")]
        public double[] Humidificateur_Ete_Temperature_In
        {
            get { return m_Humidificateur_Ete_Temperature_In; }
            set { m_Humidificateur_Ete_Temperature_In = value; }
        }
        
        /// <summary>
        /// Humidité en sortie d'humidificateur d'été sur un pas de temps h (unité : kgW.kgAs-1)
        /// </summary>
        [GARTARA_Data_PropertyAttribute(Title = "Humidité à la sortie de l'humidificateur", Unit = "kg/kgas")]
        public double[] Humidificateur_Ete_w_Out
        {
            get { return m_Humidificateur_Ete_w_Out; }
            set { m_Humidificateur_Ete_w_Out = value; }
        }

        /// <summary>
        /// Humidité en entrée d'humidificateur d'été sur un pas de temps h (unité : kgW.kgAs-1)
        /// </summary>
        [GARTARA_Data_PropertyAttribute(Title = "Humidité à l'entreé de l'humidificateur", Unit = "kg/kgas")]
        public double[] Humidificateur_Ete_w_In
        {
            get { return m_Humidificateur_Ete_w_In; }
            set { m_Humidificateur_Ete_w_In = value; }
        }

        /// <summary>
        /// Température de l'air en sortie d'humidificateur d'été sur un pas de temps h-1 (unité : °C)
        /// </summary>
        [GARTARA_Data_PropertyAttribute(Title = "Température moyenne des groupes connectés au pas de temps h-1", Unit = "°C")]
        public double[] Humidificateur_Ete_Temperature_h_1
        {
            get { return m_Humidificateur_Ete_Temperature_h_1; }
            set { m_Humidificateur_Ete_Temperature_h_1 = value; }
        }

        #endregion
        /// <summary>
        /// Subscribes to the hour-end event, then sizes every output array from the simulation
        /// duration read now. Build the object after the duration is set, since the arrays never
        /// resize.
        /// </summary>
        public COMETH_Data_Sortie_Ventilation_Mecanique()
        {
            // Through this handler the event holds a reference to the instance, so the object
            // stays reachable and its handler runs at every hour end. Each constructed instance
            // adds its own subscription. Subscribing before allocation causes no writes: the
            // association flag is false until set, so an early event leaves the arrays alone.
            GARTARA.SimulParam.Cadenceur.OnEndHour += Injecte_Data_Sortie_Ventil_Meca_Extension; 
            int NBpdt= GARTARA.SimulParam.Cadenceur.Duree_Simul.Valeur;
            this.m_C_Vent = new double[NBpdt];
            this.m_Qm_air_extrait = new double[NBpdt];
            this.m_T_air_extrait =  new double[NBpdt];
            this.m_Taux_AN = new double[NBpdt];    
            this.m_Humidificateur_Ete_Utilisation_h = new double[NBpdt];
            this.m_Humidificateur_Ete_w_Out = new double[NBpdt];
            this.m_Humidificateur_Ete_w_In = new double[NBpdt];
            this.m_Humidificateur_Ete_Temperature_Out = new double[NBpdt];
            this.m_Humidificateur_Ete_Temperature_In = new double[NBpdt];
            this.m_Humidificateur_Ete_Temperature_h_1 = new double[NBpdt];

            this.m_q_spec_repris = new double[NBpdt];
            this.m_q_spec_souffle = new double[NBpdt];
            this.m_T_extr_1 = new double[NBpdt];
			this.m_T_extr_2 = new double[NBpdt];
            this.O_T_ext = new double[NBpdt];
            this.m_T_AN = new double[NBpdt];
            this.m_T_souf_1 = new double[NBpdt];
            this.m_T_souf_2 = new double[NBpdt];    
            this.m_T_air_souffle = new double[NBpdt];
            this.m_Omega_air_souffle = new double[NBpdt];
            this.m_Rho_air_souffle = new double[NBpdt];
            this.m_P_prechaud = new double[NBpdt];
            this.m_P_prefroid = new double[NBpdt];
            this.m_P_chaudHR = new double[NBpdt];
            this.m_P_chaud_ag = new double[NBpdt];
            this.T_souf_prechaud = new double[NBpdt];
            this.T_souf_prefroid = new double[NBpdt];
            this.T_souf_hum = new double[NBpdt];
            this.m_Epsilon = new double[NBpdt];

            // The loop covers every step. 0F is a float literal widened to 0.0 when assigned to
            // the double slots.
            for (int Index_hr = 0; Index_hr < NBpdt; Index_hr++)
            {
                this.m_q_spec_repris[Index_hr] = 0F;
                this.m_q_spec_souffle[Index_hr] = 0F;
                this.m_T_extr_1[Index_hr] = 0F;
                this.m_T_extr_2[Index_hr]= 0F;
                this.O_T_ext[Index_hr] = 0F;
                this.m_T_AN[Index_hr] = 0F;
                this.m_T_souf_1[Index_hr]= 0F;
                this.m_T_souf_2[Index_hr]= 0F;   
                this.m_T_air_souffle[Index_hr] = 0F;
                this.m_Omega_air_souffle[Index_hr] = 0F;
                this.m_Rho_air_souffle[Index_hr] = 0F;
                this.m_P_prechaud[Index_hr] = 0F;
                this.m_P_prefroid[Index_hr] = 0F;
                this.m_P_chaudHR[Index_hr] = 0F;
                this.m_P_chaud_ag[Index_hr] = 0F;
                this.T_souf_prechaud[Index_hr] = 0F;
                this.T_souf_prefroid[Index_hr] = 0F;
                this.T_souf_hum[Index_hr] = 0F;
                this.m_Epsilon[Index_hr] = 0F;

            }
        }

        #region Méthodes privées

        /// <summary>
        /// Méthode injecte Data_Sortie_Ventil_Meca_Extension.
        /// </summary>
        private void Injecte_Data_Sortie_Ventil_Meca_Extension(object sender, EventArgs e)
        {
            // Without an associated extension, the handler leaves every array untouched, so these
            // outputs keep their earlier values.
            if (this.IsAssociatedToVentilationMecaniqueExtension)
            {
                // The current simulation step is the write index. It must lie in 0 to duration
                // minus 1, or the assignment throws IndexOutOfRangeException. Example: a duration
                // of 8760 accepts steps 0 to 8759.
                int curant_pdt_hr = Cadenceur.T_Simul.Valeur;

               // Each hour end overwrites the slot for that step. If the event is raised twice for
               // the same step, only the last values read from the extension remain.
               m_C_Vent [curant_pdt_hr] =  m_Ventilation_Mecanique_Extension_Associe.C_Vent;
                // These two values are read through IMoteur_Ventilation_Mecanique. An associated
                // extension that does not also implement that interface throws
                // InvalidCastException here.
                m_T_air_extrait[curant_pdt_hr] = ((IMoteur_Ventilation_Mecanique)m_Ventilation_Mecanique_Extension_Associe).T_Extrait;
                m_Qm_air_extrait[curant_pdt_hr] = ((IMoteur_Ventilation_Mecanique)m_Ventilation_Mecanique_Extension_Associe).Qm_Air_Extrait;
            }
            
            
        }

        #endregion
      

    }
}
