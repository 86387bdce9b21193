/*
 * Runs one time step of a single storage tank that serves both space heating and hot water,
 * driving a shared generic tank assembly whose strategy delegates are set in the constructor. In
 * this connected variant, backup consumption is split across both services, the heating-loop draw
 * uses the connected rule, and the tank's zone temperatures start at 50. Each Run method records
 * its request and draws from tank 0. Post_Calculs_Production_Stockage then handles losses, base
 * and backup heating, attribution and the roll to the next step. Outputs go to the shared
 * generator record at index Cadenceur.T_Simul.Valeur.
 */
using System;
using RE2020.Extensions;
using COMETH.Data.Entree.Sto.Data_Eau_Chaude;
using COMETH.Data.Sortie.Sto.Data_Assemblage_Ballon_Autre;

namespace COMETH.Moteur.Sto.Eau_Chaude
{

	    /// <summary>
	    /// Classe de module solaire en système solaire combiné  / après chaudiere / raccordé (pas de Fan-coil à 3 régimes de fonctionnement : Irradiation seul, Pertes seules, Irradiation + Pertes)
	    /// </summary>
	    internal class COMETH_Assemblage_Ballon_SSC_ap_ch_Raccorde : COMETH_Assemblage_Ballon, IMoteur_Service_Chauffage, IMoteur_Service_ECS
	    {
		    private double m_Q_req_ch; // Besoin de chauffage non favorable lorsque Q_req_ch > 0
		    private double m_Q_req_ecs; // Besoin d'ecs non favorable lorsque Q_req_ecs > 0

		    /// <summary>
		    /// The base class receives this record's generator part and the generic assembly
		    /// receives its tank part, so all writes land in one result set.
		    /// </summary>
		    private COMETH_Data_Sortie_Assemblage_Ballon_Autre m_Data_Sortie_Assemblage_Ballon_Autre;



		    public COMETH_Assemblage_Ballon_SSC_ap_ch_Raccorde(
			    COMETH_Data_Assemblage_Ballon_SSC_ap_ch_Raccorde aAssemblage_Ballon,
			    COMETH_Data_Sortie_Assemblage_Ballon_Autre aData_Sortie_Assemblage_Ballon_Autre,
			    int aPos_Gen, int aId_raccord_gnr)
			    : base(aAssemblage_Ballon.IAssemblage_Ballon,
				    aData_Sortie_Assemblage_Ballon_Autre.Data_Sortie_Generateur,
				    aPos_Gen, aId_raccord_gnr)


		    {
			    // Both are created once and reused every step: they are filled by attribution and
			    // added to the step's output by the Run methods.
			    Q_Cef_Ch = new RT_Consommations_Energies();
			    Q_Cef_Ecs = new RT_Consommations_Energies();
			    m_Data_Sortie_Assemblage_Ballon_Autre = aData_Sortie_Assemblage_Ballon_Autre;

			    m_Assemblage_Ballon_Generique = new COMETH_Assemblage_Ballon_Generique(
				    aAssemblage_Ballon.IAssemblage_Ballon,
				    m_Data_Sortie_Assemblage_Ballon_Autre.Data_Sortie_Assemblage_Ballon_Generique,
				    aPos_Gen, aId_raccord_gnr, false);


			    // The delegates pick multi-service attribution for both base and backup, the
			    // connected heating-loop draw and the single-tank volume draw. Run methods call
			    // through them, so they must be set before the first run.
			    m_Assemblage_Ballon_Generique.Attribution_Consommations_Base = m_Assemblage_Ballon_Generique.Attribution_Consommations_Base_Multiposte;
			    m_Assemblage_Ballon_Generique.Attribution_Consommations_Appoint = m_Assemblage_Ballon_Generique.Attribution_Consommations_Appoint_Multiposte;

			    m_Assemblage_Ballon_Generique.Gestion_Regulation_Boucle_Chauffage_pour_SSC.Calcul_Energie_Puise_et_Restante
				    = m_Assemblage_Ballon_Generique.Gestion_Regulation_Boucle_Chauffage_pour_SSC.Calcul_Energie_Puise_et_Restante_ap_ch_Raccorde;
			    m_Assemblage_Ballon_Generique.Calcul_Volume_Puise = m_Assemblage_Ballon_Generique.Calcul_Volume_Puise_Un_Seul_Ballon;

			    // This must follow the creation of the generic assembly, since it replaces tank
			    // 0's Theta_bz with four entries of 50.
			    m_Assemblage_Ballon_Generique.Ballon_Stockage[0].Theta_bz = new double[] { 50, 50, 50, 50 };
		    }

		    public RT_Consommations_Energies Q_Cef_Ch { get; private set; }
		    public RT_Consommations_Energies Q_Cef_Ecs { get; private set; }



		    #region Methodes publiques interface
		    public double Pn_Gen_Ch { get { throw new NotImplementedException(); } }
		    public double Pn_Gen_Ecs { get { throw new NotImplementedException(); } }

		    public COMETH_Data_Sortie_Assemblage_Ballon_Autre Data_Sortie_Assemblage_Ballon_Autre { get { return m_Data_Sortie_Assemblage_Ballon_Autre; } set { m_Data_Sortie_Assemblage_Ballon_Autre = value; } }


		    public double Run_Ecs(double aQreq, double aTheta_aval, double aRat_puiDispo)
		    {


			    Init_Variables();
			    m_Q_req_ecs = aQreq;
			    // With the heating request at 0, both attribution calls charge this call to hot
			    // water only.
			    m_Q_req_ch = 0;



			    m_Assemblage_Ballon_Generique.Calcul_Volume_Puise(m_Q_req_ecs, RT_Types_Fonctionnements_Generateur.Production_ECS); //Calcul le volume puisé pour la production d'ECS
			    m_Assemblage_Ballon_Generique.Ballon_Stockage[0].Init_Pez();
			    // m_Q_rest stays 0 through the post-calculations and the final output, and is then
			    // replaced by Qw_report.
			    m_Q_rest = 0;



			    // When m_IdEcs_Seul is not 1, losses, heating, attribution and the next-step
			    // temperature roll are all skipped for this call.
			    if (m_IdEcs_Seul == 1) Post_Calculs_Production_Stockage(aRat_puiDispo);// on effectue toutes les opérations ECS uniquement si il n'y a pas de production serpentin solaire


			    Calcul_Final_Donnees_Sortie(aQreq);

			    int jd = Cadenceur.T_Simul.Valeur;
			    m_Data_Sortie_Generateur.O_Q_Cef[jd].Add(E_Fonction_Generateur.Production_ECS, Q_Cef_Ecs);
			    // Worked example: with 10 requested and Qw_report 3, the method returns 7,
			    // O_Q_fou_Ecs grows by 7 and m_Q_rest holds 3.
			    m_Q_fou = aQreq - m_Assemblage_Ballon_Generique.Qw_report;
			    m_Data_Sortie_Generateur.O_Q_fou_Ecs[jd] += m_Q_fou;
			    m_Q_rest = m_Assemblage_Ballon_Generique.Qw_report;
			    return m_Q_fou;
		    }



		    public double Run_Ch(double aQreq, double aTheta_aval, double aRat_puiDispo)
		    {
			    Init_Variables();
			    m_Q_req_ch = aQreq;
			    m_Assemblage_Ballon_Generique.Calcul_Energie_Puise_Boucle_Chauffage_SSC(m_Q_req_ch, ref m_Theta_amb);
			    // The loop's remaining need is multiplied by nb_assembl.
			    m_Q_rest = m_Assemblage_Ballon_Generique.nb_assembl * m_Assemblage_Ballon_Generique.Gestion_Regulation_Boucle_Chauffage_pour_SSC.Q_rest;
			    m_Assemblage_Ballon_Generique.Ballon_Stockage[0].Init_Piz();

			    // After Init_Piz clears the zone powers, only zone z_ech_ch gets the draw, as a
			    // negative power for the next temperature update.
			    m_Assemblage_Ballon_Generique.Ballon_Stockage[0].p_iz[m_Assemblage_Ballon_Generique.Gestion_Regulation_Boucle_Chauffage_pour_SSC.z_ech_ch]
				    = -m_Assemblage_Ballon_Generique.Gestion_Regulation_Boucle_Chauffage_pour_SSC.Q_puise_ch_SSC;

			    m_Assemblage_Ballon_Generique.Calcul_Temperature_Apres_Multi_Puisage(E_Ballon.un);
			    m_Assemblage_Ballon_Generique.Ballon_Stockage[0].Theta_bz_iter_prec.CopyTo(m_Assemblage_Ballon_Generique.Gestion_Regulation_Thermostat_Ballon[0].Theta_bz_iter_prec, 0); // Permet de s'assurer que thetabz en entrée de la fonction est celle du début de pas de temps

			    Post_Calculs_Production_Stockage(aRat_puiDispo);
			    Calcul_Final_Donnees_Sortie(aQreq);

			    int jd = Cadenceur.T_Simul.Valeur;
			    m_Data_Sortie_Generateur.O_Q_Cef[jd].Add(E_Fonction_Generateur.Chauffage, Q_Cef_Ch);
			    // Heating supplied is the loop's drawn energy, and it is assigned, not
			    // accumulated: a repeat call in one step overwrites it.
			    m_Q_fou = m_Assemblage_Ballon_Generique.Gestion_Regulation_Boucle_Chauffage_pour_SSC.Q_puise_ch_SSC;
			    m_Data_Sortie_Generateur.O_Q_fou_Ch[jd] = m_Q_fou;

			    return m_Q_fou;
		    }
		    #endregion


		    #region Méthodes privées

		    /// <summary>
		    /// Each injection is followed by a temperature update, so the backup works on
		    /// temperatures already raised by the base. The next-step roll must come last.
		    /// </summary>
		    private void Post_Calculs_Production_Stockage(double aRat_puiDispo)
		    {
			    m_Assemblage_Ballon_Generique.Calcul_Pertes(E_Ballon.un, m_Theta_amb);
			    m_Assemblage_Ballon_Generique.Calcul_Puissance_Requise_et_Fournie_par_la_base_Ecs(E_Ballon.un, m_Assemblage_Ballon_Generique.Recoit_Temperature_Echangeur_Base(), aRat_puiDispo); // On recoit la tempéraure du ballon de base au point haut si le puisage à lieu au point bas pour l'ECS
																																																   //Màj des températures apres prise puissance
			    m_Assemblage_Ballon_Generique.Injection_Puissance_Fournie_dans_la_base(RE2020.Extensions.E_Ballon.un);
			    m_Assemblage_Ballon_Generique.Calcul_Temperature_Apres_Multi_Puisage(E_Ballon.un);



			    // Backup losses are cancelled before the backup power is computed and injected.
			    m_Assemblage_Ballon_Generique.Annule_Pertes_Appoint();
			    m_Assemblage_Ballon_Generique.Calcul_Puissance_Requise_et_Fournie_par_lappoint_Ecs(E_Ballon.un, m_Assemblage_Ballon_Generique.Recoit_Temperature_Echangeur_Appoint(), aRat_puiDispo); // On recoit la tempéraure du ballon d'appoint au point haut si le puisage à lieu au point bas pour l'ECS
			    m_Assemblage_Ballon_Generique.Injection_Puissance_Fournie_dans_lappoint(RE2020.Extensions.E_Ballon.un);
			    m_Assemblage_Ballon_Generique.Calcul_Temperature_Apres_Multi_Puisage(E_Ballon.un);





			    m_Assemblage_Ballon_Generique.Attribution_Consommations_Base_Multiposte(m_Q_req_ch, m_Q_req_ecs, Q_Cef_Ch, Q_Cef_Ecs, ref m_Q_fou, ref m_Phi_vc, ref m_Qprelec);
			    // The multi-service backup attribution receives the heating request and Q_Cef_Ch,
			    // so backup energy can be charged to heating as well as hot water.
			    m_Assemblage_Ballon_Generique.Attribution_Consommations_Appoint(m_Q_req_ch, m_Q_req_ecs, Q_Cef_Ch, Q_Cef_Ecs, ref m_Q_fou, ref m_Phi_vc, ref m_Qprelec);


			    m_Assemblage_Ballon_Generique.Ballon_Stockage.Init_Temp_Pas_de_Temps_Suivant();
		    }
		    #endregion



	    }
}
