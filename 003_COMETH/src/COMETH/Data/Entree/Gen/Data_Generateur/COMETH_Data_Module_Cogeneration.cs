/*
 * Plain implementation of ICOMETH_Module_Cogeneration that holds seven settable values. The
 * combustion generator record points to one of these, or holds null when it has no module.
 */
using COMETH.Moteur.Gen.Generateur;
using RE2020.Extensions;

namespace COMETH.Data.Entree.Gen.Data_Generateur
{
    public class COMETH_Data_Module_Cogeneration : ICOMETH_Module_Cogeneration
    {
        public double Pn_th_coge { get; set; }
        public double Taux_Ch_Activ_Coge  { get; set; }
        public double Pn_Prelec { get; set; }
        public double R_Prelec { get; set; }
        public double R_activ_Prelec { get; set; }
        public E_Type_Appoint Id_app_inte { get; set; }
        public double Taux_activ_coge { get; set; }
    }
}
