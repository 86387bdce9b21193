/*
 * Season variant whose authorisation and rolling-average steps do nothing, so these overrides
 * never change the group's heating or cooling authorisations.
 */
namespace COMETH.Moteur.Ein.Saisons
{
    internal class COMETH_Saisons_Groupe_AlgoHallVirtuel : COMETH_Saison_Groupe
    {
        #region CONSTRUCTEUR

        public COMETH_Saisons_Groupe_AlgoHallVirtuel() : base() { }

        #endregion

        #region METHODES

        protected override void Calcul_Autorisation_Gr_Ch() { }

        protected override void Calcul_Autorisation_Gr_Fr() { }

        protected override void Calcul_Moyenne_Glissante_Th_C() { }

        #endregion
    }
}
