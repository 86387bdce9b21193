// Remplacement minimal des interfaces de RE2020.Extensions (bibliothèque du fabricant, non disponible) : seuls les membres utilisés par COMETH.
using System;
using System.Collections.Generic;
using RE2020.Extensions.Boucle_Solaire;
using RE2020.Extensions.EspaceTampon;

namespace RE2020.Extensions
{
    #region Base

    public interface IObjetBase
    {
        int Index { get; set; }
        string Name { get; }
    }

    public interface ISortieMoteur<T>
    {
        T Valeur { get; }
    }

    public interface IMoteur_Extension
    {
        void Initialise();
    }

    #endregion

    #region Generation

    public interface ICOMETH_Data_Generateur
    {
        int Index { get; }
        string Name { get; }
        int Id_Parent_Production_Stockage { get; set; }
        int Rdim { get; }
    }

    public interface IData_Generateur_Thermodynamique
    {
        int Id_Source_Amont { get; }
    }

    public interface IData_Service_Chauffage
    {
        int Idpriorite_Ch { get; }
    }

    public interface IData_Service_ECS
    {
        int Idpriorite_Ecs { get; }
    }

    public interface IData_Service_Refroidissement
    {
        int Idpriorite_Fr { get; }
    }

    public interface IMoteur_Generateur
    {
        ICOMETH_Data_Generateur Data { get; set; }
        E_Id_En_Gen Id_En_Gen { get; }
        RT_Types_Fonctionnements_Generateur Id_Fou_Gen { get; }
        int Id_Parent_Production_Stockage { get; }
        double Phi_vc { get; }
        double Pmax { get; }
        double Q_cons { get; }
        double Q_fou { get; }
        double Qprelec { get; }
        double Qrest { get; }
        double Taux_Charge { get; }
        double Theta_amb { get; set; }
        double Waux_Pro { get; }
    }

    public interface IMoteur_Generateur_Thermodynamique : IMoteur_Generateur
    {
        double Phi_Rejet { get; }
        IMoteur_Source_Amont Source_Amont { get; set; }
        double Theta_amont { get; set; }
        double Waux_Am { get; set; }
    }

    public interface IMoteur_Generateur_Thermodynamique_Double_service : IMoteur_Generateur_Thermodynamique, IMoteur_Service_Chauffage, IMoteur_Service_ECS
    {
        IMoteur_Generateur_Thermodynamique Generateur_Thermo_Chauffage { get; }
        IMoteur_Generateur_Thermodynamique Generateur_Thermo_ECS { get; }
    }

    public interface IMoteur_Generateur_Thermodynamique_Triple_service : IMoteur_Generateur_Thermodynamique, IMoteur_Service_Chauffage, IMoteur_Service_ECS, IMoteur_Service_Refroidissement
    {
        IMoteur_Generateur_Thermodynamique Generateur_Thermo_Chauffage { get; }
        IMoteur_Generateur_Thermodynamique Generateur_Thermo_ECS { get; }
        IMoteur_Generateur_Thermodynamique Generateur_Thermo_Refroidissement { get; }
        double Rat_TempsdeBasculement_Fr { get; }
    }

    public interface IMoteur_Heliopac
    {
        int drapeau_Q_cef_ECS { get; set; }
    }

    public interface IMoteur_Service_Chauffage
    {
        double Pn_Gen_Ch { get; }
        RT_Consommations_Energies Q_Cef_Ch { get; }
        double Run_Ch(double aQreq, double aTheta_aval, double aRat_puiDispo);
    }

    public interface IMoteur_Service_ECS
    {
        int IdEcs_Seul { get; set; }
        double Pn_Gen_Ecs { get; }
        RT_Consommations_Energies Q_Cef_Ecs { get; }
        double R_fonctecs { get; }
        double Run_Ecs(double aQreq, double aTheta_aval, double aRat_puiDispo);
    }

    public interface IMoteur_Service_Refroidissement
    {
        int Id_Refroidi { get; set; }
        double Pn_Gen_Fr { get; }
        RT_Consommations_Energies Q_Cef_Fr { get; }
        double Run_Fr(double aQreq, double aTheta_aval, double aRat_puiDispo);
    }

    public interface ICOMETH_Data_Source_Amont
    {
    }

    public interface IMoteur_Source_Amont
    {
        D_Calcul_Puissance_Fournie_Maximale Calcul_Puissance_Fournie_Maximale { get; }
        List<IMoteur_Generateur_Thermodynamique> Generateurs_Thermodynamiques_connectes { get; }
        RT_Source_Amont_Eau Idamont_Eau_Type { get; }
        int Index { get; }
        double Theta_Amont_Gnr { get; }
        double Theta_ET { get; set; }
        void Run_Temp_Amont();
    }

    public interface IMoteur_Source_Amont_Extension : IMoteur_Source_Amont, IMoteur_Extension
    {
        IData_Source_Amont_Extension Data { get; set; }
        void Init_OnNewHour(object sender, EventArgs e);
        void Termine(object sender, EventArgs e);
    }

    public interface ICOMETH_Gestion_Regulation_Boucle_Chauffage_pour_SSC
    {
        double delta_reg_bcl_ch { get; }
        double[] v_z { get; }
        int z { get; }
    }

    public interface ICOMETH_Data_Assemblage_Ballon_Decentralise_PCAD
    {
        int Index { get; }
        RT_Types_Fonctionnements_Generateur Id_Fou_Gen { get; }
        int nb_sto_b { get; }
        RE2020.Extensions.Production_Stockage.ICOMETH_Assemblage_Ballon Assemblage_Ballon { get; }
        RE2020.Extensions.Distribution_Intergroupe_ECS.ICOMETH_Distribution_Intergroupe_ECS Distribution_Intergroupe_ECS { get; }
        RE2020.Extensions.Distribution_Intergroupe_Chaud.ICOMETH_Distribution_Intergroupe_Chaud Distribution_Intergroupe_Chaud { get; }
    }

    public interface IMoteur_Ballon_Decentralise_PCAD_Extension
    {
        ICOMETH_Data_Assemblage_Ballon_Decentralise_PCAD Data { get; set; }
        void Init_OnNewHour(object sender, EventArgs e);
        void Termine(object sender, EventArgs e);
    }

    #endregion

    #region Rafraichissement direct

    public interface ICOMETH_Data_Distribution_Rafraichissement_Direct
    {
        int Index { get; }
        int Id_Source_Amont { get; }
    }

    public interface ICOMETH_Data_Emission_Rafraichissement_Direct
    {
        int Id_dist { get; }
        double Pem_conv { get; }
    }

    public interface IData_Emission_Rafraichissement_Direct_Extension
    {
    }

    public interface IMoteur_Distribution_Rafraichissement_Direct
    {
        ICOMETH_Data_Distribution_Rafraichissement_Direct Data { get; }
        List<IMoteur_Emission_Rafraichissement_Direct> Emissions { get; }
        double Theta_Amont { get; set; }
        double Waux_Am { get; set; }
        double Phi_Rejet { get; set; }
        double Pmax { get; set; }
        double Taux_Charge { get; set; }
        void Run_Distribution();
        void Run_Consommation();
    }

    public interface IMoteur_Emission_Rafraichissement_Direct
    {
        ICOMETH_Data_Emission_Rafraichissement_Direct Data { get; }
        int Aut_ch_eff { get; set; }
        int IRelance { get; set; }
        int I_occ { get; set; }
        double Theta_ext { get; set; }
        double W_ext { get; set; }
        double W_int_fin { get; set; }
        double Theta_sd { get; set; }
        double Theta_i_moy { get; set; }
        double Theta_rm_moy { get; set; }
        double Theta_Cons_Fr { get; set; }
        double Theta_Cons { get; }
        double Phi_crois { get; set; }
        double Phi_utile { get; }
        double W_aux_vent { get; }
        double W_aux_dis { get; }
        bool Est_Active(bool aIs_Climatise, bool aIrelance);
        void Calcul_Temp_Cons();
        void Run_Emission();
    }

    #endregion

    #region Enveloppe

    public interface ICOMETH_Data_Paroi_Opaque
    {
        double Alpha { get; }
        double Beta { get; }
        double Ak { get; }
    }

    public interface IMoteur_Paroi_Opaque
    {
        ICOMETH_Data_Paroi_Opaque Data { get; set; }
        int Id_Ori { get; }
        double Dfp { get; set; }
        double Drp { get; set; }
        double Rrp { get; set; }
        double Qer { get; set; }
        double Flux_sh_s { get; }
        double Flux_sh_vc { get; }
        double H_THk { get; }
        double H_THk_ET { get; }
        void Initialise(object sender, EventArgs e);
        void CalculPasDeTemps(object sender, EventArgs e);
        void Termine(object sender, EventArgs e);
    }

    public interface IMoteur_CTRL_Gestion_Auto_PM_Extension : COMETH.Moteur.Bat.Baie.Gestion.ICOMETH_CTRL_Gestion_Auto_PM, IMoteur_Extension
    {
        IData_Gestion_Auto_Protection_Mobile_Extension Data { get; set; }
        void Init_OnNewHour(object sender, EventArgs e);
        void Termine(object sender, EventArgs e);
    }

    #endregion

    #region Ventilation

    public interface ICOMETH_Data_Ventilation_Mecanique
    {
        int Index { get; }
        int Is_Rafnoc { get; }
        double[] Param_Rafnoc_Ete { get; }
        double[] Param_Rafnoc_MiSaison { get; }
        double Pvent_rafnoc_rep { get; }
        double Pvent_rafnoc_souf { get; }
    }

    public interface IRT_Data_Ventilation_Mecanique
    {
        int Index { get; }
    }

    public interface IData_Ventilation_Mecanique_Extension
    {
        int Index { get; }
    }

    public interface IMoteur_Calcul_Ventil
    {
        double Debit_Massique_Total { get; set; }
        double Pib { get; }
    }

    public interface IMoteur_Echange_Air
    {
        double Qmaj { get; set; }
        double Taj { get; set; }
        double Wj { get; set; }
    }

    public interface IMoteur_Ventil_Specifique_Repris
    {
        int Index { get; }
        int Index_Groupe { get; }
        int Index_Systeme_Mecanique { get; }
        double A_cond_rep { get; }
        double R_rep { get; }
        double Ratfuitevc { get; }
        int Aut_Ch_Int { get; set; }
        int Aut_Fr_Int { get; set; }
        bool Aut_Fr_Int_pro { get; set; }
        double C_vent_Qv { get; set; }
        IMoteur_Echange_Air Echange_Air { get; }
        int I_rafnoc_active { get; set; }
        bool Irelance { get; set; }
        bool IsRelieClim { get; }
        double Qm { get; }
        double Qv_rep { get; }
        double Qv_rep_cond { get; set; }
        double Rho_Int { get; set; }
        double Temp_Int { get; set; }
        double Theta_op_h_1 { get; set; }
        int Ven_State { get; }
        double W_Int { get; set; }
        void Calcul_Debit_Massique(IMoteur_Calcul_Ventil aCalculVentil);
        void Calcul_Debits_Volumiques();
        double Calcul_Massique_Specifique();
    }

    public interface IMoteur_Ventil_Specifique_Repris_DAV : IMoteur_Ventil_Specifique_Repris
    {
    }

    public interface IMoteur_Ventil_Specifique_Souffle
    {
        int Index { get; }
        int Index_Groupe { get; }
        int Index_Systeme_Mecanique { get; }
        double A_cond_souf { get; }
        double R_souf { get; }
        double Ratfuitevc { get; }
        int Aut_Ch_Int { get; set; }
        int Aut_Fr_Int { get; set; }
        bool Aut_Fr_Int_pro { get; set; }
        double C_vent_Qv { get; set; }
        IMoteur_Echange_Air Echange_Air { get; }
        int I_rafnoc_active { get; set; }
        bool Irelance { get; set; }
        bool IsRelieClim { get; }
        bool Is_Gen_report_Ch_h_1 { get; set; }
        bool Is_Gen_report_Fr_h_1 { get; set; }
        double Qm { get; }
        double Qsys_ch { get; set; }
        double Qsys_fr { get; set; }
        double Qv_souf { get; }
        double Qv_souf_cond { get; set; }
        double Qv_souf_dep_occ { get; }
        double Qv_souf_max { get; }
        double Rho_Int { get; set; }
        double Rho_Souff { get; set; }
        double Temp_Int { get; set; }
        double Temp_Souff { get; set; }
        double Theta_op_h_1 { get; set; }
        int Ven_State { get; }
        double W_Int { get; set; }
        double W_Souff { get; set; }
        void Calcul_Debit_Massique(IMoteur_Calcul_Ventil aCalculVentil);
        void Calcul_Debits_Volumiques();
        double Calcul_Massique_Specifique();
    }

    public interface IMoteur_Ventil_Specifique_Souffle_DAV : IMoteur_Ventil_Specifique_Souffle
    {
    }

    public interface IMoteur_Ventilation_Mecanique
    {
        int Index { get; }
        int Aut_Ch { get; }
        int Aut_Fr { get; }
        double H_vent { get; }
        int[] Ivent { get; set; }
        double Q_Chaud { get; }
        double Q_Froid { get; }
        double Qm_Air_Extrait { get; }
        double T_Extrait { get; }
        double T_air_int_moy { get; }
        double T_melange { get; }
        List<IMoteur_Ventil_Specifique_Repris> Ventil_Specifique_Repris_Collection { get; }
        List<IMoteur_Ventil_Specifique_Souffle> Ventil_Specifique_Soufflage_Collection { get; }
        void Init();
        void Run();
        void Run_PartieII_Init();
        void Run_PartieII_Run();
    }

    public interface IMoteur_Ventilation_Mecanique_Extension : IMoteur_Ventilation_Mecanique, IMoteur_Extension
    {
        IData_Ventilation_Mecanique_Extension Data { get; set; }
        double C_Vent { get; }
        void Init_OnNewHour(object sender, EventArgs e);
        void Termine(object sender, EventArgs e);
    }

    #endregion
}
