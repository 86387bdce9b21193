/*
 * Wraps an existing reversible thermodynamic generator so that it can serve on a water loop
 * through the heating and cooling service interfaces. The constructor passes the wrapped
 * generator's data and output data to the base, with position and connection set to 0, then keeps
 * a reference to that generator. Almost every override and service member forwards to the wrapped
 * generator or to its heating or cooling mono-post generator. Their results therefore reflect the
 * wrapped object's state after its latest Run_Ch or Run_Fr. Rat_Pngen_gr is the only value held
 * here, and it is stored and returned as is.
 */
using COMETH.Data.Entree.Gen.Data_Generateur;
using System.Dynamic;
using COMETH.Data.Entree;
using COMETH.Data.Sortie;
using COMETH.Moteur.Sto.Echangeur_Ballon;
using RE2020.Extensions;
using RE2020.Extensions.Production_Stockage;
using System.ComponentModel.Composition;

#pragma warning disable CS1591
namespace COMETH.Moteur.Gen.Generateur.Thermodynamique
{
    internal class COMETH_Generateur_Sur_Boucle_Eau : 
        Thermodynamique.Modeles_RT.Reversible.COMETH_Generateur_Thermodynamique_Reversible, 
        IMoteur_Service_Chauffage, IMoteur_Service_Refroidissement
    {
        Thermodynamique.Modeles_RT.Reversible.COMETH_Generateur_Thermodynamique_Reversible m_generateur_boucle_eau;
        double m_Rat_Pngen_gr;

        /// <summary>
        /// aGenerateur.Data must be a COMETH_Data_Generateur_Thermodynamique_Reversible, or the
        /// cast in the base call throws InvalidCastException.
        /// </summary>
        public COMETH_Generateur_Sur_Boucle_Eau(Thermodynamique.Modeles_RT.Reversible.COMETH_Generateur_Thermodynamique_Reversible aGenerateur)
            : base((COMETH_Data_Generateur_Thermodynamique_Reversible)aGenerateur.Data, aGenerateur.m_Data_Sortie_Generateur, 0, 0)
        {
            this.m_generateur_boucle_eau = aGenerateur;
            // Data is set to the wrapped generator's Data after the base constructor has run.
            this.Data = aGenerateur.Data;
        }

        public override COMETH_Generateur_Thermodynamique_MonoPoste Generateur_Thermo_Chauffage
        {
            // Mono-post generators come from the wrapped generator, so the service properties
            // below read its figures.
            get { return m_generateur_boucle_eau.Generateur_Thermo_Chauffage; }
        }

        public override COMETH_Generateur_Thermodynamique_MonoPoste Generateur_Thermo_Refroidissement
        {
            get { return m_generateur_boucle_eau.Generateur_Thermo_Refroidissement; }
        }

        public override int IdGroupe
        {
            get { return m_generateur_boucle_eau.IdGroupe; }
        }
        #region interface IMoteur_Service_Chauffage
        /// <summary>
        /// Puissance nominale à fournir par le générateur en kW
        /// </summary>
        public double Pn_Gen_Ch
        {
            // Nominal heating power is read from the heating mono-post generator through its
            // heating interface.
            get { return (this.Generateur_Thermo_Chauffage as IMoteur_Service_Chauffage).Pn_Gen_Ch; }
        }

        /// <summary>
        /// Puissance nominale à fournir par le générateur en kW
        /// </summary>
        public double Pn_Gen_Fr
        {
            // The cooling nominal power comes from the cooling mono-post generator instead.
            get { return (this.Generateur_Thermo_Refroidissement as IMoteur_Service_Refroidissement).Pn_Gen_Fr; }
        }

        /// <summary>
        /// Consommations de l'énergie utilisée par le générateur en chauffage
        /// </summary>
        public RT_Consommations_Energies Q_Cef_Ch
        {
            get { return (Generateur_Thermo_Chauffage as IMoteur_Service_Chauffage).Q_Cef_Ch; }
        }

        /// <summary>
        /// Consommations de l'énergie utilisée par le générateur en refroidissement
        /// </summary>
        public RT_Consommations_Energies Q_Cef_Fr
        {
            get { return (Generateur_Thermo_Refroidissement as IMoteur_Service_Refroidissement).Q_Cef_Fr; }
        }

        /// <summary>
        /// Heat rejection, remaining demand, load rate, Qprelec and Phi_vc are all the wrapped
        /// generator's values from its last run.
        /// </summary>
        public override double Phi_Rejet
        {
            get { return m_generateur_boucle_eau.Phi_Rejet; }
        }

        public override double Qrest
        {
            get { return m_generateur_boucle_eau.Qrest; }
        }

        /// <summary>
        /// Coefficient de gains (rapport de la puissance nominale du générateur utilisé en ECS et du générateur utilisé en système multi-service
        /// </summary>
        public double Rat_Pngen_gr
        {
            // Stored and returned unchanged; nothing in this class uses it in a calculation.
            get { return m_Rat_Pngen_gr; }
            set { m_Rat_Pngen_gr = value; }
        }

        /// <summary>
        /// Taux de charge du générateur
        /// </summary>
        public override double Taux_Charge
        {
            get { return m_generateur_boucle_eau.Taux_Charge; }
        }

        public override double Qprelec
        {
            get { return m_generateur_boucle_eau.Qprelec; }
        }

        public override double Phi_vc
        {
            get { return m_generateur_boucle_eau.Phi_vc; }
        }

        public double Run_Ch(double aQreq, double aTheta_aval, double aRat_puiDispo)
        {
            // The run is done by the wrapped generator itself, and the forwarding properties
            // expose its state afterwards.
            return (m_generateur_boucle_eau as IMoteur_Service_Chauffage).Run_Ch(aQreq, aTheta_aval, aRat_puiDispo);
        }

        public double Run_Fr(double aQreq, double aTheta_aval, double aRat_puiDispo)
        {
            // Cooling runs are forwarded the same way, with the arguments unchanged.
            return (m_generateur_boucle_eau as IMoteur_Service_Refroidissement).Run_Fr(aQreq, aTheta_aval, aRat_puiDispo);
        }
        #endregion
    }
}
#pragma warning restore CS1591
