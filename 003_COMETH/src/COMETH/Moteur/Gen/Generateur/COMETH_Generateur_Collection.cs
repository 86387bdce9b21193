using System.ComponentModel.Composition;



using RE2020.Extensions;


namespace COMETH.Moteur.Gen.Generateur
{    
    /// <summary>
    /// Collection de générateur
    /// </summary>

    internal class COMETH_Generateur_Collection : COMETH_Collection_Base<IMoteur_Generateur>
    {
        /// <summary>
        /// Constructeur de la classe COMETH_GenerateurCollection
        /// </summary>
        public COMETH_Generateur_Collection()
        {
        }


        
    }
}
