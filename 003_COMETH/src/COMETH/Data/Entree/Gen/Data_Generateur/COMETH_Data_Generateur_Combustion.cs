/*
 * Input record for combustion generators, extending the base generator with further scalars, enum
 * choices and an optional cogeneration module. The module lives in one private field and is
 * exposed twice: as the concrete type for reading and writing, and as a read-only
 * ICOMETH_Module_Cogeneration view. Subclasses that declare no constructor keep this class's
 * m_Name.
 */
using System.Xml.Serialization;
using COMETH.Data.Entree.Gen.Data_Generateur;
using COMETH.Moteur.Gen.Generateur;
using RE2020.Extensions;
using RE2020.Extensions.Enums;


namespace COMETH.Data.Entree.Gen.Data_Generateur
{
    public class COMETH_Data_Generateur_Combustion : COMETH_Data_Generateur
    {
        /// <summary>
        /// Backing field for P_abs_veilleuse, starting at 0 like the auto-properties.
        /// </summary>
        double m_P_abs_veilleuse = 0;

        public COMETH_Data_Generateur_Combustion()
        {
            m_Name = "generateur_a_combustion";
            // The module starts null, so anything reading IModule_Cogeneration or
            // Module_Cogeneration must handle null until one is assigned.
            m_Module_Cogeneration = null;
        }

        private COMETH_Data_Module_Cogeneration m_Module_Cogeneration;

        /// <summary>
        /// Returns the same object as Module_Cogeneration, typed as the interface; it has no
        /// setter, so assignment goes through Module_Cogeneration.
        /// </summary>
        public ICOMETH_Module_Cogeneration IModule_Cogeneration
        {
            get { return m_Module_Cogeneration; }
        }

        public COMETH_Data_Module_Cogeneration Module_Cogeneration
        {
            get { return m_Module_Cogeneration; }
            set { m_Module_Cogeneration = value; }
        }


        public double Theta_Fonc_Min { get; set; }

        public double Theta_Fonc_Max { get; set; }

        public E_Mode_Generateur_Combustion Generateur { get; set; }

        public double W_aux_nom { get; set; }

        public double W_veille { get; set; }

        public double Pn { get; set; }

        public double R_pn { get; set; }

        public double Pint { get; set; }

        public double R_Pint { get; set; }

        public double Q_po_30 { get; set; }

        public double PCSI { get; set; }

        public double Fmaj { get; set; }

        public double P_Qp_g { get; set; }

        public double P_Qp_g_fonc { get; set; }

        public double P_abs_veilleuse { get => m_P_abs_veilleuse; set => m_P_abs_veilleuse = value; }

        public RT_Oui_Non Is_Cogeneration { get; set; }

        public RT_TypesCombustiblesBois TypeCombustibleBois { get; set; }

        /// <summary>
        /// Pn_th_coge, R_activ_Prelec and Id_app_inte also exist on the cogeneration module, with a
        /// different enum type for Id_app_inte; these are separate storage and nothing in this
        /// class keeps them in step.
        /// </summary>
        public double Pn_th_coge { get; set; }

        public double R_activ_Prelec { get; set; }

        public COMETH.Extensions.Enums.E_Cogeneration_Appoint_Separe_Integre Id_app_inte { get; set; }

        public E_Combustible_Gaz Combustible_Gaz { get; set; }

    }
}
