/*
 * Adds an Extension object to the PCAD decentralised tank. Its Calcul_Consommation_Ch hides the
 * base method with new and only forwards to it, so calls through either type give the same result.
 */
using RE2020.Extensions;

namespace COMETH.Moteur.Sto.PCAD
{
    class COMETH_Ballon_Decentralise_PCAD_Extension : COMETH_Ballon_Decentralise_PCAD
    {
        public IMoteur_Ballon_Decentralise_PCAD_Extension Extension { get; set; }
        public COMETH_Ballon_Decentralise_PCAD_Extension(Data.Entree.Sto.Data_PCAD.COMETH_Data_Assemblage_Ballon_Decentralise_PCAD aAssemblage_Ballon, Data.Sortie.Sto.Data_PCAD.COMETH_Data_Sortie_Ballon_PCAD aData_Sortie_Assemblage_Ballon_D_PCAD, int aPos_Gen, int aId_raccord_gnr) : base(aAssemblage_Ballon, aData_Sortie_Assemblage_Ballon_D_PCAD, aPos_Gen, aId_raccord_gnr)
        {

        }

        public new void Calcul_Consommation_Ch()
        {
            base.Calcul_Consommation_Ch();

        }

    }
}
