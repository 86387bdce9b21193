using COMETH.Data.Entree.Sto.Data_Echangeur_Ballon;
using System;
using Math_GARTARA;


namespace COMETH.Moteur.Sto.Echangeur_Ballon
{
    // Classe de l'objet échangeur externe (seul ou avec une autre ressource en appoint)

    internal class COMETH_Echangeur_Externe : COMETH_Objet, ICOMETH_Entree_Solveur // L'objet doit implanter l'interface ICOMETH_Entree_Solveur
    {
        #region Membres de la classe échangeur externe 

        //Booleen pour établir si l'appoint doit puiser dans les zones supérieures du ballon sans contrainte de placement de l'échangeur
        private bool m_Is_APPOINT_SEPARE = false;
        //Données d'entrée de l'échangeur externe
        //Puissance thermique de l'échangeur externe en W
        private double Pth_ech_W;

        //Débit primaire nominal en l/h
        private double qv_prim_nom;
        //Débit primaire minimal en l/h
        private double qv_prim_min;
        //Si le circulateur est à vitesse variable
        private bool Is_Circ_Vitesse_Variable;
        //Consommation du circulateur primaire en W
        private double Pw_circ_prim;
        //Consommation du circulateur primaire rétablissement en W
        private double Pw_circ_prim_RB;

        //Données Calculées des échangeurs externes
        //Débit de circulation demandé à l'ECS en l/h
        private double qvecs_nom;
        // Efficacité de l'échangeur pour ce débit demandé
        private double Eff_ecs_nom;
        //Rapport entre les débits nominaux primaire et secondaire
        private double Rd_nom;


        // Membres supplementaires
        //solveur de zéro
        private ICOMETH_Solveur_Zero m_Solveur_Zero;

        // Données de sortie
        //Température d'entrée de l'échangeur externe
        private double m_T_entree_ech;
        //Température de sortie de l'échangeur externe
        private double m_T_sortie_ech;
        //Débit de circulation modifié à la baisse afin de permettre au ballon d'assurer le service
        private double m_qv_prim;
        //Volume d'eau théorique en l/h puisé chaque heure du ballon pour assurer le service avec l'echangeur de chaleur
        private double m_Vpuisage;
        //Temps de fonctionnement de l'échangeur de chaleur sur chaque pas de temps:  entre 0 et 1
        private double m_t_puisage;

        //Données d'entrée pour le solveur
        private double m_UAech;
        private double m_NUT;
        private double m_Rd;
        private double m_Epsilon;

        // Autres variables
        //Capacité thermique volumique de l'eau en Wh / m3 / K
        private const double m_Rho_Cp_Eau = 1160.674;
        #endregion

        // Constructor
        public COMETH_Echangeur_Externe(COMETH_Data_Echangeur_Externe Data, bool aIs_APPOINT_SEPARE, double Theta_cons)
        {
            //nom de l'objet
            Name = Data.Name;
            //booleen pour établir si l'échangeur doit être placé au retour de boucle ECS
            Is_Retour_Boucle_Separe = Data.Is_Retour_Boucle_Separe;
            //position dans l'objet ballon de stockage avec la numérotation commence à zéro en bas 
            z_retour_boucle = Data.z_retour_boucle;
            //Extraction des données d'entrée
            //Puissance thermique de l'échangeur [W]
            Pth_ech_W = 1000 * Data.Pth_ech;
            //Débit primaire nominal [m3/h]
            qv_prim_nom = Data.qv_prim_nom;
            //Débit primaire minimal [m3/h]
            qv_prim_min = Data.qv_prim_min;
            //Si le circulateur est à vitesse variable - OUI/NON
            Is_Circ_Vitesse_Variable = Data.Is_Circ_Vitesse_Variable;
            //Consommation du circulateur primaire [W]
            Pw_circ_prim = Data.Pw_circ_prim;
            //Consommation du circulateur en rétablissement de boucle primaire [W]
            Pw_circ_prim_RB = Data.Pw_circ_prim_RB;
            // Booléen indiquant si l'appoint a la possibilité de puiser de l'eau plus chaude que la température de mélange
            m_Is_APPOINT_SEPARE = aIs_APPOINT_SEPARE;

            //Début Calcul des paramètres de puissance de l'échangeur

            // [l / h] Hypothèse sur le puisage des échangeur externe - aux besoins de puisage.
            qvecs_nom = Pth_ech_W / (m_Rho_Cp_Eau * 40);

            // [-] Hypothèse sur l'efficacité de l'échangeur à partir de la logique de la norme EN12977 - partie 3
            Eff_ecs_nom = Math.Min(0.99, 40 / (Theta_cons - 15) * Math.Min(qvecs_nom, qv_prim_nom) / qvecs_nom);

            //Rapport des débits nominaux  = qv_prim_nom / qvecs_nom avec min et max de façon à systématiser le calcul de NUT par la suite
            Rd_nom = Math.Min(qvecs_nom, qv_prim_nom) / Math.Max(qvecs_nom, qv_prim_nom);


            #region solve Front du non du solveur

            double m_Fcount = 0;

            // Déclaration du solveur en mettant le pas de convergence au plus fin. x compris entre 0 et Pth_ech_W
            COMETH_SolutionSolveur sol = null;
            // Brent search for the UA, in W/K, between 0 and Pth_ech_W, for which the
            // effectiveness at qvecs_nom equals Eff_ecs_nom. Name, Pth_ech_W, qvecs_nom and
            // Eff_ecs_nom must already be set, because the label and Function_To_Solve use them.
            m_Solveur_Zero = new COMETH_Solveur_Zero_Brent(0.01, 100, 0.0, Pth_ech_W, 0.02 * Pth_ech_W, "Echangeur_Externe :\nIndex :" + Index + "Name :" + Name);
            // Worked case: Pth_ech 20 gives 20000 W and qvecs_nom = 20000 / (1160.674 × 40) ≈
            // 0.431 per hour. With Theta_cons 65 and qv_prim_nom ≥ qvecs_nom, Eff_ecs_nom = 40/50
            // = 0.8, while Theta_cons 55 reaches 1 and is capped at 0.99. Theta_cons must exceed
            // 15 for a positive target.
            m_UAech = 0.5 * Pth_ech_W;
            ((ICOMETH_Solveur_Zero_Brent)m_Solveur_Zero).xinit = m_UAech;
            // Solve calls Function_To_Solve repeatedly, leaving m_NUT, m_Rd and m_Epsilon at the
            // last trial value. Run_Generique recomputes them before use.
            sol = m_Solveur_Zero.Solve(this);
            m_UAech = sol.Solution;
            m_Fcount = sol.NIterations;

            #endregion
        }


        #region Propriétés

        //booleen pour établir si l'échangeur doit être placé au retour de boucle ECS [-]
        public bool Is_Retour_Boucle_Separe { get; set; }
        //position dans l'objet ballon de stockage avec la numérotation commence à zéro en bas. [-]
        public int z_retour_boucle { get; set; }

        //Propriétés de sortie de l'objet
        public double Theta_amb { get; set; }
        //Température de retour de l'échangeur de chaleur dans le ballon de stockage [-]
        public double T_retour_ballon { get; set; }
        //Besoin restant (en W pour un pas de temps d'une heure)[-]
        public double Qrest { get; set; }
        //Volume à prélever par le système de préchauffage
        public double Vp_iter { get; set; }
        //Consommation des circulateurs [Wh/pas de temps]
        public double W_circ_prim { get; set; }

        // Arrêt du puisage:
        public bool ForceArretPuisage { get; set; } = false;



        #endregion

        #region Solve - calcul simplifié des besoins en fonction du contexte.


        /// <summary>
        /// The result is zero when the effectiveness at the nominal draw with UA x equals
        /// Eff_ecs_nom. This call also overwrites m_NUT, m_Rd and m_Epsilon.
        /// </summary>
        public double Function_To_Solve(double x)
        {
            Calcul_Efficacite(qvecs_nom, x);
            return Eff_ecs_nom - m_Epsilon;
        }

        public void Init_OnNewHour()
        {
            m_Vpuisage = 0;
            Vp_iter = 0;
            Qrest = 0;
            // This reset is needed because Calcul_Conso_Circulateur only adds the rétablissement
            // term when m_t_puisage is 0, so a stale value would carry over.
            W_circ_prim = 0;
            m_t_puisage = 0;
        }

        /// <summary>
        /// Counterflow effectiveness uses NUT = UA / (ρCp × the smaller flow) and Rd = smaller flow
        /// / larger flow, so Rd never exceeds 1.
        /// </summary>
        public void Calcul_Efficacite(double aqv, double aUAech)
        {
            // Modification des paramètres du solveur
            m_NUT = aUAech / (m_Rho_Cp_Eau * Math.Min(aqv, qv_prim_nom));
            // With aqv 0, Rd is 0 and NUT is infinite for a positive UA, so m_Epsilon becomes 1.
            m_Rd = Math.Min(aqv, qv_prim_nom) / Math.Max(aqv, qv_prim_nom);
            // Only exact equality takes this branch, since the general formula gives 0/0 at Rd 1.
            // Example: NUT 2 with Rd 1 gives 2/3.
            if (m_Rd == 1)
            {
                m_Epsilon = m_NUT / (m_NUT + 1);
            }
            else
            {
                m_Epsilon = (1 - Math.Exp(-1 * m_NUT * (1 - m_Rd))) / (1 - m_Rd * Math.Exp(-1 * m_NUT * (1 - m_Rd)));
            }
        }

        public void Calcul_Conso_Circulateur()
        {
            // Calcul des consommations du circulateurs.
            // Consommations électrique des circulateures
            if (m_t_puisage > 0)
            {
                if (!Is_Circ_Vitesse_Variable)
                {
                    W_circ_prim = Pw_circ_prim * m_t_puisage; // [W*1 pas de temps]
                }
                else
                {
                    // Variable speed scales with the flow ratio to the power 0.6667, so half the
                    // nominal flow gives about 0.63 of Pw_circ_prim.
                    W_circ_prim = Pw_circ_prim * (Math.Pow(m_qv_prim / qv_prim_nom, 0.6667)) * m_t_puisage;
                }
            }

            // Conso de rétablissement des circulateurs
            W_circ_prim += (1 - m_t_puisage) * Pw_circ_prim_RB;
        }

        #region Méthode générique d'échange.


        /// <summary>
        /// Returns the demand left after drawing from storage, also kept in Qrest. In variable
        /// speed, m_qv_prim scales with aqv_aval / qvecs_nom, floored at qv_prim_min and not capped
        /// at qv_prim_nom. With aTheta_entrant 10, aTheta_depart 55, m_Epsilon 0.8 and aqv_aval
        /// within m_qv_prim, the required exchanger inlet is 10 + 45/0.8 = 66.25. With aqv_aval 0
        /// that inlet is 0/0, NaN; comparisons with it are false, so the first branch is skipped.
        /// </summary>
        public double Run_Generique(double aTheta_depart, double aTheta_entrant, double aTheta_sortie_ballon, double aQreq, double aV_zone_min, double aqv_aval, double at_circulateur)
        {
            // Récupération du temps de fonctionnement du générateur seul pour le compte rendu
            m_t_puisage = at_circulateur;
            // Reset on every call; only the appoint-séparé branch sets it.
            ForceArretPuisage = false;

            //Calcul du débit au primaire
            if (!Is_Circ_Vitesse_Variable)
            {
                // Stratégie 1 : Encrassement non modélisé, donc on applique le débit primaire est égal au débit nominal
                m_qv_prim = qv_prim_nom; // l/h
            }
            else
            {
                // Stratégie 2: Encrassement modélisé: on calcule la ration entre le volume du ballon et le débit aval turbinés. 20 minutes minimum afin de modéliser un effet d'encrassement pour des besoins ECS très faibles.
                double qv_aval_turbine_ratio_volume_echangeur = aqv_aval / qvecs_nom; // -
                //Débit réduit mais plus grand que le minimum du circulateur
                m_qv_prim = Math.Max(qv_aval_turbine_ratio_volume_echangeur * qv_prim_nom, qv_prim_min); // l/h
            }

            //Efficacité thermique à partir du point de fonctionnement
            Calcul_Efficacite(aqv_aval, m_UAech);

            // Calcul des températures d'entrée et de sortie de l'échangeur en fonction de la température d'entrée dans le ballon de stockage et de l'efficacité de l'échangeur
            m_T_entree_ech = aTheta_entrant + (1 * aqv_aval / (m_Epsilon * Math.Min(aqv_aval, m_qv_prim))) * (aTheta_depart - aTheta_entrant);


            // SI sortie > entrée alors puisage sinon on quitte la boucle
            if (aTheta_sortie_ballon >= m_T_entree_ech)
            {
                //Calcul de la température de retour de boucle
                if (Is_Circ_Vitesse_Variable) //Traitement différencié pour les puisages insuffisants.
                    m_T_sortie_ech = aTheta_sortie_ballon - m_Epsilon * Math.Min(aqv_aval, m_qv_prim) * (aTheta_sortie_ballon - aTheta_entrant) / m_qv_prim;
                else
                    m_T_sortie_ech = m_T_entree_ech - m_Epsilon * Math.Min(aqv_aval, m_qv_prim) * (m_T_entree_ech - aTheta_entrant) / m_qv_prim; //température réelle
                // The drawn volume below divides by aTheta_sortie_ballon − T_retour_ballon, which
                // is zero when m_Epsilon or the flows are zero. Example: aQreq 2000 with a 40 K
                // drop draws 2000 / 46426.96 ≈ 0.0431. Capped by an aV_zone_min of 0.03, Qrest
                // becomes 2000 − 1392.8 = 607.2.
                T_retour_ballon = m_T_sortie_ech;


                //Calcul du débit puisé réel
                m_Vpuisage = aQreq / (m_Rho_Cp_Eau * (aTheta_sortie_ballon - T_retour_ballon));

                //Limitation par la zone min
                Vp_iter = Math.Min(m_Vpuisage, aV_zone_min);

                //Calcul de Qrest. Volume provenant du ballon assuré à chaque itération et 
                Qrest = aQreq - Vp_iter * m_Rho_Cp_Eau * (aTheta_sortie_ballon - T_retour_ballon);
            }
            //Puisage d'appoint pour le ballon d'eau si configuration d'appoint séparé.
            else if (m_Is_APPOINT_SEPARE && aTheta_sortie_ballon > aTheta_entrant)
            {

                // Storage is warmer than the incoming water but short of the required inlet, so it
                // is drawn at its own outlet temperature, and ForceArretPuisage is set for the
                // caller.
                m_T_entree_ech = aTheta_sortie_ballon;

                //Calcul de la température de retour de boucle
                m_T_sortie_ech = aTheta_sortie_ballon - m_Epsilon * Math.Min(aqv_aval, m_qv_prim) * (aTheta_sortie_ballon - aTheta_entrant) / m_qv_prim; //température réelle
                T_retour_ballon = m_T_sortie_ech;


                //Calcul du débit puisé réel
                m_Vpuisage = aQreq / (m_Rho_Cp_Eau * (aTheta_sortie_ballon - T_retour_ballon));

                //Limitation par la zone min
                Vp_iter = Math.Min(m_Vpuisage, aV_zone_min);

                //Calcul de Qrest. Volume provenant du ballon assuré à chaque itération et 
                Qrest = aQreq - Vp_iter * m_Rho_Cp_Eau * (aTheta_sortie_ballon - T_retour_ballon);

                // On force l'arrêt du générateur d'appoint pour cette itération.
                ForceArretPuisage = true;
            }
            else
            {
                // on disable un puisage trop faible afin d'éviter les erreurs de calcul.
                m_T_entree_ech = Theta_amb;
                // No draw, so the whole demand is returned. Theta_amb is set from outside and is 0
                // if never assigned.
                m_T_sortie_ech = Theta_amb;
                m_Vpuisage = 0;
                Vp_iter = 0;
                Qrest = aQreq;
                T_retour_ballon = m_T_sortie_ech;
            }


            // Sortie de la méthode de calcul
            return Qrest;
        }

        #endregion
    }

    #endregion
}
