/*
 * Simulates an electric generator that serves heating and domestic hot water. Both `Run_Ch` and
 * `Run_Ecs` go through the private `Run`, which caps the request at nominal power times
 * `Data.Rdim` and leaves the excess in `m_Q_rest`. The supplied energy is then counted one-to-one
 * as electricity consumption for the matching function and added to that function's hourly
 * supplied-energy output.
 */
using COMETH.Data.Entree.Gen.Data_Generateur;
using COMETH.Data.Sortie.Gen.Data_Generateur;
using System;
using RE2020.Extensions;



namespace COMETH.Moteur.Gen.Generateur
{
    internal class COMETH_Generateur_Electrique : COMETH_Generateur, IMoteur_Service_Chauffage, IMoteur_Service_ECS
    {
        protected double m_Pn_Gen;

        public double Pn_Gen_Ch => m_Pn_Gen;

        public double Pn_Gen_Ecs => m_Pn_Gen;

        public RT_Consommations_Energies Q_Cef_Ch { get; private set; }

        public RT_Consommations_Energies Q_Cef_Ecs { get; private set; }

        public COMETH_Generateur_Electrique(COMETH_Data_Generateur_Electrique aGenerateur_Electrique, COMETH_Data_Sortie_Generateur aData_Sortie_Generateur, int a_Pos_Gen, int aId_raccord_gnr)
            : base(aGenerateur_Electrique, aData_Sortie_Generateur, a_Pos_Gen, aId_raccord_gnr)
        {
            Q_Cef_Ch = new RT_Consommations_Energies();
            Q_Cef_Ecs = new RT_Consommations_Energies();
            m_Pn_Gen = aGenerateur_Electrique.Pn_Gen;
        }

        public double Run_Ch(double aQreq, double aTheta_aval, double aRat_puiDispo)
        {
            Run(aQreq);

            Q_Cef_Ch[E_Id_En_Gen.Electricite] += m_Q_fou;

            int i = Cadenceur.T_Simul.Valeur;
            m_Data_Sortie_Generateur.O_Q_Cef[i].Add(E_Fonction_Generateur.Chauffage, Q_Cef_Ch);

            m_Data_Sortie_Generateur.O_Q_fou_Ch[i] += m_Q_fou;

            return m_Q_fou;
        }

        public double Run_Ecs(double aQreq, double aTheta_aval, double aRat_puiDispo)
        {
            Run(aQreq);

            Q_Cef_Ecs[E_Id_En_Gen.Electricite] += m_Q_fou;

            int i = Cadenceur.T_Simul.Valeur;
            m_Data_Sortie_Generateur.O_Q_Cef[i].Add(E_Fonction_Generateur.ECS, Q_Cef_Ecs);

            m_Data_Sortie_Generateur.O_Q_fou_Ecs[i] += m_Q_fou;

            return m_Q_fou;
        }

        private void Run(double aQreq)
        {
            Init_Variables();

            // With request 5, `m_Pn_Gen` 3 and `Rdim` 1, `m_Q_rest` is 2 and `m_Q_fou` is 3. A
            // request of 2 gives `m_Q_rest` 0 and supplies all of it.
            m_Q_rest = Math.Max(0, aQreq - (m_Pn_Gen * Data.Rdim));
            m_Q_fou = aQreq - m_Q_rest;

            m_Q_cons = m_Q_fou;
            m_Phi_vc = 0;
            // `m_Pmax` is the unscaled `Pn_Gen`, so with `Rdim` above 1 the load rate can exceed
            // 1; a zero `Pn_Gen` yields infinity or NaN.
            m_Taux_Charge = m_Q_fou / m_Pmax;
            bd = 0;
            m_Qprelec = 0;

            Calcul_Final_Donnees_Sortie(aQreq);
        }
    }
}
