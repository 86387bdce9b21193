// Remplacement minimal de RE2020.Extensions.Emetteur_ECS (bibliothèque du fabricant, non disponible) : seuls les membres utilisés par COMETH.
namespace RE2020.Extensions.Emetteur_ECS
{
    public interface IMoteur_Emetteur_ECS
    {
        double[] Index_generation_ecs { get; set; }
        double qw { get; }
        double Agr_em_e { get; }
        void Calcul_Besoins_ECS();
        void Calcul_EauxGrises();
    }
}
