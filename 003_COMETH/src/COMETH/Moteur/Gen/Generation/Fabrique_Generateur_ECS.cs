/*
 * Builds the engine object for a generator, exchanger and tank assembly. The interface argument is
 * cast to the concrete input data class, and its m_theta is overwritten with theta_max. The cast
 * data is then passed, with the output data, position, connection id and the two flags, to the
 * assembly constructor, which is returned as its interface.
 */
using System;
using RE2020.Extensions;
using RE2020.Extensions.Production_Stockage;

namespace COMETH.Moteur.Gen.Generation
{
    internal class COMETH_Fabrique_Generateur_ECS : COMETH_Objet
    {
        public COMETH_Fabrique_Generateur_ECS()
        {
        }

        public IMoteur_Assemblage_Generateur_Echangeur_Pour_Ballon Create_Generateur_Production_Stockage_ECS(ICOMETH_Data_Assemblage_Echangeur_Generateur_Ballon aCOMETH_Generateur, COMETH.Data.Sortie.Gen.Data_Generateur.COMETH_Data_Sortie_Generateur aData_Sortie_Generateur, int a_Pos_Gen, int aId_raccord_gnr, Boolean aIs_Extension, Boolean aHas_Injection_Zone_Haute, double theta_max)
        {
            var lData1 = (aCOMETH_Generateur as COMETH.Data.Entree.Gen.Data_Generateur.COMETH_Data_Assemblage_Echangeur_Generateur_Ballon);
            // Written into the shared input object before the assembly is built, so the value
            // holds for every later reader of that data.
            lData1.m_theta = theta_max;
            COMETH.Moteur.Gen.Generateur.COMETH_Assemblage_Generateur_Echangeur_Pour_Ballon res = new COMETH.Moteur.Gen.Generateur.COMETH_Assemblage_Generateur_Echangeur_Pour_Ballon(lData1, aData_Sortie_Generateur, a_Pos_Gen, aId_raccord_gnr, aIs_Extension, aHas_Injection_Zone_Haute);
            return res;
        }
    }
}
