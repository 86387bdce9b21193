/*
 * Models an oil-fired boiler body that serves both space heating and domestic hot water through
 * the combustion base class. The constructor copies the part-load correction slopes and
 * measurement temperatures. The protected overrides replace the base class's steps for idle
 * losses, temperature-corrected efficiency, maximum power and real losses. Each Run_Ch or Run_Ecs
 * call resets the shared calculation state, runs the common and the service-specific steps, and
 * writes the result into the output arrays at the current simulation step.
 */
using COMETH.Data.Entree.Gen;
using COMETH.Data.Entree.Gen.Data_Generateur;
using COMETH.Data.Sortie.Gen;
using COMETH.Data.Sortie.Gen.Data_Generateur;
using RE2020.Extensions;
using System;

namespace COMETH.Moteur.Gen.Generateur
{
    /// <summary>
    ///Classe du moteur générateur a combustion
    /// </summary>
    internal class COMETH_Generateur_ChaudiereFioul : COMETH_Generateur_Combustion, IMoteur_Service_Chauffage, IMoteur_Service_ECS
    {
        /// <summary>
        /// The base constructor runs first, then Copy loads the four values that the efficiency
        /// overrides read; both consumption vectors are built once and reused on every step.
        /// </summary>
        public COMETH_Generateur_ChaudiereFioul(COMETH_Data_Generateur_ChaudiereFioul aGenerateur_Combustion, COMETH_Data_Sortie_Generateur aData_Sortie_Generateur, int aPos_Gen, int Id_raccord_gnr) : base(aGenerateur_Combustion, aData_Sortie_Generateur, aPos_Gen, Id_raccord_gnr) //constructeur du corps de chaudière fioul
        {
            Copy(aGenerateur_Combustion);
            Q_Cef_Ch = new RT_Consommations_Energies();
            Q_Cef_Ecs = new RT_Consommations_Energies();
        }

        /// <summary>
        /// Heating and hot water report the same nominal power m_Pn_Gen, since one boiler body
        /// serves both.
        /// </summary>
        public double Pn_Gen_Ch
        {
            get
            {
                return m_Pn_Gen;
            }
        }
        public RT_Consommations_Energies Q_Cef_Ch { get; private set; }
        public double Pn_Gen_Ecs
        {
            get
            {
                return m_Pn_Gen;
            }
        }
        public RT_Consommations_Energies Q_Cef_Ecs { get; private set; }

        /// <summary>
        /// Init_Variables must come first so that no values from a previous call leak into the
        /// pre-calculations, the heating steps, the post-calculations and the output step, which
        /// run in that order. The energy supplied is returned to the caller.
        /// </summary>
        public double Run_Ch(double aQreq, double aTheta_aval, double aRat_puiDispo)
        {
            Init_Variables();

            Pre_Calculs_Communs_Tous_Postes(aTheta_aval);

            Calcul_Differencies_Par_Poste_Chauffage(aQreq, aRat_puiDispo);  // Spécificité : Chaudière gaz, fioul, PAC ont

            Post_Calculs_Communs_Tous_Postes(aQreq);
            Calcul_Final_Donnees_Sortie(aQreq);

            // The fuel consumption goes in the slot of the generator's energy, and bd is added to
            // the auxiliary electricity slot.
            Q_Cef_Ch[Id_En_Gen] = m_Q_cons;
            Q_Cef_Ch[E_Id_En_Gen.Elec_Auxiliaire] += bd;

            int t = Cadenceur.T_Simul.Valeur;
            // Results are stored at the time step read from Cadenceur, under the heating function,
            // and the supplied energy is added to that step's heating total.
            m_Data_Sortie_Generateur.O_Q_Cef[t].Add(E_Fonction_Generateur.Ch, Q_Cef_Ch);
            m_Data_Sortie_Generateur.O_Q_fou_Ch[t] += m_Q_fou;

            return m_Q_fou;
        }

        public double Run_Ecs(double aQreq, double aTheta_aval, double aRat_puiDispo)
        {
            Init_Variables();

            Pre_Calculs_Communs_Tous_Postes(aTheta_aval);

            Calcul_Differencies_Par_Poste_ECS(aQreq, aRat_puiDispo); // Spécificité : Chaudière gaz, fioul, PAC ont

            Post_Calculs_Communs_Tous_Postes(aQreq);


            Calcul_Final_Donnees_Sortie(aQreq);

            Q_Cef_Ecs[Id_En_Gen] = m_Q_cons;
            Q_Cef_Ecs[E_Id_En_Gen.Elec_Auxiliaire] += bd;

            int t = Cadenceur.T_Simul.Valeur;
            m_Data_Sortie_Generateur.O_Q_Cef[t].Add(E_Fonction_Generateur.Ecs, Q_Cef_Ecs);
            m_Data_Sortie_Generateur.O_Q_fou_Ecs[t] += m_Q_fou;

            return m_Q_fou;
        }


        protected override void PertesChargeNulle()
        {
            // Standby losses are zero when the corrected water temperature is below ambient.
            // Otherwise m_Qpo30 is divided by the nominal efficiency as a fraction and scaled by
            // the temperature rise over 30 to the power 1.25; for example, 60 and 20 degrees with
            // m_Rpn 90 give m_Qpo30/0.9 × (40/30)^1.25 ≈ 1.59 × m_Qpo30.
            if (m_Theta_aval_corr < m_Theta_amb)
                m_Qp0 = 0;
            else
                m_Qp0 = (m_Qpo30 / (m_Rpn / 100)) * Math.Pow(((m_Theta_aval_corr - m_Theta_amb) / 30), 1.25);
        }
        protected override void RendementEnCharge_Chauffage()
        {
            // Efficiency rises by the slope for each degree the corrected temperature is below the
            // measurement temperature, then is capped; for example, 90 + 0.1 × (70 − 50) = 92
            // unless Rpnom_max is lower.
            m_Rpn_theta = Math.Min(Rpnom_max, m_Rpn + m_a_nom * (m_Theta_mes_nom - m_Theta_aval_corr));
            m_Rpint_theta = Math.Min(Rpint_max, m_Rpint + m_a_int * (m_Theta_mes_int - m_Theta_aval_corr));
        }
        protected override void PuissanceMaximale_Chauffage(double aRat_puiDispo)
        {
            // Available power is scaled by the ratio of corrected to nominal efficiency; ratio 1,
            // Pn 20, m_Rpn 90 and m_Rpn_theta 92 give about 20.44.
            m_Pmax = aRat_puiDispo * m_Pn_Gen / m_Rpn * m_Rpn_theta;
        }
        protected override void EnergieFournie_Chauffage()
        {
            m_Qfouact = Math.Min(m_Qreqact, m_Pmax);
            m_Taux_Charge = m_Qfouact / m_Pmax;
        }
        protected override void PertesEtRendementReel_Chauffage(double aRat_puiDispo)
        {
            // The requested energy is divided by the available-power ratio, and that load is
            // compared with m_Pint to choose the loss model.
            double Taux_Charge_Insta = m_Qreqact / aRat_puiDispo;
            // Grande puissance
            if (Taux_Charge_Insta >= 0 & Taux_Charge_Insta < m_Pint)
            {
                m_Qpmini = (100 - (m_Rpint_theta / m_PCSI)) * (m_Pint * m_PCSI / m_Rpint_theta);       // A l'allumage puissance mini
                // Below m_Pint, m_Fx is the share of demand met at intermediate power and the rest
                // of the step counts as stopped; demand 2, ratio 1 and m_Pint 6 give m_Fx = 1/3.
                m_Fx = m_Qreqact / (aRat_puiDispo * m_Pint);
                m_Qparret = (1 - m_Fx) * (m_Qp0 + m_Q_veilleuse);
                m_Qpx = aRat_puiDispo * (m_Fx * m_Qpmini + m_Qparret);
                m_ETAeff_pc = (m_Qreqact / (m_Qreqact + m_Qpx)) * m_PCSI * 100;
            }
            else if (m_Pint <= Taux_Charge_Insta)
            {
                // This interpolates linearly: at ratio × m_Pint it gives m_Rpint_theta, and at
                // m_Pmax it gives m_Rpn_theta.
                m_ETAeff_pc = m_Rpint_theta - (aRat_puiDispo * m_Pint - m_Qfouact) * ((m_Rpint_theta - m_Rpn_theta) / (aRat_puiDispo * m_Pint - m_Pmax));
            }
            // Whichever branch ran, losses are then derived from the effective efficiency; with
            // m_PCSI 1, efficiency 90 and 9 supplied, losses are 1.
            m_Qpx = (100 - m_ETAeff_pc / m_PCSI) * m_Qfouact * m_PCSI / m_ETAeff_pc;

        }
        protected override void RendementEnCharge_ECS()
        {
            // For hot water the corrected efficiency is not capped, it is used directly as the
            // effective efficiency, and maximum power ignores the available-power ratio.
            m_Rpn_theta = m_Rpn + m_a_nom * (m_Theta_mes_nom - m_Theta_aval_corr);
            m_ETAeff_pc = m_Rpn_theta;
            m_Pmax = (m_Pn_Gen / m_Rpn) * m_Rpn_theta;
        }


        private void Copy(COMETH_Data_Generateur_ChaudiereFioul aGenerateur_Combustion)
        {
            m_a_int = aGenerateur_Combustion.a_int;
            m_a_nom = aGenerateur_Combustion.a_nom;
            m_Theta_mes_int = aGenerateur_Combustion.Theta_mes_int;
            m_Theta_mes_nom = aGenerateur_Combustion.Theta_mes_nom;
        }
    }
}
