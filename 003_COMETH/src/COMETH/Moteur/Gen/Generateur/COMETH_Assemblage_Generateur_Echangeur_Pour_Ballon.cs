/*
 * Couples a storage generator with the exchanger or connection that feeds a tank, so that each
 * heating or hot-water run sees the temperature after that exchanger. The constructor picks the
 * kind of exchanger from the input data, then builds the generator through the service factory and
 * attaches its data. Run_Ch and Run_Ecs follow one path: the exchanger turns the requested
 * downstream temperature into the one the generator works against, using the generator's scaled
 * maximum power, and the generator service then runs with that temperature.
 */
using COMETH.Data.Entree.Gen.Data_Generateur;
using COMETH.Data.Sortie.Gen.Data_Generateur;
using COMETH.Moteur.Gen.Generateur.Thermodynamique.Modeles_RT;
using COMETH.Moteur.Gen.Generation;
using COMETH.Moteur.Sto.Echangeur_Ballon;
using RE2020.Extensions;
using RE2020.Extensions.Production_Stockage;
using System;


namespace COMETH.Moteur.Gen.Generateur
{
    internal class COMETH_Assemblage_Generateur_Echangeur_Pour_Ballon : COMETH_Objet, IMoteur_Assemblage_Generateur_Echangeur_Pour_Ballon
    {
        public double m_theta_max;
        private IMoteur_Generateur m_Generateur_Pour_Stockage;

        private COMETH_Echangeur_Ballon m_Echangeur_Ballon;

        public COMETH_Assemblage_Generateur_Echangeur_Pour_Ballon(COMETH_Data_Assemblage_Echangeur_Generateur_Ballon aGenerateur_pour_ECS, COMETH_Data_Sortie_Generateur aData_Sortie_Generateur, int a_Pos_Gen, int aId_raccord_gnr, Boolean Is_Extension, Boolean aHas_Injection_Zone_Haute)
        {
            // Upper-zone injection takes precedence over every other choice of connection.
            if (aHas_Injection_Zone_Haute)
            {
                this.m_Echangeur_Ballon = new COMETH_Connexion_Injection();
            }
            else
            {
                // A solar loop or an extension is joined directly, without an exchanger model.
                if (aGenerateur_pour_ECS.IGenerateur_ECS is COMETH_Data_Boucle_Solaire || Is_Extension)
                {
                    this.m_Echangeur_Ballon = new COMETH_Connexion_Hydraulique_Directe();
                }
                else
                {
                    // Otherwise an exchanger is built only when exchanger data is given.
                    if (aGenerateur_pour_ECS.IEchangeur_Ballon != null)
                        this.m_Echangeur_Ballon = new COMETH_Echangeur_Ballon(aGenerateur_pour_ECS.IEchangeur_Ballon);
                }
            }
            COMETH_Fabrique_Generateur_Service cFabri = new COMETH_Fabrique_Generateur_Service(m_theta_max);
            // The factory's m_theta_max is overwritten with the data's m_theta before
            // Create_Generateur is called.
            cFabri.m_theta_max = aGenerateur_pour_ECS.m_theta;
            this.m_Generateur_Pour_Stockage = cFabri.Create_Generateur(aGenerateur_pour_ECS.IGenerateur_ECS,  aData_Sortie_Generateur, a_Pos_Gen, aId_raccord_gnr);
            // Data is set from the same input, so the Rdim read by the run methods comes from this
            // generator's data.
            this.m_Generateur_Pour_Stockage.Data = aGenerateur_pour_ECS.IGenerateur_ECS;
        }

        /// <summary>
        /// Accés en lecture/écriture au générateur sous la forme des courbes monotones pour le stockage
        /// </summary>
        public IMoteur_Generateur Generateur_Pour_Stockage
        {
            get { return m_Generateur_Pour_Stockage; }
            set { m_Generateur_Pour_Stockage = value; }
        }

        internal COMETH_Echangeur_Ballon Echangeur_Ballon
        {
            get { return m_Echangeur_Ballon; }
            set { m_Echangeur_Ballon = value; }
        }

        public double Run_Ch(double aQ_req, double aTheta_aval, double aRat_puiDispo)
        {
            // The available power given to the exchanger is Pmax scaled by Rdim; for example, Pmax
            // 12 kW and Rdim 3 give 36 kW.
            double After_Echangeur_Temp = this.m_Echangeur_Ballon.CalculThetaAval(aQ_req, aTheta_aval, this.m_Generateur_Pour_Stockage.Pmax * this.m_Generateur_Pour_Stockage.Data.Rdim);
            return (this.m_Generateur_Pour_Stockage as IMoteur_Service_Chauffage).Run_Ch(aQ_req, After_Echangeur_Temp, aRat_puiDispo);
        }
        public double Run_Ecs(double aQ_req, double aTheta_aval, double aRat_puiDispo)
        {

            double After_Echangeur_Temp = this.m_Echangeur_Ballon.CalculThetaAval(aQ_req, aTheta_aval, this.m_Generateur_Pour_Stockage.Pmax * this.m_Generateur_Pour_Stockage.Data.Rdim);
            return (this.m_Generateur_Pour_Stockage as IMoteur_Service_ECS).Run_Ecs(aQ_req, After_Echangeur_Temp, aRat_puiDispo);
        }
    }
}
