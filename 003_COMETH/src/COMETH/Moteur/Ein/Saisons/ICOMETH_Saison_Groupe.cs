/*
 * Read-write contract, extending IObjetBase, with four double thresholds split into _ch and _fr
 * pairs, plus two integer settings.
 */
namespace COMETH.Moteur.Ein.Saisons
{
    public interface ICOMETH_Saison_Groupe : RE2020.Extensions.IObjetBase
    {
        double seuil_debut_ch { get; set; }
        double seuil_fin_ch { get; set; }
        double seuil_debut_fr { get; set; }
        double seuil_fin_fr { get; set; }
        int cat_amb { get; set; }
        int Nb_occ_ref { get; set; }
    }
}
