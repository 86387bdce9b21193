/*
 * Plain input record with no logic: four length values, a nominal power and an exchanger object,
 * each a settable auto-property that starts at its default.
 */
namespace COMETH.Data.Entree.Dis
{
    using COMETH.Data.Entree.Emi.Data_Emetteur_ECS;

    public class COMETH_Data_Distribution_Evacuation_EG : COMETH_Data_Input_Base
    { 
        public double L_evac_vc { get; set; }

        public double L_evac_vnc { get; set; }

        public double L_aval_vc { get; set; }

        public double L_aval_vnc { get; set; }

        public double P_relevage_nominale { get; set; }

        public COMETH_Data_Echangeur_EG Echangeur { get; set; }
    }
}
