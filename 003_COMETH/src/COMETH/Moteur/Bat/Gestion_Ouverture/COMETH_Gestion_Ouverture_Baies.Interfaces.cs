/*
 * Declares a public contract that pairs Calcul_Rouv, mapping two doubles to one, with a
 * temperature feed and settable Saison, summer-comfort and Auth_fr state.
 */
namespace COMETH.Moteur.Bat.Gestion_Ouverture
{
  public interface I_COMETH_Gestion_Ouverture_Baies
  {
    double Calcul_Rouv(double aRouv, double aCpr);
    void Recoit_Nouvelle_Info(double aTemp);
    RE2020.Extensions.E_Saison Saison { get; set; }
    COMETH.Moteur.Bat.Groupe.COMETH_Calcul_Confort_Dete Indicateurs_Confort_dete { get; set; }
    bool Auth_fr { get; set; }
  }
}
