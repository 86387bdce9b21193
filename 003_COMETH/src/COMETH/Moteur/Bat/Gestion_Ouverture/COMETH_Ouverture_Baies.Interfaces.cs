/*
 * Declares an internal contract, since it has no access modifier, that yields a COMETH_Echange_Air
 * from Calcul_Air_Entrant, exposes read-only Qv_surv and accepts new temperatures.
 */
using COMETH.Moteur.Ven.Calcul_Ventil;

namespace COMETH.Moteur.Bat.Gestion_Ouverture
{
  //*************************
  // Interface COMETH_OUVERTURE_BAIES
  //*************************

  interface I_COMETH_Ouverture_Baies
  {
    COMETH_Echange_Air Calcul_Air_Entrant();

    double Qv_surv {
      get; }

    void Recoit_Nouvelle_Temperature(double aTemp);
  }
}
