/*
 * Contract for an automatic mobile-protection controller: two settable parameters and one void
 * calculation whose result stays inside the implementing object.
 */
namespace COMETH.Moteur.Bat.Baie.Gestion
{
    public interface ICOMETH_CTRL_Gestion_Auto_PM
    {
        #region parametres

        double Rprot1_Auto_b { get; set; }
        double Alpha_SV_Auto { get; set; }
        #endregion

        #region fonctions

        void Calcul_Position_Protection_Mobile(int aSaisonGroupe, double aVVent_c, double aEtp, double aIsr, double aGamma,
            double aTemp_op_h_1, double aTemp_op_h_2, bool aIs_Conf_adapt, int aIocc_Zone);
        #endregion
    }
}
